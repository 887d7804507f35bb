namespace Jaldalin.Print.Library
{
    // PartLocation is from least derived part point of view
    public enum PartLocation { None, Below, Above, Right, Left, Container };
    public enum ChildLocation { None, Below, Above, Right, Left };
}

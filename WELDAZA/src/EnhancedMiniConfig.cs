namespace WELDAZA
{
    /// <summary>
    /// One enhanced document set linked to a working draft while its properties are edited.
    /// </summary>
    public class EnhancedMiniConfig
    {
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; } }
        private string _Type;
        public string Type { get { return _Type; } set { _Type = value; } }
        private int _VersionID;
        public int VersionID { get { return _VersionID; } set { _VersionID = value; } }
        public override string ToString() { return _Name; }
    }
}

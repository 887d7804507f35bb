namespace WELDAZA
{
    /// <summary>
    /// One applicability (unit) of a working draft while its properties are edited; Index is the unit's slave index, 0 for a new one.
    /// </summary>
    public class MiniConfig
    {
        private int _Index;
        public int Index { get { return _Index; } set { _Index = value; } }
        private string _Name;
        public string Name { get { return _Name; } set { _Name = value; } }
        private string _Number;
        public string Number { get { return _Number; } set { _Number = value; } }
        private string _Text;
        public string Text { get { return _Text; } set { _Text = value; } }
        public override string ToString() { return _Name; }
    }
}

using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// A table RO whose value changed: its new value (the table as text) and the grid XML that
    /// showed the old one.
    /// </summary>
    public class ROFstInfoROTableUpdateEventArgs : EventArgs
    {
        private string _ROText;
        public string ROText
        {
            get { return _ROText; }
            set { _ROText = value; }
        }
        private string _OldGridXml;
        public string OldGridXml
        {
            get { return _OldGridXml; }
            set { _OldGridXml = value; }
        }
        public ROFstInfoROTableUpdateEventArgs(string roText, string oldGridXml)
        {
            _ROText = roText;
            _OldGridXml = oldGridXml;
        }
    }
}

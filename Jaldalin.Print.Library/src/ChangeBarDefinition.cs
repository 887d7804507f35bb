using System;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// How change bars are printed: whether at all, where, the column and the text beside them.
    /// </summary>
    public class ChangeBarDefinition
    {
        private PrintChangeBar _MyChangeBarType;
        public PrintChangeBar MyChangeBarType { get { return _MyChangeBarType; } set { _MyChangeBarType = value; } }
        private PrintChangeBarLoc _MyChangeBarLoc = PrintChangeBarLoc.WithText;
        public PrintChangeBarLoc MyChangeBarLoc { get { return _MyChangeBarLoc; } set { _MyChangeBarLoc = value; } }
        private PrintChangeBarText _MyChangeBarText = PrintChangeBarText.None;
        public PrintChangeBarText MyChangeBarText { get { return _MyChangeBarText; } set { _MyChangeBarText = value; } }
        private int _MyChangeBarColumn;
        public int MyChangeBarColumn { get { return _MyChangeBarColumn; } set { _MyChangeBarColumn = value; } }
        private string _MyChangeBarMessage;
        public string MyChangeBarMessage { get { return _MyChangeBarMessage; } set { _MyChangeBarMessage = value; } }
        public ChangeBarDefinition() { }
        /// <summary>
        /// From the procedure set's print settings, the format's change-bar data filling in what
        /// the settings leave to it.
        /// </summary>
        public ChangeBarDefinition(DocVersionConfig docVersionConfig, FormatInfo activeFormat)
        {
            ChangeBarData changeBarData = activeFormat.PlantFormat.FormatData.ProcData.ChangeBarData;
            _MyChangeBarType = docVersionConfig == null || docVersionConfig.Print_ChangeBar == PrintChangeBar.SelectBeforePrinting ? PrintChangeBar.WithDefault : docVersionConfig.Print_ChangeBar;
            if (_MyChangeBarType == PrintChangeBar.Without) return;
            if (_MyChangeBarType == PrintChangeBar.WithDefault)
                _MyChangeBarText = changeBarData.ChangeBarMessage == "ChgID" ? PrintChangeBarText.ChgID :
                    changeBarData.ChangeBarMessage == "DateAndChgID" ? PrintChangeBarText.DateChgID :
                    changeBarData.ChangeBarMessage == "RevNum" ? PrintChangeBarText.RevNum :
                    changeBarData.ChangeBarMessage == "None" || changeBarData.ChangeBarMessage == null ? PrintChangeBarText.None : PrintChangeBarText.UserDef;
            else
            {
                _MyChangeBarLoc = docVersionConfig.Print_ChangeBarLoc;
                _MyChangeBarText = docVersionConfig.Print_ChangeBarText;
            }
            string[] columns = (changeBarData.DefaultCBLoc ?? "0").Split(" ,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            _MyChangeBarColumn = changeBarData.AbsoluteFixedChangeColumn ? changeBarData.FixedChangeColumn ?? 0 :
                Convert.ToInt32(columns[Math.Min((int)_MyChangeBarLoc, columns.Length - 1)]);
            if (_MyChangeBarText == PrintChangeBarText.UserDef && docVersionConfig != null)
                _MyChangeBarMessage = docVersionConfig.Print_UserCBMess1 + @"\n" + docVersionConfig.Print_UserCBMess2;
        }
    }
}

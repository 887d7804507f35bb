// Stand-in for the Csla business-object framework (Csla.SmartDate): a date that may be empty, kept
// as text in the short date form of the current culture; empty text is an empty date, which is
// DBNull for the database and DateTime.MinValue as a date.
using System;

namespace Csla
{
    [Serializable]
    public struct SmartDate
    {
        private readonly DateTime _date;
        private readonly bool _isEmpty;

        /// <summary>Parses the text; empty text gives an empty date, text that is no date throws.</summary>
        public SmartDate(string value)
        {
            _isEmpty = string.IsNullOrEmpty(value) || value.Trim().Length == 0;
            _date = _isEmpty ? DateTime.MinValue : StringToDate(value);
        }

        internal SmartDate(DateTime value)
        {
            _isEmpty = false;
            _date = value;
        }

        public string Text
        {
            get { return _isEmpty ? string.Empty : _date.ToShortDateString(); }
        }

        public object DBValue
        {
            get { return _isEmpty ? (object)DBNull.Value : _date; }
        }

        public override string ToString()
        {
            return Text;
        }

        public static DateTime StringToDate(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                return DateTime.MinValue;
            DateTime date;
            if (!DateTime.TryParse(value, out date))
                throw new ArgumentException("String value can not be converted to a date");
            return date;
        }
    }
}

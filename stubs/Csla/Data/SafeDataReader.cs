// Stand-in for the Csla business-object framework (Csla.Data.SafeDataReader): reads a data reader's
// columns by name and turns database nulls into empty values (empty string, 0, DateTime.MinValue,
// an empty SmartDate, null from GetValue). Typed reads convert a value the server sent in another
// type (such as a bigint for an int column) with the invariant culture.
using System;
using System.Data;
using System.Globalization;

namespace Csla.Data
{
    public class SafeDataReader : IDisposable
    {
        private readonly IDataReader _reader;

        public SafeDataReader(IDataReader dataReader)
        {
            _reader = dataReader;
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public bool NextResult()
        {
            return _reader.NextResult();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }

        public int GetOrdinal(string name)
        {
            return _reader.GetOrdinal(name);
        }

        public bool IsDBNull(int i)
        {
            return _reader.IsDBNull(i);
        }

        public bool IsDBNull(string name)
        {
            return _reader.IsDBNull(GetOrdinal(name));
        }

        /// <summary>The column's value, or null for a database null.</summary>
        public object GetValue(string name)
        {
            object value = _reader.GetValue(GetOrdinal(name));
            return value is DBNull ? null : value;
        }

        public string GetString(string name)
        {
            object value = GetValue(name);
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public int GetInt32(string name)
        {
            object value = GetValue(name);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public long GetInt64(string name)
        {
            object value = GetValue(name);
            return value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public double GetDouble(string name)
        {
            object value = GetValue(name);
            return value == null ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public DateTime GetDateTime(string name)
        {
            object value = GetValue(name);
            return value == null ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The column's date; a database null gives an empty SmartDate.</summary>
        public SmartDate GetSmartDate(string name)
        {
            object value = GetValue(name);
            return value == null ? new SmartDate(string.Empty) : new SmartDate(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
        }

        /// <summary>Copies bytes of the column into buffer; a database null copies none.</summary>
        public long GetBytes(string name, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            int i = GetOrdinal(name);
            if (_reader.IsDBNull(i))
                return 0;
            return _reader.GetBytes(i, fieldOffset, buffer, bufferOffset, length);
        }
    }
}

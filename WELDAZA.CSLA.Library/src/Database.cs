using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Jaldalin.Base.Library;
using log4net;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// The main database: every stored-procedure call of the library opens its connection here.
	/// The connection string is the program's setting named by ConnectionName; a database picked
	/// on the command line (/DB=) or by the user replaces its Initial Catalog.
	/// </summary>
	public static class Database
	{
		private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private static string _ConnectionName = "WELDAZA_LOCAL";
		public static string ConnectionName
		{
			get { return _ConnectionName; }
			set { _ConnectionName = value; }
		}

		private static string _SelectedDatabase;
		public static string SelectedDatabase
		{
			get { return _SelectedDatabase; }
			set { _SelectedDatabase = value; }
		}

		private static string _LastDatabase;
		public static string LastDatabase
		{
			get { return _LastDatabase; }
			set { _LastDatabase = value; }
		}

		private static int _DefaultTimeout = 30;
		public static int DefaultTimeout
		{
			get { return _DefaultTimeout; }
			set { _DefaultTimeout = value; }
		}

		public static string ConnectionString
		{
			get
			{
				ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[ConnectionName];
				if (setting == null)
					throw new ApplicationException(string.Format("No connection string named {0} in the program's settings", ConnectionName));
				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(setting.ConnectionString);
				if (!string.IsNullOrEmpty(SelectedDatabase))
					csb.InitialCatalog = SelectedDatabase;
				return csb.ConnectionString;
			}
		}

		/// <summary>
		/// The database the connections reach.
		/// </summary>
		public static string ActiveDatabase
		{
			get { return new SqlConnectionStringBuilder(ConnectionString).InitialCatalog; }
		}

		public static string DBServer
		{
			get { return new SqlConnectionStringBuilder(ConnectionString).DataSource; }
		}

		/// <summary>
		/// When the database's stored procedures were last changed (vesp_GetSQLCodeRevision).
		/// </summary>
		public static DateTime RevDate
		{
			get
			{
				using (SqlConnection cn = WELDAZA_SqlConnection)
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "vesp_GetSQLCodeRevision";
					cm.CommandTimeout = DefaultTimeout;
					object o = cm.ExecuteScalar();
					return o == null || o is DBNull ? DateTime.MinValue : Convert.ToDateTime(o);
				}
			}
		}

		/// <summary>
		/// An open connection; the caller disposes it.
		/// </summary>
		public static SqlConnection WELDAZA_SqlConnection
		{
			get
			{
				if (TrackDBUsage) Track(obvolorStackTrace.CalledFromCSLA);
				SqlConnection cn = new SqlConnection(ConnectionString);
				cn.Open();
				return cn;
			}
		}

		#region Tracking
		private static bool _TrackDBUsage = false;
		public static bool TrackDBUsage
		{
			get { return _TrackDBUsage; }
			set { _TrackDBUsage = value; if (value) _DBUsage = new Dictionary<string, int>(); }
		}
		private static Dictionary<string, int> _DBUsage = new Dictionary<string, int>();
		private static void Track(string caller)
		{
			int count;
			_DBUsage.TryGetValue(caller ?? "", out count);
			_DBUsage[caller ?? ""] = count + 1;
		}
		/// <summary>
		/// Writes how often each caller opened a connection, most first, to the temporary folder.
		/// </summary>
		public static void ShowDBTracking(string fileName)
		{
			List<KeyValuePair<string, int>> usage = new List<KeyValuePair<string, int>>(_DBUsage);
			usage.Sort(delegate(KeyValuePair<string, int> a, KeyValuePair<string, int> b) { return b.Value.CompareTo(a.Value); });
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, int> kv in usage)
				sb.AppendFormat("{0}\t{1}\r\n", kv.Value, kv.Key);
			File.WriteAllText(ObvolorSettings.TemporaryFolder + @"\" + fileName, sb.ToString());
		}
		#endregion

		public static void LogException(string s, Exception ex)
		{
			int i = 0;
			_MyLog.ErrorFormat("Error in {0}", s);
			for (; ex != null; ex = ex.InnerException)
				_MyLog.ErrorFormat("{0}{1} - {2}", "".PadLeft(++i * 2), ex.GetType().Name, ex.Message);
		}
	}

	/// <summary>
	/// A data error, rethrown by the business objects with the place it happened.
	/// </summary>
	[Serializable]
	public class DbCslaException : Exception
	{
		public DbCslaException(string message, Exception innerException) : base(message, innerException) { }
	}
}

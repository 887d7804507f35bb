// Stands in for Microsoft SQL Server, which no registry serves: a small TDS server that keeps each database in a SQLite file.
// Mono's System.Data.SqlClient and FreeTDS's ODBC driver (TDS 7.2 and later) reach it as they would SQL Server, without encryption.
//
// COMMAND LINE
//   dotnet stubs/SqlServer/bin/Debug/SqlServer.dll --port <N> --data <folder> [--db "<Name>=<folder>"]...
//     --port  the TCP port it listens on, on 127.0.0.1; 0 takes a free one (tests read it from the line printed below).
//     --data  the folder of the SQLite files, one per database: "<Name>.sqlite" (folder made if missing).
//     --db    a database (the connection's Initial Catalog) and its folder of SQL files; repeat for each database.
//             "<Name>" alone is a database with no SQL files. Relative folders start at the current directory.
//   For example: --port 14330 --data /tmp/sqldata --db "WELDAZA=WELDAZA.CSLA.Library/database" --db "WELDAZA RO=ROEditor/database"
//   It prints "listening on 127.0.0.1:<N>" when ready and runs until it is stopped. Any user name and password log in.
//   A login to a database that has no SQLite file and no --db fails (error 4060); "master" is always there, empty.
//
// A DATABASE'S FOLDER (SQLite's dialect throughout)
//   schema.sql               run once, when the SQLite file is made: tables, indexes, views, triggers.
//   seed.sql                 run once after it: the rows a new database holds.
//   procedures/<Name>.sql    one stored procedure: file name = procedure name + ".sql" (case ignored). Read at each call, so an
//                            edit counts at once; schema and seed count only for a new file (delete the .sqlite file to redo it).
//   Foreign keys are enforced, as SQL Server does. Type names as SQL Server's, but "(max)" is no SQLite: write nvarchar, varbinary.
//
// A PROCEDURE FILE
//   Statements end with ';' (SET NOCOUNT ON; and other SET options are ignored). Parameters are written @Name and bound by name, case ignored; one the caller did not send is NULL.
//   Each statement that returns columns is one result set for the caller, in order (NextResult); INSERT, UPDATE and DELETE
//   give their row counts (ExecuteNonQuery). A statement that fails stops the procedure: the caller gets a SqlException with
//   its message. raiserror('message') fails on purpose, e.g. SELECT raiserror('The row was changed') WHERE changes() = 0;
//   Each statement commits on its own, as in SQL Server without a transaction; the caller's transactions are kept.
//   OUTPUT PARAMETERS: a SELECT whose columns are all named like parameters is no result set: its first row sets those output
//   parameters, each converted to the type the caller gave it (Int, BigInt, Timestamp, DateTime, ...). For example
//       INSERT INTO Folders (ParentID, Name) VALUES (@ParentID, @Name);
//       SELECT FolderID AS [@newFolderID], LastChanged AS [@newLastChanged] FROM Folders WHERE rowid = last_insert_rowid();
//   An output parameter that no such SELECT sets comes back with the value the caller sent (NULL for the project's).
//   Regular expressions (.NET's): text REGEXP pattern (SQLite's operator, through regexp(pattern, text)) and
//   regexp_replace(text, pattern, replacement), as the search procedures use them.
//
// ROW VERSIONS
//   A column declared timestamp or rowversion (e.g. "LastChanged timestamp") is kept by the stand-in, as SQL Server does: when
//   the database is made, triggers are added (after schema.sql, and after seed.sql for tables it adds) that give it, on every
//   insert and update of its row, the next value of a counter per database (table __RowVersion), as an 8-byte big-endian
//   blob. It is sent as binary(8) (timestamp); compare it with @LastChanged (byte[]) directly, with = or >.
//   rowversion_bigint(x) gives such a value as a number. The triggers update the row once more, setting only that column:
//   a trigger of your own on UPDATE of such a table should name its columns (AFTER UPDATE OF ...).
//
// COLUMN TYPES SENT, by the column's declared type:
//   int, smallint, tinyint -> int (GetInt32);  bigint -> bigint (GetInt64);  bit -> bit;
//   float, real, double, decimal, numeric, money -> float (GetDouble);  datetime, date, smalldatetime, datetime2 -> datetime;
//   nvarchar, varchar, nchar, char, ntext, xml -> nvarchar (GetString; max when a value is longer than 4000);
//   varbinary, binary, image, blob -> varbinary (byte[]; max when longer than 8000);  timestamp, rowversion -> binary(8).
//   INTEGER (the type of an INTEGER PRIMARY KEY, which numbers itself), text, an expression or no declared type: by the values:
//   whole numbers -> int, or bigint when one is out of int's range; other numbers -> float; blobs -> varbinary;
//   text -> datetime when every value looks like 'yyyy-MM-dd HH:mm[:ss[.fff]]', else nvarchar.
//   A column alias may name the type after a colon, which is then dropped from the name: MAX(AuditID) AS [AuditID:bigint].
//   A bigint key (e.g. AuditID) is declared "bigint PRIMARY KEY" and numbered by its add procedure:
//       INSERT INTO ContentAudits (AuditID, ...) VALUES ((SELECT IFNULL(MAX(AuditID), 0) + 1 FROM ContentAudits), ...);
//   Values bound from parameters: whole numbers and bit -> integer, float -> real, strings -> text, byte[] -> blob,
//   datetime -> text 'yyyy-MM-dd HH:mm:ss.fff' (the form datetime columns hold).
//
// SQL TEXT (batches, as the RO editor sends them): SQLite's dialect, with these T-SQL forms turned into SQLite's:
//   SELECT ... INTO <new> FROM ... (CREATE TABLE <new> AS SELECT ...);  UPDATE <t> SET <t>.<col> = ... (the "<t>." dropped);
//   N'...' strings;  BEGIN/COMMIT/ROLLBACK TRAN[SACTION];  USE <database>;  SET <option> ... (ignored).
//   sp_executesql (SqlCommand text with parameters) runs the same way. SqlConnection.BeginTransaction, Commit and Rollback work.
//   A pooled connection taken again is reset: its open transaction is rolled back and its database is the login's again.
//   Errors are also written to standard error, with the database and procedure.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = -1;
			string data = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--data": data = args[i + 1]; break;
					case "--db":
						string[] kv = args[i + 1].Split('=', 2);
						Databases.Folders[kv[0]] = kv.Length > 1 ? Path.GetFullPath(kv[1]) : null;
						break;
					default: port = -1; i = args.Length; break;
				}
			}
			if (port < 0 || data == null)
			{
				Console.Error.WriteLine("usage: SqlServer --port <N> --data <folder> [--db \"<Name>=<folder>\"]...");
				return 2;
			}
			Databases.Data = Path.GetFullPath(data);
			Directory.CreateDirectory(Databases.Data);
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			while (true)
			{
				var client = listener.AcceptTcpClient();
				client.NoDelay = true;
				new Thread(new Session(client).Run) { IsBackground = true }.Start();
			}
		}
	}

	/// <summary>The databases: their SQLite files, made on first use from their folders, and their procedures.</summary>
	static class Databases
	{
		public static string Data;
		public static readonly Dictionary<string, string> Folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		static readonly object Lock = new object();

		static string File(string name) => Path.Combine(Data, string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)) + ".sqlite");

		/// <summary>An open connection to the database, or null when there is no such database.</summary>
		public static SqliteConnection Open(string name)
		{
			name = Folders.Keys.FirstOrDefault(k => k.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? name;
			string file = File(name);
			lock (Lock)
			{
				if (!System.IO.File.Exists(file))
				{
					if (!Folders.TryGetValue(name, out string folder) && !name.Equals("master", StringComparison.OrdinalIgnoreCase)) return null;
					Create(file, folder);
				}
			}
			var cn = Connect(file);
			Execute(cn, "PRAGMA journal_mode = WAL; PRAGMA synchronous = NORMAL; PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 30000;");
			return cn;
		}

		static SqliteConnection Connect(string file)
		{
			var cn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
			cn.Open();
			cn.CreateFunction<string, object>("raiserror", message => throw new SqlError(message));
			cn.CreateFunction("rowversion_bigint", (object value) => value == null ? null : (object)Sql.ToInt64(value));
			cn.CreateFunction("regexp", (string pattern, string text) => text != null && Regex.IsMatch(text, pattern));
			cn.CreateFunction("regexp_replace", (string text, string pattern, string replacement) => text == null ? null : Regex.Replace(text, pattern, replacement));
			return cn;
		}

		static void Execute(SqliteConnection cn, string sql)
		{
			using var c = cn.CreateCommand();
			c.CommandText = sql;
			c.ExecuteNonQuery();
		}

		static void Create(string file, string folder)
		{
			string work = file + ".new";
			System.IO.File.Delete(work);
			try
			{
				using (var cn = Connect(work))
				{
					Execute(cn, "BEGIN; CREATE TABLE __RowVersion (Value INTEGER NOT NULL); INSERT INTO __RowVersion VALUES (0);");
					foreach (string part in new[] { "schema.sql", "seed.sql" })
					{
						string path = folder == null ? null : Path.Combine(folder, part);
						if (path != null && System.IO.File.Exists(path)) Execute(cn, System.IO.File.ReadAllText(path));
						AddRowVersionTriggers(cn);
					}
					Execute(cn, "COMMIT;");
				}
				System.IO.File.Move(work, file);
			}
			catch
			{
				System.IO.File.Delete(work);
				throw;
			}
		}

		/// <summary>Gives every column declared timestamp or rowversion the next row version on each insert and update of its row.</summary>
		static void AddRowVersionTriggers(SqliteConnection cn)
		{
			var columns = new List<(string Table, string Column)>();
			using (var c = cn.CreateCommand())
			{
				c.CommandText = "SELECT m.name, p.name FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' " +
					"AND (lower(p.type) LIKE '%timestamp%' OR lower(p.type) LIKE '%rowversion%')";
				using var r = c.ExecuteReader();
				while (r.Read()) columns.Add((r.GetString(0), r.GetString(1)));
			}
			foreach (var (t, col) in columns)
				foreach (string when in new[] { "INSERT", "UPDATE" })
					Execute(cn, $"CREATE TRIGGER IF NOT EXISTS [{t}_{col}_{when}] AFTER {when} ON [{t}] BEGIN " +
						"UPDATE __RowVersion SET Value = Value + 1; " +
						$"UPDATE [{t}] SET [{col}] = (SELECT unhex(printf('%016X', Value)) FROM __RowVersion) WHERE rowid = NEW.rowid; END;");
		}

		/// <summary>The text of a procedure of the database, or null when it has none of that name.</summary>
		public static string Procedure(string db, string name)
		{
			if (!Folders.TryGetValue(db, out string folder) || folder == null) return null;
			string dir = Path.Combine(folder, "procedures");
			if (!Directory.Exists(dir)) return null;
			string path = System.IO.File.Exists(Path.Combine(dir, name + ".sql")) ? Path.Combine(dir, name + ".sql") : Directory.EnumerateFiles(dir, "*.sql")
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
			return path == null ? null : System.IO.File.ReadAllText(path);
		}
	}
}

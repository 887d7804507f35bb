// Stands in for Microsoft SQL Server: runs a batch or a procedure's SQL on SQLite, statement by statement, and types the columns
// it returns as SQL Server would send them (conventions in Program.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer
{
	/// <summary>An error that goes back to the caller as an ERROR token.</summary>
	sealed class SqlError : Exception
	{
		public readonly int Number;
		public SqlError(string message, int number = 50000) : base(message) { Number = number; }
	}

	sealed class Param
	{
		public string Name;
		public bool Output;
		public TdsType Type;
		public object Value;
	}

	/// <summary>What one statement gave: a result set (Names set) or a row count.</summary>
	sealed class Outcome
	{
		public string[] Names;
		public TdsType[] Types;
		public List<object[]> Rows;
		public long Count;
		public ushort CurCmd;
	}

	enum Kind { Sql, Nothing, Begin, Commit, Rollback, Use }

	static class Sql
	{
		const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		const string Name = @"(\[x*\]|""x*""|[\w.]+)";

		/// <summary>The text with string contents as \u0001, quoted names' contents as x and comments as blanks, same length, so that
		/// patterns can look at the code alone.</summary>
		public static string Mask(string sql)
		{
			var m = new StringBuilder(sql);
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'' || c == '"' || c == '[' || c == '`')
				{
					char end = c == '[' ? ']' : c, fill = c == '\'' ? '\u0001' : 'x';
					int j = i + 1;
					for (; j < sql.Length; j++)
					{
						if (sql[j] != end) { m[j] = fill; continue; }
						if (j + 1 < sql.Length && sql[j + 1] == end) { m[j] = m[j + 1] = fill; j++; continue; }
						break;
					}
					i = j;
				}
				else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
					for (; i < sql.Length && sql[i] != '\n'; i++) m[i] = ' ';
				else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
				{
					int j = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					j = j < 0 ? sql.Length : j + 2;
					for (; i < j; i++) m[i] = ' ';
					i--;
				}
			}
			return m.ToString();
		}

		/// <summary>Cuts SQL text into statements at the semicolons that end one (a trigger's body is kept whole).</summary>
		public static List<string> Split(string sql)
		{
			var list = new List<string>();
			string m = Mask(sql);
			int start = 0;
			for (int i = m.IndexOf(';'); i >= 0; i = m.IndexOf(';', i + 1))
			{
				string part = sql.Substring(start, i + 1 - start);
				if (raw.sqlite3_complete(part) == 0) continue;
				if (m.Substring(start, i - start).Trim().Length > 0) list.Add(part);
				start = i + 1;
			}
			if (m.Substring(start).Trim().Length > 0) list.Add(sql.Substring(start));
			return list;
		}

		/// <summary>Turns a statement's T-SQL forms into SQLite's; transaction, SET and USE statements are told apart.</summary>
		public static (Kind, string) Translate(string st)
		{
			string m = Mask(st);
			if (Regex.IsMatch(m, @"^\s*BEGIN(\s+(DEFERRED|IMMEDIATE|EXCLUSIVE))?(\s+TRAN(SACTION)?\b[^;]*)?\s*;?\s*$", I)) return (Kind.Begin, null);
			if (Regex.IsMatch(m, @"^\s*(COMMIT|END)(\s+(TRAN|TRANSACTION|WORK)\b[^;]*)?\s*;?\s*$", I)) return (Kind.Commit, null);
			if (Regex.IsMatch(m, @"^\s*ROLLBACK(\s+(TRAN|TRANSACTION|WORK)\b[^;]*)?\s*;?\s*$", I)) return (Kind.Rollback, null);
			var use = Regex.Match(m, @"^\s*USE\s+" + Name + @"\s*;?\s*$", I);
			if (use.Success) return (Kind.Use, Unquote(st.Substring(use.Groups[1].Index, use.Groups[1].Length)));
			if (Regex.IsMatch(m, @"^\s*SET\s+\w+", I)) return (Kind.Nothing, null);

			var edits = new List<(int At, int Length, string With)>();
			foreach (Match n in Regex.Matches(m, @"(?<![\w\u0001'])N(?=')", I)) edits.Add((n.Index, 1, ""));
			var into = Regex.Match(m, @"^\s*SELECT\b(?<cols>.*?)\bINTO\s+(?<t>" + Name + @")\s+(?=FROM\b)", I);
			if (into.Success)
			{
				var cols = into.Groups["cols"];
				var t = into.Groups["t"];
				edits.Add((into.Index, into.Length, "CREATE TABLE " + st.Substring(t.Index, t.Length) + " AS SELECT" + st.Substring(cols.Index, cols.Length) + " "));
			}
			var upd = Regex.Match(m, @"^\s*UPDATE\s+(?<t>" + Name + @")\s+SET\b", I);
			if (upd.Success)
			{
				string t = Regex.Escape(m.Substring(upd.Groups["t"].Index, upd.Groups["t"].Length));
				foreach (Match q in new Regex(@"(?<=(\bSET|,)\s*)" + t + @"\.(?=(\w+|\[x*\])\s*=)", I).Matches(m, upd.Index + upd.Length - 3))
					edits.Add((q.Index, q.Length, ""));
			}
			var sb = new StringBuilder(st);
			foreach (var e in edits.OrderByDescending(e => e.At)) sb.Remove(e.At, e.Length).Insert(e.At, e.With);
			return (Kind.Sql, sb.ToString());
		}

		static string Unquote(string name) => name.Length > 1 && (name[0] == '[' || name[0] == '"') ? name.Substring(1, name.Length - 2) : name;

		/// <summary>Runs one statement (or several, if the splitter left them together), binding the parameters it names.</summary>
		public static List<Outcome> Execute(SqliteConnection cn, string text, IList<Param> prms)
		{
			var list = new List<Outcome>();
			var db = cn.Handle;
			while (text.Trim().Length > 0)
			{
				if (raw.sqlite3_prepare_v2(db, text, out sqlite3_stmt stmt, out string tail) != raw.SQLITE_OK)
					throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
				using (stmt)
				{
					if (stmt.IsInvalid) break;
					Bind(stmt, prms);
					int cols = raw.sqlite3_column_count(stmt);
					var o = new Outcome();
					if (cols > 0)
					{
						o.Names = new string[cols];
						o.Rows = new List<object[]>();
						for (int i = 0; i < cols; i++) o.Names[i] = raw.sqlite3_column_name(stmt, i).utf8_to_string();
					}
					int rc;
					while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
					{
						var row = new object[cols];
						for (int i = 0; i < cols; i++) row[i] = Column(stmt, i);
						o.Rows.Add(row);
					}
					if (rc != raw.SQLITE_DONE) throw new SqlError(raw.sqlite3_errmsg(db).utf8_to_string());
					string verb = Regex.Match(Mask(raw.sqlite3_sql(stmt).utf8_to_string()), @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
					o.CurCmd = verb switch { "SELECT" => 0xC1, "INSERT" or "REPLACE" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
					if (cols > 0)
					{
						o.Types = new TdsType[cols];
						for (int i = 0; i < cols; i++)
						{
							int hint = o.Names[i].LastIndexOf(':');
							string decl = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
							if (hint > 0) { decl = o.Names[i].Substring(hint + 1); o.Names[i] = o.Names[i].Substring(0, hint); }
							o.Types[i] = ColumnType(decl, o.Rows, i);
						}
						o.Count = o.Rows.Count;
					}
					else if (o.CurCmd > 0xC1) o.Count = raw.sqlite3_changes(db);
					list.Add(o);
				}
				text = tail;
			}
			return list;
		}

		static void Bind(sqlite3_stmt stmt, IList<Param> prms)
		{
			int n = raw.sqlite3_bind_parameter_count(stmt);
			for (int i = 1; i <= n; i++)
			{
				string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
				if (name == null) throw new SqlError("a procedure's parameters are written @Name");
				var p = prms?.FirstOrDefault(x => string.Equals(x.Name.TrimStart('@'), name.Substring(1), StringComparison.OrdinalIgnoreCase));
				switch (p?.Value)
				{
					case null: raw.sqlite3_bind_null(stmt, i); break;
					case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
					case double d: raw.sqlite3_bind_double(stmt, i, d); break;
					case string s: raw.sqlite3_bind_text(stmt, i, s); break;
					case byte[] b when b.Length == 0: raw.sqlite3_bind_zeroblob(stmt, i, 0); break;
					case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
				}
			}
		}

		static object Column(sqlite3_stmt stmt, int i)
		{
			switch (raw.sqlite3_column_type(stmt, i))
			{
				case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(stmt, i);
				case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(stmt, i);
				case raw.SQLITE_TEXT: return raw.sqlite3_column_text(stmt, i).utf8_to_string();
				case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(stmt, i).ToArray();
				default: return null;
			}
		}

		static readonly Regex DatePattern = new Regex(@"^\d{4}-\d\d-\d\d([ T]\d\d:\d\d(:\d\d(\.\d+)?)?)?$");

		/// <summary>The type a column is sent as: by its declared type, else by the values it holds.</summary>
		static TdsType ColumnType(string decl, List<object[]> rows, int i)
		{
			var values = rows.Select(r => r[i]).Where(v => v != null).ToList();
			string d = (decl ?? "").ToLowerInvariant();
			if (d.Contains('(')) d = d.Substring(0, d.IndexOf('('));
			d = d.Trim();
			bool longText = values.Any(v => v is string s && s.Length > 4000), longBinary = values.Any(v => v is byte[] b && b.Length > 8000);
			if (d.Contains("timestamp") || d.Contains("rowversion")) return TdsType.Timestamp;
			if (d.Contains("bigint")) return TdsType.BigInt;
			if (d == "int" || d == "smallint" || d == "tinyint") return TdsType.Int;
			if (d == "bit" || d == "bool" || d == "boolean") return TdsType.Bit;
			if (d == "float" || d == "real" || d == "double" || d == "double precision" || d == "decimal" || d == "numeric" || d == "money") return TdsType.Float;
			if (d == "datetime" || d == "date" || d == "smalldatetime" || d == "datetime2") return TdsType.DateTime;
			if (d.Contains("char") || d == "ntext" || d == "xml" || d == "uniqueidentifier") return TdsType.String(longText);
			if (d.Contains("binary") || d == "image" || d == "blob") return TdsType.Binary(longBinary);
			if (values.Count == 0) return TdsType.String(false);
			if (values.All(v => v is long)) return values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? TdsType.Int : TdsType.BigInt;
			if (values.All(v => v is long || v is double)) return TdsType.Float;
			if (values.All(v => v is byte[])) return TdsType.Binary(longBinary);
			if (values.All(v => v is string s && DatePattern.IsMatch(s))) return TdsType.DateTime;
			return TdsType.String(longText || values.Any(v => v is byte[] b && b.Length > 2000));
		}

		public static string DateText(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

		public static long ToInt64(object v)
		{
			switch (v)
			{
				case long l: return l;
				case double d: return (long)Math.Round(d);
				case byte[] b: { long r = 0; foreach (byte x in b) r = r << 8 | x; return r; }
				case string s when bool.TryParse(s, out bool t): return t ? 1 : 0;
				default: return long.Parse(ToText(v), CultureInfo.InvariantCulture);
			}
		}

		public static double ToDouble(object v) => v is double d ? d : v is long l ? l : double.Parse(ToText(v), CultureInfo.InvariantCulture);

		public static DateTime ToDateTime(object v) => v is string s
			? DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces)
			: throw new SqlError("cannot send " + ToText(v) + " as a datetime");

		public static string ToText(object v) => v switch
		{
			string s => s,
			double d => d.ToString("R", CultureInfo.InvariantCulture),
			byte[] b => "0x" + Convert.ToHexString(b),
			_ => Convert.ToString(v, CultureInfo.InvariantCulture),
		};

		public static byte[] ToBytes(object v)
		{
			switch (v)
			{
				case byte[] b: return b;
				case long l: { var r = BitConverter.GetBytes(l); Array.Reverse(r); return r; }
				default: return Encoding.Unicode.GetBytes(ToText(v));
			}
		}
	}
}

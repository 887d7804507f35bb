// Stands in for Microsoft SQL Server: one client connection, on its own thread: pre-login, login, SQL batches, RPC (stored
// procedure) calls, transaction requests, attention and pooled-connection resets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
	sealed class Session
	{
		readonly TcpClient _client;
		readonly NetworkStream _s;
		int _packetSize = 4096;
		string _loginDb, _db;
		SqliteConnection _cn;
		int _tranCount;
		long _tranId;
		readonly List<string> _savepoints = new List<string>();

		public Session(TcpClient client) { _client = client; _s = client.GetStream(); }

		public void Run()
		{
			try
			{
				while (true)
				{
					byte type, status;
					byte[] payload = ReadMessage(out type, out status);
					if (payload == null) break;
					var w = new TdsWriter();
					if ((status & 0x18) != 0 && _cn != null) Reset(w);
					switch (type)
					{
						case 0x12: PreLogin(w); break;
						case 0x10: Login(payload, w); break;
						case 0x01: Batch(payload, w); break;
						case 0x03: Rpc(payload, w); break;
						case 0x0E: Transaction(payload, w); break;
						case 0x06: w.WriteDone(TdsWriter.Done, TdsWriter.DoneAttn, 0, 0); break;
						default: w.Message(true, 50000, 1, 16, "request type " + type + " is not supported by the SQL Server stand-in", null, 0); break;
					}
					if (type != 0x12) w.EndResponse();
					w.Send(_s, 0x04, _packetSize);
					if (type == 0x10 && _cn == null) break;
					if (type == 0x10) _packetSize = _requestedPacketSize;
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (Exception ex) { Console.Error.WriteLine("SqlServer stand-in: connection dropped: " + ex); }
			finally
			{
				_cn?.Dispose();
				_client.Close();
			}
		}

		byte[] ReadMessage(out byte type, out byte status)
		{
			var all = new MemoryStream();
			var head = new byte[8];
			type = status = 0;
			bool first = true;
			while (true)
			{
				if (!ReadExactly(head)) return null;
				if (first) { type = head[0]; status = head[1]; first = false; }
				var body = new byte[(head[2] << 8 | head[3]) - 8];
				if (!ReadExactly(body)) return null;
				all.Write(body);
				if ((head[1] & 1) != 0) return all.ToArray();
			}
		}

		bool ReadExactly(byte[] b)
		{
			for (int n = 0; n < b.Length;)
			{
				int k = _s.Read(b, n, b.Length - n);
				if (k <= 0) return false;
				n += k;
			}
			return true;
		}

		/// <summary>Answers PRELOGIN: version 15.0, encryption not supported, no MARS.</summary>
		void PreLogin(TdsWriter w)
		{
			var options = new (byte Token, byte[] Data)[]
			{
				(0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }),
			};
			int offset = options.Length * 5 + 1;
			foreach (var o in options)
			{
				w.U8(o.Token);
				w.U8((byte)(offset >> 8)); w.U8((byte)offset);
				w.U8(0); w.U8((byte)o.Data.Length);
				offset += o.Data.Length;
			}
			w.U8(0xFF);
			foreach (var o in options) w.Bytes(o.Data);
		}

		int _requestedPacketSize = 4096;

		void Login(byte[] p, TdsWriter w)
		{
			var r = new TdsReader(p);
			uint version = BitConverter.ToUInt32(p, 4);
			_requestedPacketSize = Math.Clamp((int)BitConverter.ToUInt32(p, 8), 512, 32767);
			if (_requestedPacketSize == 512) _requestedPacketSize = 4096;
			string Field(int at) { r.Pos = BitConverter.ToUInt16(p, at); return r.Chars(BitConverter.ToUInt16(p, at + 2)); }
			string db = Field(68);
			if (db.Length == 0) db = "master";
			uint answer = version >= 0x74000004 ? 0x74000004 : version;
			if (answer < 0x72090002)
			{
				w.Message(true, 18456, 1, 14, "the SQL Server stand-in speaks TDS 7.2 and later (TDS_Version=7.2 or above)", null, 0);
				w.WriteDone(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
				return;
			}
			if (!Open(db, w, "master")) return;
			_loginDb = db;
			w.EnvChange(7, TdsType.Collation, new byte[0]);
			w.EnvChange(2, "us_english", "");
			w.EnvChange(4, _requestedPacketSize.ToString(), "4096");
			string prog = "Microsoft SQL Server";
			w.U8(0xAD);
			w.U16((ushort)(10 + prog.Length * 2));
			w.U8(1);
			w.U8((byte)(answer >> 24)); w.U8((byte)(answer >> 16)); w.U8((byte)(answer >> 8)); w.U8((byte)answer);
			w.BVarChar(prog);
			w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
			w.WriteDone(TdsWriter.Done, 0, 0, 0);
		}

		/// <summary>Opens a database for this connection; on failure writes the error (SQL Server's 4060).</summary>
		bool Open(string db, TdsWriter w, string old)
		{
			SqliteConnection cn;
			string why = "";
			try { cn = Databases.Open(db); }
			catch (Exception ex) { cn = null; why = " " + ex.Message; Console.Error.WriteLine("SqlServer stand-in: database " + db + ":" + why); }
			if (cn == null)
			{
				w.Message(true, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed." + why, null, 0);
				w.WriteDone(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
				return false;
			}
			_cn?.Dispose();
			_cn = cn;
			_db = db;
			_tranCount = 0;
			w.EnvChange(1, db, old);
			return true;
		}

		/// <summary>A pooled connection taken again: its transaction is rolled back and its database is the login's.</summary>
		void Reset(TdsWriter w)
		{
			if (_tranCount > 0) Exec("ROLLBACK");
			_tranCount = 0;
			_savepoints.Clear();
			if (!string.Equals(_db, _loginDb, StringComparison.OrdinalIgnoreCase)) Open(_loginDb, w, _db);
			w.EnvChange(18, new byte[0], new byte[0]);
		}

		void Exec(string sql)
		{
			using var c = _cn.CreateCommand();
			c.CommandText = sql;
			c.ExecuteNonQuery();
		}

		static int SkipHeaders(byte[] p) => (int)BitConverter.ToUInt32(p, 0);

		void Batch(byte[] p, TdsWriter w)
		{
			int at = SkipHeaders(p);
			string text = Encoding.Unicode.GetString(p, at, p.Length - at);
			Guarded(w, TdsWriter.Done, null, () => Run(text, null, w, TdsWriter.Done));
		}

		void Rpc(byte[] p, TdsWriter w)
		{
			var r = new TdsReader(p, SkipHeaders(p));
			while (!r.End)
			{
				string name = null;
				var prms = new List<Param>();
				try
				{
					ushort len = r.U16();
					name = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "sp_prepare") : r.Chars(len);
					r.U16();
					while (!r.End && p[r.Pos] != 0x80 && p[r.Pos] != 0xFF)
					{
						var q = new Param { Name = r.BVarChar() };
						q.Output = (r.U8() & 1) != 0;
						q.Type = TdsType.Read(r);
						q.Value = q.Type.ReadValue(r);
						prms.Add(q);
					}
				}
				catch (Exception ex)
				{
					Guarded(w, TdsWriter.DoneProc, name, () => throw ex);
					return;
				}
				if (!r.End) r.U8();
				name = name.Split('.').Last().Trim('[', ']');
				Guarded(w, TdsWriter.DoneProc, name, () => Call(name, prms, w));
			}
		}

		/// <summary>Runs a request's work; an error goes back as an ERROR token and a DONE that says so.</summary>
		void Guarded(TdsWriter w, byte done, string proc, Action work)
		{
			try { work(); }
			catch (Exception ex)
			{
				var e = ex as SqlError;
				Console.Error.WriteLine("SqlServer stand-in: " + _db + (proc == null ? "" : " " + proc) + ": " + ex.Message);
				w.Message(true, e?.Number ?? 50000, 1, 16, ex.Message, proc, 1);
				w.WriteDone(done, TdsWriter.DoneError | TdsWriter.DoneMore, 0, 0);
			}
		}

		void Call(string name, List<Param> prms, TdsWriter w)
		{
			string text;
			if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				text = Sql.ToText(prms[0].Value);
				prms = prms.Skip(2).ToList();
			}
			else if (name.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) text = "";
			else text = Databases.Procedure(_db, name) ?? throw new SqlError("Could not find stored procedure '" + name + "'.", 2812);
			Run(text, prms, w, TdsWriter.DoneInProc);
			w.U8(0x79); w.U32(0);
			int ordinal = 0;
			foreach (var q in prms)
			{
				if (q.Output)
				{
					w.U8(0xAC);
					w.U16((ushort)ordinal);
					w.BVarChar(q.Name);
					w.U8(1);
					w.U32(q.Type.UserType);
					w.U16(0x0009);
					q.Type.Write(w);
					q.Type.WriteValue(w, q.Value);
				}
				ordinal++;
			}
			w.WriteDone(TdsWriter.DoneProc, TdsWriter.DoneMore, 0, 0);
		}

		/// <summary>Runs SQL text statement by statement: each result set and row count goes to the caller, a SELECT of @names only
		/// sets those output parameters.</summary>
		void Run(string text, List<Param> prms, TdsWriter w, byte done)
		{
			foreach (string st in Sql.Split(text))
			{
				var (kind, sql) = Sql.Translate(st);
				switch (kind)
				{
					case Kind.Begin:
						if (_tranCount++ == 0) { Exec("BEGIN IMMEDIATE"); w.EnvChange(8, BitConverter.GetBytes(++_tranId), new byte[0]); }
						continue;
					case Kind.Commit:
						if (_tranCount > 0 && --_tranCount == 0) { _savepoints.Clear(); Exec("COMMIT"); w.EnvChange(9, new byte[0], BitConverter.GetBytes(_tranId)); }
						continue;
					case Kind.Rollback:
						_savepoints.Clear();
						if (_tranCount > 0) { _tranCount = 0; Exec("ROLLBACK"); w.EnvChange(10, new byte[0], BitConverter.GetBytes(_tranId)); }
						continue;
					case Kind.Use:
						if (!Open(sql, w, _db)) throw new SqlError("Database '" + sql + "' does not exist.", 911);
						continue;
					case Kind.Nothing: continue;
				}
				ushort inXact = _tranCount > 0 ? TdsWriter.DoneInXact : (ushort)0;
				foreach (var o in Sql.Execute(_cn, sql, prms))
				{
					if (o.Names == null)
					{
						w.WriteDone(done, (ushort)(TdsWriter.DoneMore | inXact | (o.CurCmd > 0xC1 ? TdsWriter.DoneCount : 0)), o.CurCmd, o.Count);
						continue;
					}
					if (o.Names.All(n => n.StartsWith("@")))
					{
						if (o.Rows.Count > 0 && prms != null)
							for (int i = 0; i < o.Names.Length; i++)
								foreach (var q in prms.Where(q => q.Output && q.Name.Equals(o.Names[i], StringComparison.OrdinalIgnoreCase)))
									q.Value = o.Rows[0][i];
						continue;
					}
					w.ColMetaData(o.Names, o.Types);
					foreach (var row in o.Rows)
					{
						w.U8(0xD1);
						for (int i = 0; i < row.Length; i++) o.Types[i].WriteValue(w, row[i]);
					}
					w.WriteDone(done, (ushort)(TdsWriter.DoneMore | TdsWriter.DoneCount | inXact), 0xC1, o.Rows.Count);
				}
			}
		}

		/// <summary>Transaction-manager requests (SqlConnection.BeginTransaction and its commit, rollback and save).</summary>
		void Transaction(byte[] p, TdsWriter w)
		{
			var r = new TdsReader(p, SkipHeaders(p));
			ushort request = r.U16();
			Guarded(w, TdsWriter.Done, null, () =>
			{
				switch (request)
				{
					case 5: Run("BEGIN TRANSACTION", null, w, TdsWriter.Done); break;
					case 7: _tranCount = Math.Min(_tranCount, 1); Run("COMMIT TRANSACTION", null, w, TdsWriter.Done); break;
					case 8:
						string name = r.BVarChar();
						if (_savepoints.Contains(name)) Exec("ROLLBACK TO [" + name + "]");
						else Run("ROLLBACK TRANSACTION", null, w, TdsWriter.Done);
						break;
					case 9: _savepoints.Add(r.BVarChar()); Exec("SAVEPOINT [" + _savepoints.Last() + "]"); break;
					default: throw new SqlError("transaction request " + request + " is not supported by the SQL Server stand-in");
				}
			});
		}
	}
}

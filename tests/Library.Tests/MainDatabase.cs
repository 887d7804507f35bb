// Test helper: a fresh main database on the SQL Server stand-in (stubs/SqlServer), started on a free port
// for this assembly's run, with the library's connection string pointed at it. One database for all the
// test classes, as the program has one per run: the library's caches are static and keyed by ID, so a
// second database in the same process would be handed the first one's cached objects.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Library.Tests
{
	[CollectionDefinition("Main database")]
	public class MainDatabaseCollection : ICollectionFixture<MainDatabase> { }

	public class MainDatabase : IDisposable
	{
		readonly string dir;
		readonly Process server;

		public MainDatabase()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WELDAZA.slnx"))) root = Path.GetDirectoryName(root);
			dir = Path.Combine(Path.GetTempPath(), "libtest-" + Guid.NewGuid().ToString("N"));
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "stubs/SqlServer/bin/Debug/SqlServer.dll")
				+ "\" --port 0 --data \"" + dir + "\" --db \"WELDAZA=" + Path.Combine(root, "WELDAZA.CSLA.Library/database") + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			server = Process.Start(psi);
			string port = server.StandardOutput.ReadLine().Split(':')[1]; // "listening on 127.0.0.1:<port>"
			// The settings are read once (Mono's RefreshSection reads no file again): their read-only flag is lifted instead.
			ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["WELDAZA_LOCAL"];
			foreach (FieldInfo f in typeof(ConfigurationElement).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
				if (f.FieldType == typeof(bool) && f.Name.ToLower().Contains("readonly")) f.SetValue(setting, false);
			setting.ConnectionString = Regex.Replace(setting.ConnectionString, @"127\.0\.0\.1,\d+", "127.0.0.1," + port);
		}

		public void Dispose()
		{
			try { server.Kill(); server.WaitForExit(); } catch (Exception) { }
			try { Directory.Delete(dir, true); } catch (Exception) { }
		}
	}

	/// <summary>What several tests start from, made as the program makes it.</summary>
	public static class Make
	{
		/// <summary>A folder under the top one holding a new procedure set.</summary>
		public static DocVersionInfo ProcedureSet(string name)
		{
			Folder folder = Folder.MakeFolder(Folder.Get(1), Connection.Get(1), name, name, name, null, null, "");
			DocVersion dv = DocVersion.MakeDocVersion(folder, "Working Draft", "", null, null, "");
			return DocVersionInfo.Get(dv.VersionID);
		}

		/// <summary>A procedure (the set's first, or after another) with one section that holds the given steps, in order.</summary>
		public static ProcedureInfo Procedure(DocVersionInfo set, ItemInfo after, string number, params string[] steps)
		{
			Procedure proc = WELDAZA.CSLA.Library.Procedure.MakeProcedure(set, after, number, "Procedure " + number, 0);
			Section sect = Section.MakeSection(ProcedureInfo.Get(proc.ItemID), null, "1", "Procedure Steps", 10000);
			ItemInfo previous = null;
			foreach (string text in steps)
				previous = ItemInfo.Get(Item.MakeNewItem(previous == null ? (IVEDrillDownReadOnly)SectionInfo.Get(sect.ItemID) : null, previous,
					null, text, 20001, E_FromType.Step));
			return ProcedureInfo.Get(proc.ItemID);
		}

		/// <summary>Saves the step's text followed by an RO and a transition of the given type to the target, as the step editor inserts them.</summary>
		public static DisplayText SaveWithLinks(ItemInfo step, ItemInfo target, int tranType, RODb roDb, string roid)
		{
			DisplayText dt = new DisplayText(step, E_EditPrintMode.Edit, E_ViewMode.Edit, false, E_FieldToEdit.StepText, false, null, null, false);
			Assert.True(dt.Save(dt.OriginalText + @" to \v <START]\v0 100 psig\v #Link:ReferencedObject:<NewID> " + roid + " " + roDb.RODbID
				+ @"[END>\v0  per \v <START]\v0 Step ?\v #Link:Transition:" + tranType + " <NewID> " + target.ItemID + @"[END>\v0 "));
			return dt;
		}
	}
}

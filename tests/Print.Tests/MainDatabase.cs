using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Jaldalin.Print.Library.Tests
{
	/// <summary>
	/// A fresh main database on the SQL Server stand-in (stubs/SqlServer) on a free port, with
	/// the program's connection string in this assembly's settings pointed at it.
	/// </summary>
	public class MainDatabase : IDisposable
	{
		private readonly string _Folder;
		private readonly Process _Server;
		public MainDatabase()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WELDAZA.slnx"))) root = Path.GetDirectoryName(root);
			_Folder = Path.Combine(Path.GetTempPath(), "printtests-" + Guid.NewGuid().ToString("N"));
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "stubs/SqlServer/bin/Debug/SqlServer.dll")
				+ "\" --port 0 --data \"" + _Folder + "\" --db \"WELDAZA=" + Path.Combine(root, "WELDAZA.CSLA.Library/database") + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			_Server = Process.Start(psi);
			// The stand-in's first line is "listening on 127.0.0.1:<port>".
			string port = _Server.StandardOutput.ReadLine().Split(':')[1];
			string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"127\.0\.0\.1,\d+", "127.0.0.1," + port));
			ConfigurationManager.RefreshSection("connectionStrings");
		}
		public void Dispose()
		{
			try { _Server.Kill(); _Server.WaitForExit(); } catch (Exception) { }
			try { Directory.Delete(_Folder, true); } catch (Exception) { }
		}
	}
}

// Test helpers: a fresh RO database on the SQL Server stand-in (stubs/SqlServer) on a free port, an RO
// folder whose ROAPP.INI points at it through FreeTDS, and a hand for the dialogs the code opens.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;

namespace ROEditor.Tests
{
	public class RODatabase : IDisposable
	{
		public readonly string Dir;
		Process server;

		public RODatabase()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WELDAZA.slnx"))) root = Path.GetDirectoryName(root);
			string dll = Path.Combine(root, "stubs/SqlServer/bin/Debug/SqlServer.dll");
			Dir = Path.Combine(Path.GetTempPath(), "rotest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port + " --data \"" + Path.Combine(Dir, "data")
				+ "\" --db \"WELDAZA RO=" + Path.Combine(root, "ROEditor/database") + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			server = Process.Start(psi);
			server.StandardOutput.ReadLine(); // "listening on ..."
			File.WriteAllText(Path.Combine(Dir, "ROAPP.INI"), "[Database Server]\r\nDriver=SQL SERVER\r\nODBC Driver=FreeTDS\r\nPath=127.0.0.1,"
				+ port + "\r\nUserID=sa\r\nPassword=ro\r\n");
			Directory.SetCurrentDirectory(Dir);
		}

		public void Dispose()
		{
			Dialogs.Stop();
			try { server.Kill(); server.WaitForExit(); } catch (Exception) { }
			Directory.SetCurrentDirectory(Path.GetTempPath());
			try { Directory.Delete(Dir, true); } catch (Exception) { }
		}
	}

	/// <summary>
	/// Answers the modal windows the code opens (message boxes, dialogs) while a test runs on the UI
	/// thread: each message box's text is kept in Messages and answered with Answer; other windows
	/// go to OnDialog.
	/// </summary>
	public static class Dialogs
	{
		public static List<string> Messages = new List<string>();
		public static DialogResult Answer = DialogResult.OK;
		public static Action<Form> OnDialog;
		static Timer timer;
		static HashSet<Form> seen = new HashSet<Form>();

		public static void Start()
		{
			Messages.Clear();
			Answer = DialogResult.OK;
			OnDialog = null;
			if (timer != null) return;
			timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
					seen.Add(f);
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null)
					{
						Messages.Add(f.Text + ": " + text.GetValue(f));
						f.DialogResult = Answer;
					}
					else if (OnDialog != null)
					{
						// Run after this tick, so that a dialog the handler opens gets ticks too.
						Form dlg = f;
						f.BeginInvoke((MethodInvoker)delegate { OnDialog(dlg); });
					}
					else
						f.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
		}

		/// <summary>A window the test makes itself, disposed with the rest at Stop.</summary>
		public static T Keep<T>(T f) where T : Form
		{
			seen.Add(f);
			return f;
		}

		/// <summary>Stops answering and disposes the windows the code left undisposed.</summary>
		public static void Stop()
		{
			if (timer != null) timer.Stop();
			timer = null;
			foreach (Form f in seen.Concat(Application.OpenForms.Cast<Form>()).ToList())
				if (!f.IsDisposed) f.Dispose();
			seen.Clear();
		}
	}

	/// <summary>Reaches the forms' private members, as a user reaches them through the window.</summary>
	public static class Priv
	{
		const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, All).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, All).Invoke(o, args);
		}

		public static void Click(object form, string handler)
		{
			Call(form, handler, form, EventArgs.Empty);
		}
	}
}

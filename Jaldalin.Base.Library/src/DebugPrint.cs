/*
 * Writes formatted debug text to files. DebugPagination, DebugText, DebugProfile and DebugDBTrack
 * each hold their own private DebugPrint, so four logs can be open at once, and forward every call
 * to it. DebugPrint owns at most one StreamWriter; replacing it flushes and closes the previous
 * one, and Write and WriteLine do nothing until Open has created the file. Show closes the writer
 * so the text reaches disk, then passes the file name, which survives Close, to ShellFile.Open.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Jaldalin.Base.Library
{
	public static class DebugPagination
	{
		/// <summary>
		/// Page count kept by callers; Close appends it as the last line of the pagination log
		/// before the file is closed.
		/// </summary>
		public static int TotalPages {
			get { return _TotalPages; }
			set { _TotalPages = value; }
		}
		static int _TotalPages = 0;
		static private DebugPrint _MyDebugPrint = new DebugPrint();
			
		public static void Open( string fileName ) { _MyDebugPrint.Open( fileName ); }
		public static void Close() { WriteLine("{0} Total Pages",TotalPages); _MyDebugPrint.Close(); }
		public static void Write( string format, params object[] args ) { _MyDebugPrint.Write(format, args); }
		public static void WriteLine( string format, params object[] args ) { _MyDebugPrint.WriteLine(format, args); }
		public static void Show() { _MyDebugPrint.Show(); }
		public static bool IsOpen { get { return _MyDebugPrint.IsOpen; } }
	}
	public static class DebugText
	{
		static private DebugPrint _MyDebugPrint = new DebugPrint();
			
		public static void Open( string fileName ) { _MyDebugPrint.Open( fileName ); }
		public static void Close() { _MyDebugPrint.Close(); }
		public static void Write( string format, params object[] args ) { _MyDebugPrint.Write(format, args); }
		public static void WriteLine( string format, params object[] args ) { _MyDebugPrint.WriteLine(format, args); }
		public static void Show() { _MyDebugPrint.Show(); }
		public static bool IsOpen { get { return _MyDebugPrint.IsOpen; } }
	}

	public static class DebugProfile
	{
		static private DebugPrint _MyDebugPrint = new DebugPrint();
			
		public static void Open( string fileName ) { _MyDebugPrint.Open( fileName ); }
		/// <summary>
		/// After this the class has no DebugPrint instance left, so Close must be the last call
		/// made on this log.
		/// </summary>
		public static void Close() { _MyDebugPrint.Close(); _MyDebugPrint = null; }
		public static void Write( string format, params object[] args ) { _MyDebugPrint.Write(format, args); }
		public static void WriteLine( string format, params object[] args ) { _MyDebugPrint.WriteLine(format, args); }
		public static void Show() { _MyDebugPrint.Show(); }
		public static bool IsOpen { get { return _MyDebugPrint.IsOpen; } }
	}
	public static class DebugDBTrack
	{
		static private DebugPrint _MyDebugPrint = new DebugPrint();
			
		public static void Open( string fileName ) { _MyDebugPrint.Open( fileName ); }
		/// <summary>
		/// As with DebugProfile, Close must be the last call on this log.
		/// </summary>
		public static void Close() { _MyDebugPrint.Close(); _MyDebugPrint = null; }
		public static void Write( string format, params object[] args ) { _MyDebugPrint.Write(format, args); }
		public static void WriteLine( string format, params object[] args ) { _MyDebugPrint.WriteLine(format, args); }
		public static void Show() { _MyDebugPrint.Show(); }
		public static bool IsOpen { get { return _MyDebugPrint.IsOpen; } }
	}

	/// <summary>
	/// This is a implementation of IDisposable--which closes the file the file when Dispose is called.
	/// </summary>
	public class DebugPrint : IDisposable
	{
  		//Implement IDisposable.
		public void Dispose()
  		{
  			Close();
  		}
		
		StreamWriter _MyStreamWriter = null;
		public StreamWriter MyStreamWriter
		{
			get { return _MyStreamWriter; }
			set 
			{ 
				// Flushing and closing the old writer here is what lets both Close, which assigns
				// null, and a second Open release the previous file.
				if(_MyStreamWriter != null) { _MyStreamWriter.Flush(); _MyStreamWriter.Close(); } 
				_MyStreamWriter = value; 
			}
		}
		public bool IsOpen { get { return MyStreamWriter != null; } }
		string _FileName = null;
		public string FileName
		{
			get { return _FileName; }
			set { 
				// Any writer on the previous file is closed before the name changes, so no open
				// writer is left on the old file.
				if(IsOpen) Close();
				_FileName = value;
				MyFileInfo = new FileInfo(value);
			}
		}
		FileInfo _MyFileInfo = null;
		public FileInfo MyFileInfo
		{
			get { return _MyFileInfo; } 
			set { _MyFileInfo = value; }
		}
		
		public void Open( string fileName)
		{
			FileName = fileName;
			// CreateText creates the file or overwrites an existing one, so each Open starts the
			// log empty.
			MyStreamWriter = MyFileInfo.CreateText();
		}
		public void Close() { MyStreamWriter = null; } 
		public void Write(string format, params object[] args) { if(IsOpen) MyStreamWriter.Write(format, args); }
		public void WriteLine(string format, params object[] args) { if(IsOpen) MyStreamWriter.WriteLine(format, args); }
		public void Show() {
			Close();
			if(FileName != null) ShellFile.Open(FileName); 
		}
	}
}

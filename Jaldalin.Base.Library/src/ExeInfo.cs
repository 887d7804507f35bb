using System.Reflection;
using System.IO;

namespace Jaldalin.Base.Library
{
	/// <summary>
	/// The ExeInfo class is using for finding WELDAZA executables.
	/// </summary>
	public static class ExeInfo
	{
		/// <summary>
		/// Retuns the path of for the ROEditor (WELDAZA-RO).
		/// </summary>
		/// <returns>The path for ROEDITOR.EXE</returns>
		public static string GetROEditorPath()
		{
			// CodeBase is a file URI. For a local drive, "file:\C:\dir" has ':' at index 7, and
			// Substring(6) gives "C:\dir". For a network path, "file:\\server\share" becomes
			// "\\server\share".
			string sCodeBasePath = Path.GetDirectoryName( Assembly.GetExecutingAssembly().GetName().CodeBase );
			if ( sCodeBasePath[7] == ':' )
				sCodeBasePath = sCodeBasePath.Substring( 6 );
			else
				sCodeBasePath = "\\" + sCodeBasePath.Substring( 5 );
			sCodeBasePath += "\\ROEDITOR.EXE";
			return sCodeBasePath;
		}
	}
}

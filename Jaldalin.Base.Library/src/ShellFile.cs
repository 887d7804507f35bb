using System;
using System.Diagnostics;

namespace Jaldalin.Base.Library
{
	/// <summary>
	/// Opens a file with the program associated with it, as Process.Start(fileName) does on Windows.
	/// Elsewhere Mono does not hand a file that is no program on to xdg-open, so xdg-open is started
	/// with the file.
	/// </summary>
	public static class ShellFile
	{
		public static Process Open(string fileName)
		{
			if (Environment.OSVersion.Platform != PlatformID.Unix) return Process.Start(fileName);
			return Process.Start("xdg-open", "\"" + fileName.Replace('\\', '/') + "\"");
		}
	}
}

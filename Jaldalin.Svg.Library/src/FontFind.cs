using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Finds this machine's fonts: the folder they are installed in and, for a font name that no
	/// installed file carries (Arial on Linux), the family that stands in for it.
	/// </summary>
	public static class FontFind
	{
		/// <summary>
		/// Windows' font folder; elsewhere the system font folder, whose subfolders hold the files.
		/// </summary>
		public static string FontDir
		{
			get
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					return Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
				return "/usr/share/fonts";
			}
		}
		private static Dictionary<string, string> _FontFiles;
		/// <summary>
		/// The font files under FontDir by their full names in lower case, e.g. "liberation sans bold".
		/// </summary>
		private static Dictionary<string, string> FontFiles
		{
			get
			{
				if (_FontFiles == null)
				{
					_FontFiles = new Dictionary<string, string>();
					foreach (string file in Directory.GetFiles(FontDir, "*.?tf", SearchOption.AllDirectories))
					{
						try
						{
							foreach (string[] name in BaseFont.GetFullFontName(file, BaseFont.WINANSI, null))
								_FontFiles[name[3].ToLower()] = file;
						}
						catch (Exception) { } // a file iTextSharp cannot read is no font for it
					}
				}
				return _FontFiles;
			}
		}
		private static string[] _Styles = { "", " bold", " italic", " bold italic", " oblique", " bold oblique" };
		/// <summary>
		/// Registers under fontName, with each of its styles, the family that the system's font
		/// matching (fontconfig, through System.Drawing) puts in its place: on Debian, Liberation
		/// Sans for Arial. Where System.Drawing knows no such font (Windows), nothing is registered.
		/// </summary>
		public static void RegisterSubstitute(string fontName)
		{
			string family;
			try { family = new System.Drawing.FontFamily(fontName).Name.ToLower(); }
			catch (ArgumentException) { return; }
			foreach (string style in _Styles)
			{
				string file;
				if (FontFiles.TryGetValue(family + style, out file))
					FontFactory.RegisterFamily(fontName.ToLower(), fontName.ToLower() + style, file);
			}
		}
	}
}

using System.Reflection;
using Jaldalin.Base.Library;

namespace ROEditor
{
	/// <summary>
	/// The RO editor's About box: the program's about dialog filled for this program.
	/// </summary>
	public class AboutROEditor : Utils.AboutDlg
	{
		public AboutROEditor()
			: base("Referenced Object Editor", "", "", "",
			"Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString(),
			" Copyright C 1988 - 2008  All Rights Reserved", "User ID: " + ObvolorSettings.UserID)
		{
		}
	}
}

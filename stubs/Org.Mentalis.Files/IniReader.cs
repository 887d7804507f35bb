// Stand-in for Org.Mentalis.Files.IniReader (the Mentalis INI reader, not served by any registry).
// Only the members the project calls. The parsing is handed on to the project's own INI parser,
// Utils.PrivateProfile (Utils); this class adds what the callers expect of IniReader: a missing file
// or key gives the default, and the callers' Windows path separators work on this machine.
using System.IO;
using Utils;

namespace Org.Mentalis.Files
{
	public class IniReader
	{
		private string fileName;

		public IniReader(string file)
		{
			fileName = file.Replace('\\', Path.DirectorySeparatorChar);
		}

		public string ReadString(string section, string key, string defVal)
		{
			if (!File.Exists(fileName))
				return defVal;
			string val = new PrivateProfile(fileName).Attr(section, key);
			return (val == null || val == "") ? defVal : val;
		}
	}
}

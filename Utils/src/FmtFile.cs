using System;
using System.IO;
using System.Text;

namespace Utils
{
	/// <summary>
	/// Summary description for FmtFile.
	/// </summary>
	public class FmtFile
	{
		public string FmtFileName;

		/// <summary>
		/// The test is case-sensitive and matches ".fmt" anywhere, so "a.fmt.bak" is kept as given,
		/// while "A.FMT" gains another ".fmt".
		/// </summary>
		public FmtFile(string fname)
		{
			// does fname already contain .fmt extension
			if (fname.IndexOf(".fmt", 0) > -1)
				FmtFileName = fname;
			else // change filename to name.fmt by adding .fmt to the end
				FmtFileName = fname + ".fmt";
		}

		public string GetFormatTitle(UserRunTime usrRT)
		{
			string path = usrRT.syspath + @"\format\" + FmtFileName;
			FileStream fs;
			FileInfo f = new FileInfo(path);
			try
			{
				fs = f.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString(), "Format File Read Error");
				return null;
			}

			BinaryReader rdr = new BinaryReader(fs,System.Text.Encoding.ASCII);

			
            // The title is stored as a two-byte little-endian length, followed by that many bytes
            // with the last one left unread. A length of 0 or 1 gives the fallback text.
            ushort strlen = rdr.ReadUInt16();
            string fmttitle = null;

            if (strlen > 1)
                fmttitle = new String(rdr.ReadChars(strlen - 1));
			else
				fmttitle = "Format not found";
			return fmttitle;
		}
	}
}

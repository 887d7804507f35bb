/*
 * Loads and saves a binary settings record of fixed order that holds print, plot and format
 * defaults. Create finds a template settings file and copies it into the working directory, Read
 * fills the public fields from PathName, and Save writes them back in the same order. Every
 * numeric field is stored as one signed byte. Every string is stored as ASCII text ending in a
 * zero byte. Read and Save have to keep exactly the same field sequence, or every field after the
 * first mismatch will be misread.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Windows.Forms;

namespace Utils
{
	/// <summary>
	/// Summary description for CurSet.
	/// </summary>
	public class CurSet
	{
		/// <summary>
		/// Template locations are checked in this order, and each one is resolved through
		/// usrRT.ExeAdjust.
		/// </summary>
		private string[] SettingFiles = new string[2] { @"..\procs\curset.dat", "~curset.dat"};

		public string PathName;

//	CUR SET.DAT Structure

		public short	DefaultDestination;	// 	    1       1
		public short	DefaultChangeBars;	// 	    1       2
		public short	DefaultOriginals;	// 	    1       3
		public short	DefaultPagination;	// 	    1       4
		public string	DefaultPrinter;	// 	    4       5
		public string	DefaultPlantFmt;	// 	   10      12
		public string	DefaultDestFName;	// 	  128      22
		public short	DefaultPlotterType;	// 	    1	   23 
		public short	DefaultPlotterPort;	// 	    1      24
		public short	DefaultCIEType;		// 	    1      25
		/// <summary>
		/// After Read, this holds eight boxed shorts, and Save casts each element back to short.
		/// </summary>
		public ArrayList DefPenColors;		// 	8bytes   26-33
		
		public short	DefaultPaperMacro;	// 	    1	   34
		/// <summary>
		/// After Read, this holds two strings, and Save writes elements 0 and 1.
		/// </summary>
		public ArrayList DefaultUserCBMsg;	// 	     2x10	 35
		public short	DontPrintStatusTree;	// 	small mod inserted this  55
		public string	DefaultUserFmt;	// 	   10      56
		public short DisableDuplexPrinting;

		public CurSet(string pname)
		{
			PathName = pname;
		}

		public bool Create(UserRunTime usrRT)
		{
			bool found = false;
			int i = 0;
			// Stops at the first template that exists, so i ends up as its index.
			while (!found && i < SettingFiles.Length)
			{
				if (File.Exists(usrRT.ExeAdjust(SettingFiles[i])))
						found = true;
				else
					i++;
			}
			if (!found)
				return false;
			else
			{
				// File.Copy without an overwrite flag throws if curset.dat already exists in the
				// current directory, and PathName is only switched once the copy succeeds.
				File.Copy(usrRT.ExeAdjust(SettingFiles[i]), "curset.dat");
				PathName = "curset.dat";
				return true;
			}
		}

		/// <summary>
		/// Reads characters one at a time until a zero character. maxlen only sets the builder's
		/// starting capacity, so a longer string is read in full.
		/// </summary>
		private string ReadTheString(BinaryReader bw, int maxlen)
		{
			StringBuilder s = new StringBuilder(maxlen + 1);
			char b;
			bool done = false;;
			while(!done)
			{
				b = bw.ReadChar();
				if (b == 0)
					done = true;
				else
					s.Append(b);
			
			}
			return s.ToString();
		}

		private void WriteTheString(BinaryWriter bw, string s)
		{
			// Characters outside ASCII are encoded as '?', and the zero byte that follows marks
			// the end for ReadTheString.
			bw.Write(Encoding.ASCII.GetBytes(s));
			bw.Write((byte)0);
		}

		public bool Read()
		{
			BinaryReader rdr = null;
			ArrayList CBmsg = new ArrayList(2);
			ArrayList PenColors = new ArrayList(8);
			FileStream fs;
			FileInfo f = new FileInfo(PathName);
			try
			{
				// FileShare.ReadWrite lets the file be read while another process has it open for
				// writing.
				fs = f.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				rdr = new BinaryReader(fs, System.Text.Encoding.ASCII);
			}
			catch (Exception e)
			{
				// Read returns false only when opening the file fails.
				MessageBox.Show(e.ToString(), "CURSET.DAT Error");
				return false;
			}

			try
			{
				DefaultDestination = rdr.ReadSByte();
				DefaultChangeBars = rdr.ReadSByte();
				DefaultOriginals = rdr.ReadSByte();
				DefaultPagination = rdr.ReadSByte();

				DefaultPrinter = ReadTheString(rdr, 4);
				DefaultPlantFmt = ReadTheString(rdr, 10);
				DefaultDestFName = ReadTheString(rdr, 128);

				DefaultPlotterType = rdr.ReadSByte();
				DefaultPlotterPort = rdr.ReadSByte();
				DefaultCIEType = rdr.ReadSByte();
				
				short t;
				for (int i = 0; i < 8; i++)
				{
					t = rdr.ReadSByte();
					PenColors.Add(t);
				}
				DefaultPaperMacro = rdr.ReadSByte();
				string u = ReadTheString(rdr, 10);
				CBmsg.Add(u);
				u = ReadTheString(rdr, 10);
				CBmsg.Add(u);

				DontPrintStatusTree = rdr.ReadSByte();
				DefaultUserFmt = ReadTheString(rdr, 10);
				DisableDuplexPrinting = rdr.ReadSByte();

				// Both lists are published only after every field has been read. If a read throws,
				// the catch closes the reader, the earlier scalar fields keep their new values,
				// and Read still returns true.
				DefPenColors = PenColors;
				DefaultUserCBMsg = CBmsg;
				
				rdr.Close();
			}
			catch(Exception e)
			{
				if (rdr != null)
					rdr.Close();
			}

			fs.Close();
			return true;
		}

		public bool Save(string filename)
		{
			// PathName only changes when the names differ in more than letter case.
			if (filename.ToUpper() != PathName.ToUpper())
				PathName = filename;

			// FileMode.Create truncates an existing file or makes a new one.
			FileStream fs = new FileStream(PathName, FileMode.Create);
			BinaryWriter wtr = new BinaryWriter(fs);
			// Each short is written as one signed byte and each string as ASCII with a zero
			// terminator, matching Read.
			// The (short) casts below need DefPenColors to hold boxed shorts, as Read stores them.
			wtr.Write((sbyte)DefaultDestination);
			wtr.Write((sbyte)DefaultChangeBars);
			wtr.Write((sbyte)DefaultOriginals);
			wtr.Write((sbyte)DefaultPagination);
			WriteTheString(wtr, DefaultPrinter);
			WriteTheString(wtr, DefaultPlantFmt);
			WriteTheString(wtr, DefaultDestFName);
			wtr.Write((sbyte)DefaultPlotterType);
			wtr.Write((sbyte)DefaultPlotterPort);
			wtr.Write((sbyte)DefaultCIEType);
			wtr.Write((sbyte)(short)DefPenColors[0]);
			wtr.Write((sbyte)(short)DefPenColors[1]);
			wtr.Write((sbyte)(short)DefPenColors[2]);
			wtr.Write((sbyte)(short)DefPenColors[3]);
			wtr.Write((sbyte)(short)DefPenColors[4]);
			wtr.Write((sbyte)(short)DefPenColors[5]);
			wtr.Write((sbyte)(short)DefPenColors[6]);
			wtr.Write((sbyte)(short)DefPenColors[7]);
			wtr.Write((sbyte)DefaultPaperMacro);
			WriteTheString(wtr, (string)DefaultUserCBMsg[0]);
			WriteTheString(wtr, (string)DefaultUserCBMsg[1]);
			wtr.Write((sbyte)DontPrintStatusTree);
			WriteTheString(wtr, DefaultUserFmt);
			wtr.Write((sbyte)DisableDuplexPrinting);
			wtr.Close();
			fs.Close();
			return true;
		}
	}
}

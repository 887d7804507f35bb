using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Utils
{
	/// <summary>
	/// Summary description for DirSpace.
	/// </summary>
	public class DirSpace
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetDiskFreeSpaceEx(
			[MarshalAs(UnmanagedType.LPTStr)] string lpDirectoryName, 
			ref long lpFreeBytesAvailable, 
			ref long lpTotalNumberOfBytes, 
			ref long lpTotalNumberOfFreeBytes);

		/// <summary>
		/// Returns FreeBytesAvailable for the volume holding the current directory; if the call
		/// fails, the value stays 0.
		/// </summary>
		public static long Free()
		{
			string dirpath = System.Environment.CurrentDirectory;
			long FreeBytesAvailable = 0, 
				TotalNumberOfBytes = 0,  
				TotalNumberOfFreeBytes = 0;
			bool success = GetDiskFreeSpaceEx(dirpath, 
				ref FreeBytesAvailable, 
				ref TotalNumberOfBytes, 
				ref TotalNumberOfFreeBytes);

			return FreeBytesAvailable;
		}

		/// <summary>
		/// Adds up file lengths through all subfolders. Throws on any folder it cannot list, and
		/// nesting depth sets the recursion depth.
		/// </summary>
		private static long DirSize(DirectoryInfo d) 
		{    
			long Size = 0;    
			// Add file sizes.    
			FileInfo[] fis = d.GetFiles();    
			foreach (FileInfo fi in fis) 
			{      
				Size += fi.Length;    
			}    
			// Add subdirectory sizes.    
			DirectoryInfo[] dis = d.GetDirectories();    
			foreach (DirectoryInfo di in dis) 
			{
				Size += DirSize(di);        
			}   
			return Size;  
		}

		public static long Get(string TheDirectory)
		{
			DirectoryInfo DIR = new DirectoryInfo(TheDirectory);
			return DirSize(DIR);
		}
	}
}

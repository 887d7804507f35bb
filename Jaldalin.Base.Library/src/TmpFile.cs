/*
 * Builds PDF file names from the given numbers or title and deletes files in
 * ObvolorSettings.TemporaryFolder. PDFs are deleted only once last accessed over an hour ago,
 * while .doc and .png files are deleted regardless of age.
 */
using System;
using Jaldalin.Base.Library;
using System.IO;
using System.Text.RegularExpressions;

namespace Jaldalin.Base.Library
{
    public static class TmpFile
    {
        public static string CreateFileName(string procNumber, string sectNumber, string sectTitle)
        {
            // The section number is used when non-empty, else the title; e.g. "AB 1.2" and "3"
            // give "AB 1.2_3", which FixFileName turns into AB_1_2_3.pdf.
            return FixFileName(procNumber + "_" + ((sectNumber ?? "") != ""?sectNumber:sectTitle));
        }

        public static string CreateFileName(string procNumber)
        {
            return FixFileName(procNumber);
        }
        public static string FixFileName(string name)
        {
            return Regex.Replace(name,@"[ .,/]","_") +  ".pdf";
        }

        public static void RemoveAllTmps()
        {
            RemoveTmpPDFs();
            RemoveTmpDocs();
            RemoveTmps("*.png");
        }
        public static void RemoveTmpPDFs()
        {
            string tmpFolder = ObvolorSettings.TemporaryFolder;
            DirectoryInfo tmpDir = new DirectoryInfo(tmpFolder);
            if (!tmpDir.Exists) return; // if the folder doesn't exist, there are no files to remove
            foreach (FileInfo pdffile in tmpDir.GetFiles("*.pdf"))
            {
                try
                {
                    // A tick is 100 ns, so 1000*60*60*10000 ticks is one hour; failures such as a
                    // locked file are swallowed and the file stays.
                    if(pdffile.LastAccessTime.Ticks < DateTime.Now.Ticks-(long)1000*60*60*10000) //Release anything greater than 1 hour
                        pdffile.Delete();
                }
                catch (Exception) { }
            }
        }
        public static void RemoveTmpDocs()
        {
            RemoveTmps("*.doc");
        }

		static private void RemoveTmps(string extension)
		{
            string tmpFolder = ObvolorSettings.TemporaryFolder;
            DirectoryInfo tmpDir = new DirectoryInfo(tmpFolder);
            if (!tmpDir.Exists) return; // if the folder doesn't exist, there are no files to remove
            // Every file matching the pattern is deleted; a failing delete is ignored and the loop
            // moves on.
            foreach (FileInfo pdffile in tmpDir.GetFiles(extension))
            {
                try
                {
                        pdffile.Delete();
                }
                catch (Exception) { }
            }
		}
    }
}

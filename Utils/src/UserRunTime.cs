using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Utils
{
    /// <summary>
    /// Runtime paths and user settings for one process. The constructor works out exepath and
    /// syspath from the command line and then loads menuwin.xml.
    /// </summary>
    public class UserRunTime
    {
        public string exepath; // assigned from command line - up to but not including trailing '\'
        public string syspath;
        public string netsyspath;
        public string TempDirPath; // used in single user mode execution
        public string ucfgpath; // root user configuration file path
        public string appcfgpath; // named user configuration file
        public Security sec;
        public SerialNo SerialNumber;
        public string OptionsFile;
        public string initials;
        public string UserID;
        public MenuXML menuwinXML;
        public MenuXML menuwin2XML;        
        public string myUserNetworkID;
        public UserData myUserData;
        public bool InMultiUserMode; // else single user mode

        public UserRunTime()
        {
            menuwin2XML = null;
            SetExeName();
            menuwinXML = new MenuXML(syspath + "\\menuwin.xml");
        }

        public void SetSecurity(Security isec)
        {
            sec = isec;
        }

        /// <summary>
        /// Multi-user mode is taken from the serial number only when SerialNum is not -1. Otherwise
        /// it keeps its current value, which defaults to false.
        /// </summary>
        public void SetUserMode()
        {
            if (SerialNumber.SerialNum != -1) // applicable to veops and exec
                InMultiUserMode = (SerialNumber.GetSNOption((uint)ValidSerNumOption.VESnoMULTI_USER) > 0);
            // Needs myUserData, which SetUserConfig sets up first; this call may exit the process.
            if (InMultiUserMode)
                myUserData.SetNetworkID(ucfgpath, InMultiUserMode);
        }

        private Boolean IsSingleUserMode()
        {
            return !InMultiUserMode;
        }

        /// <summary>
        /// Makes the appropriate subsitutions of the substitution tokens with the appropriate node
        /// name.  Both the old and new format for substitution tokens are recognized by this
        /// method.
        /// </summary>
        /// <param name="str">The string containing substituion tokens.</param>
        /// <returns>The substituion tokens have been replaced by the application 
        /// (VE-PROMS, Tolerance, etc.) specific strings.</returns>
        public string ExeAdjust(string str)
        {
            // Path tokens are '~' for syspath, '@' for exepath, 'â' for the current directory and
            // 'ç' for TempDirPath. Each one becomes that path followed by a backslash; for
            // example, "~weldaza.ini" with syspath C:\VP gives C:\VP\weldaza.ini.
            if (exepath == null)
                SetExeName(); // primarily for use by ETS - which does not execute main of VE-PROMS
            StringBuilder sb = new StringBuilder();
            StringBuilder AppAdjusted = new StringBuilder(str);
            string AppName = AppAdjusted.ToString();
            int ExeIndex = 0;
            while ((ExeIndex = AppName.IndexOfAny("~@çâ".ToCharArray(), ExeIndex)) > -1)
            {
                char[] otherchars;
                string TheDir = System.IO.Directory.GetCurrentDirectory();
                otherchars = new char[AppName.Length];
                otherchars = AppName.ToCharArray();
                // The token is always removed, even when nothing is inserted in its place.
                AppAdjusted.Remove(ExeIndex, 1);
                switch (otherchars[ExeIndex])
                {
                    case '~':
                        AppAdjusted.Insert(ExeIndex, syspath + "\\");
                        // The scan continues after the inserted text, so token characters inside
                        // an inserted path are never expanded again.
                        ExeIndex += (syspath.Length + 1);
                        break;
                    case '@':
                        AppAdjusted.Insert(ExeIndex, exepath + "\\");
                        ExeIndex += (exepath.Length + 1);
                        break;
                    case 'â':
                        AppAdjusted.Insert(ExeIndex, TheDir + "\\");
                        ExeIndex += (TheDir.Length + 1);
                        break;
                    case 'ç':
                        // In single-user mode, or when TempDirPath is null, 'ç' is simply dropped
                        // and ExeIndex stays at the same position.
                        if (!IsSingleUserMode()) // single user mode does not have jobfile
                        {
                            if (TempDirPath != null)
                            {
                                AppAdjusted.Insert(ExeIndex, TempDirPath + "\\");
                                ExeIndex += (TempDirPath.Length + 1);
                            }
                        }
                        break;
                }
                // Rescan the rebuilt string, because the insertions have shifted the character
                // positions.
                AppName = AppAdjusted.ToString();
            }
            return AppAdjusted.ToString(); // no remainder of string to test
        }

        // This approach only works for single user mode dependent on getting exepath set incorrect terms
        private void SetExeName()
        {
            ShortName sn = new ShortName(Environment.CommandLine);
            string shrt = sn.ShortFileName;
            string up = shrt.ToUpper();
            // Drops the first character and the text from the last backslash onward, which leaves
            // the directory of the executable.
            string subup = up.Substring(1, up.LastIndexOf("\\") - 1);

            int vppos = subup.IndexOf("VE-PROMS.NET");
            // Removes ".NET" (12-8 = 4 characters) from a "VE-PROMS.NET" directory. For example,
            // C:\VE-PROMS.NET\BIN gives exepath C:\VE-PROMS\BIN, syspath C:\VE-PROMS and
            // netsyspath C:\VE-PROMS.NET.
            if (vppos > 0) // first remove case where "VE-PROMS.NET" is the run directory name - e.g. test directories
            {
                exepath = subup.Substring(0, vppos + 8) + subup.Substring(vppos + 12);
                syspath = exepath.Substring(0, exepath.IndexOf("\\BIN"));
                netsyspath = syspath + ".NET";
            }
            else  // normal - only one NET occurrence and case insensitive 
            {
                exepath = subup;
                // exepath must contain "\BIN"; if it does not, IndexOf returns -1 and Substring
                // throws.
                syspath = exepath.Substring(0, exepath.IndexOf("\\BIN")); // the single user assumption is key to this constraint
                netsyspath = syspath + ".NET";
            }
        }

        public void SetAppConfig(string pth) // To be used primarily by ETS
        {
            appcfgpath = pth;
        }

        /// <summary>
        /// Resolves UserID and the user configuration file, then loads myUserData. Returns false
        /// and shows a message if the file is missing.
        /// </summary>
        public Boolean SetUserConfig()
        {
            Boolean valid = true;
            // path to CFG files for setting user configuration data
            PrivateProfile PP = new PrivateProfile(ExeAdjust("~weldaza.ini"));

            // UserID is chosen in this order: the "userid" environment variable, then the ini
            // file, then the security initials, then "WELDAZA". An ini value is read only when the
            // environment variable is not set at all.
            if (UserID == null || UserID.Equals(""))  // backup default to allow access to serial number and security
            {
                UserID = Environment.GetEnvironmentVariable("userid");
                if (UserID == null)
                {
                    UserID = PP.Attr("veconfig", "userid");
                }       
                if (UserID == null || UserID.Equals(""))
                {
                    if (sec.initials != null && !sec.initials.Equals(""))
                    {
                        UserID = sec.initials;
                    }
                    else
                    {
                        UserID = "WELDAZA";
                    }
                }
            }

            // check environment first so that it can override ini if available.  In this way pointer to ini can be set by adjusting environment
            //the environment variable veconfig points to either the weldaza.init, or a location where a new weldaza.ini file will be created
            ucfgpath = Environment.GetEnvironmentVariable("veconfig");
            // The location is chosen in this order: the "veconfig" environment variable, then the
            // ini "file" entry, then the CONFIG folder under syspath.
            if (ucfgpath == null || ucfgpath.Equals(""))
            {
                ucfgpath = PP.Attr("veconfig", "file");
                if (ucfgpath == null || ucfgpath.Equals(""))
                {
                    ucfgpath = ExeAdjust("~CONFIG");
                }
            }

            // Check to see that the path is a directory, because creation of the user shell is dependent 
            // on the file being there.
            if (ucfgpath != null)
            {
                //in case trailing slash in ini file required append of terminator
                string CFGFileName = "";
                // A drive root such as "d:\" keeps its backslash. Any other trailing backslash is
                // removed so the file name can be joined on.
                bool IsDrive = ucfgpath.EndsWith(@":\");
                if (!IsDrive)  // handle case such as config %~ in which paths such as "d:\" can be set, but not "d:\\"
                    if (ucfgpath.EndsWith("\\")) // Slash should not be required here but environment variable may be a config directory
                        ucfgpath = ucfgpath.Substring(0,ucfgpath.Length - 1); // trim ending slash
                if (IsDrive || Directory.Exists(ucfgpath))
                {
                    // The file name uses at most the first 8 characters of UserID, so USERIDLONG
                    // becomes USERIDLO.CFG. If the path is not an existing directory, it is used
                    // as the file path as it stands.
                    CFGFileName = UserID.Length > 8 ? UserID.Substring(0, 8) : UserID;
                    ucfgpath = ucfgpath + @"\" + CFGFileName + ".CFG";
                }
            }


            // following assumes that UserID has already been set to one of the authorized user code names in UserData.CFG
            if (File.Exists(ucfgpath))
                myUserData = new UserData(ucfgpath);
            else
            {
                valid = false;
                MessageBox.Show("Configuration file:\n\n" + ucfgpath + "\n\nDoes not exist", "Missing CFG file");
            }
            return valid;
        }

        public void FreeMenuWinXML()
        {
            menuwinXML = null;
        }

        public void LoadMenuWin2()
        {
            if (menuwin2XML == null)
                menuwin2XML = new MenuXML(syspath + "\\menuwin2.xml");
        }

        public void FreeMenuWin2XML()
        {
            menuwin2XML = null;
        }


        /// <summary>
        /// Determines if the specified plant is already in the menuwin file
        /// </summary>
        /// <param name="location">The name of the plant to check</param>
        /// <returns>1 - location is in the file, 0 - location is not in the file, -1 - file can not be opened</returns>
        public Int32 IsInMenuWin(String location)
        {
            // actual path to weldaza data and menu file

            try
            {
                // Matching is a case-insensitive substring test on each line, so a location that
                // is part of a longer name also counts as present.
                using (StreamReader menuwinfile = new StreamReader(syspath + "\\menuwin"))
                {
                    String line;
                    // Read and display lines from the file until other then the end of the file is reached.
                    while ((line = menuwinfile.ReadLine()) != null)
                    {
                        Int32 foundat = line.ToUpper().IndexOf(location.ToUpper());
                        if (foundat > -1)
                        {
                            menuwinfile.Close();
                            return 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not test " + e.Message + " for plant existence in menuwin file");
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Adds a new plant to the menuwin or veuroms.cfg file
        /// first saves a copy of the menuwin or veuroms.cfg file as menuwin.BAK or weldaza.BAK
        /// </summary>
        /// <param name="title">The title to use for the new plant in the file</param>
        /// <param name="location">The name of the location on disk for the new plant</param>
        /// <returns>true</returns>
        public Boolean AddToMenuWin(String title, String location)
        {
            // Check to see if the name is already in the file
            Int32 plantexist = IsInMenuWin(location);
            // Returns false when menuwin cannot be read, and true without changing anything when
            // the plant is already listed.
            if (plantexist == -1)
                return false;
            else if (plantexist == 1)
                return true;

            // Backs up menuwin before appending to it. The backup is deleted once both files have
            // been updated.
            FileInfo fi = new FileInfo(syspath + "\\menuwin");
            fi.CopyTo(syspath + "\\menuwin.BAK", true);
            fi = null;

            FileStream fs = new FileStream(syspath + "\\menuwin", FileMode.Open, FileAccess.ReadWrite, FileShare.None);

            if (fs==null)
            {
                MessageBox.Show("Could not add plant to menuwin file.", "VE-PROMS");
                fi = new FileInfo(syspath + "\\menuwin.BAK");
                fi.Delete();
                return false;
            }

            // Check the last two characters in the file to see if there is a line ending.
            // If not then add on a newline charaster before entering name.
            fs.Seek(-2, SeekOrigin.End);
            // Looks at the next-to-last byte of the file: a '\r' there means the file already ends
            // with CRLF, so no extra line break is written before the title.
            StreamReader sr = new System.IO.StreamReader(fs);
            int TestChar = sr.Peek();
            Boolean WriteNewLine = false;
            if (TestChar == System.Convert.ToChar("\r")) WriteNewLine = true;

            // At this point we have a good file - so work with it

            fs.Seek(0L, SeekOrigin.End);
            
            StreamWriter sw = new StreamWriter(fs);
            
            if (WriteNewLine) sw.Write(title);
            else sw.Write("\r\n" + title);
            
            // Each plant takes two lines in menuwin, the title and then the "{t}" template line.
            String s2 = "\r\n{t}" + location + " menu ~menu1a\r\n";
            sw.Write(s2);
            sw.Flush();
            sw.Close();
            fs.Close();

            // for menuwin.xml as well
            FileInfo fi2 = new FileInfo(syspath + "\\menuwin");
            // This backup is taken from menuwin, not from menuwin.xml.
            fi2.CopyTo(syspath + "\\menuwinx.BAK", true);
            fi2 = null;
            
            try
            {
                fs = new FileStream(syspath + "\\menuwin.xml", FileMode.Open, FileAccess.Write, FileShare.None);
            }
            catch (Exception)
            {
                fs = null;
            }

            if (fs == null)
            {
                MessageBox.Show("Could not add plant to menuwin.xml file.", "VE-PROMS");
                fi = new FileInfo(syspath + "\\menuwin");
                fi.Delete();
                fi = null;
                fi = new FileInfo(syspath + "\\menuwin.BAK");
                fi.CopyTo(syspath + "\\menuwin");
                fi.Delete();//Delete menuwin.BAK
                fi2 = new FileInfo(syspath + "\\menuwinx.BAK");
                fi2.Delete();// delete backup file
                return false;
            }

            long filelen = fs.Length;

            // chop off end of file pointer to overwrite file properly
            fs.SetLength(filelen - 27);

            fs.Seek(0L, SeekOrigin.End);
            sw = new StreamWriter(fs);
            sw.Write("<Plant>\r\n<MenuName>");
            sw.Write(title);
            sw.Write("</MenuName>\r\n<TemplateName>{t}");
            sw.Write(location);
            sw.Write(" menu menu1a</TemplateName>\r\n</Plant>\r\n");
            sw.Write("</SystemAttach>\r\n</MenuWin>"); // replaces partial line truncated from s2
            sw.Flush();
            sw.Close();
            fs.Close();

            fi = new FileInfo(syspath + "\\menuwin.BAK");
            fi.Delete();//Delete menuwin.BAK

            fi2 = new FileInfo(syspath + "\\menuwinx.BAK");
            fi2.Delete();// delete backup file

            // needed to insure that the menuwin.xml gets read after the menuwin file is updated - else overwrite will occur
            menuwinXML = null;
            // Reloads menuwinXML so that the in-memory copy includes the new plant.
            menuwinXML = new MenuXML(syspath + "\\menuwin.xml");

            MessageBox.Show("Please send \\ve-proms\\menuwin & \\ve-proms\\menuwin.xml files to Jaldalin.", "VE-PROMS");
            return true;
        }



        /// <summary>
        /// Replaces the plant name in the menuwin and menuwin.xml files.
        /// </summary>
        /// <param name="newtitle">The new title</param>
        /// <param name="oldtitle">The old title that will be replaced</param>
        public Boolean ModMenuWin(String newtitle, String oldtitle)
        {
            // Swaps every occurrence of oldtitle in both files, including occurrences inside other
            // text. Each file is backed up before it is rewritten.
            FileInfo fi = new FileInfo(syspath + "\\menuwin");
            fi.CopyTo(syspath + "\\menuwin.BAK", true);
            fi = null;

            StreamReader t = File.OpenText(syspath + "\\menuwin");
            String text = t.ReadToEnd();
            if (text != null)
            {
                t.Close();
                String newtext = text.Replace(oldtitle, newtitle);
                StreamWriter fsout = new StreamWriter(syspath + "\\menuwin", false);
                fsout.Write(newtext);
                fsout.Close();
            }
            else
            {
                t.Close();
                MessageBox.Show("Could not update menuwin file with new plant title", "VE-PROMS");
                fi = new FileInfo(syspath + "\\menuwin.BAK");
                fi.CopyTo(syspath + "\\menuwin", true);
                fi.Delete();//Delete menuwin.BAK
                return false;
            }

            fi = new FileInfo(syspath + "\\menuwin.xml");
            fi.CopyTo(syspath + "\\menuwinx.BAK", true);
            fi = null;

            t = File.OpenText(syspath + "\\menuwin.xml");
            text = t.ReadToEnd();
            if (text != null)
            {
                t.Close();
                String newtext = text.Replace(oldtitle, newtitle);
                StreamWriter fsout = new StreamWriter(syspath + "\\menuwin.xml", false);
                fsout.Write(newtext);
                fsout.Close();
            }
            else
            {
                t.Close();
                MessageBox.Show("Could not update menuwin.xml file with new plant title", "VE-PROMS");
                fi = new FileInfo(syspath + "\\menuwin.BAK");
                fi.CopyTo(syspath + "\\menuwin", true);
                fi.Delete();//Delete menuwin.BAK
                fi = new FileInfo(syspath + "\\menuwinx.BAK");
                fi.CopyTo(syspath + "\\menuwin.xml", true);
                fi.Delete();//Delete menuwinx.BAK
                return false;
            }

            return true;
        }   //end ModMenuWin
    }
}

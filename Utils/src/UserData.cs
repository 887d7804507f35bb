/*
 * Holds one user's configuration record, which can be filled in two ways. It can be read as a
 * fixed 140-byte record from a binary file, or loaded from a profile file through PrivateProfile.
 * The binary layout is 1 status byte followed by ASCII fields of 9, 31, 16, 16, 31, 31, 2 and 3
 * bytes, which adds up to 140. The reading constructor and Write must keep this order and these
 * widths in step. The network ID is not read by the profile constructor; SetNetworkID fills it in
 * a separate call.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// 140 bytes per record
namespace Utils
{
    /// <summary>
    /// The field declaration order matches the on-disk order used by the reading constructor and
    /// Write.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class UserData
    {
        public byte UserStatus = 0;         // 1   // binary equivalent (0/1) of active/inactive - byte in file is 1 higher to be recognized as a string
        public string UserNetworkID;        // 9
        public string UserName;             // 31
        public string UserPhone1;           // 16
        public string UserPhone2;           // 16
        public string UserLoc1;             // 31
        public string UserLoc2;             // 31
        public string UserShell;            // 2
        public string UserProcess;          // 3

        /// <summary>
        /// If the file is missing, the constructor returns at once, so every string field stays
        /// null and UserStatus stays 0.
        /// </summary>
        public UserData(string ucfgpath)
        {
            if (!File.Exists(ucfgpath))
                return;
            PrivateProfile PP = new PrivateProfile(ucfgpath);
            // leave the following items blank - set using SetNetworkid which is only called in weldaza executable which is the first to set it
            UserName = PP.Attr("User Data", "UserName");
            UserPhone1 = PP.Attr("User Data", "UserPhone1");
            UserPhone2 = PP.Attr("User Data", "UserPhone2");
            UserLoc1 = PP.Attr("User Data", "UserLoc1");
            UserLoc2 = PP.Attr("User Data", "UserLoc2");
            // The shell field becomes one character with code 3. Write pads it with one NUL to
            // fill its 2 bytes, and the empty process field becomes 3 NUL bytes.
            char sep = (char)3;
            UserShell = sep.ToString();
            UserProcess = "";
            PP = null; ;
        }

        /// <summary>
        /// In single-user mode, any value is kept as read, including empty or null.
        /// </summary>
        public void SetNetworkID(string ucfgpath, bool inmultiuser) // setting to also check for valid from passed value
        {
            PrivateProfile PP = new PrivateProfile(ucfgpath);
            UserNetworkID = PP.Attr("User Data", "UserNetworkID");
            if (inmultiuser && (UserNetworkID == "" || UserNetworkID == null))
            {
                MessageBox.Show("Invalid UserNetworkID from " + ucfgpath + ", set before reexecuting VE-PROMS.", "VE-PROMS Error");
                // Ends the whole process with exit code -1 right after the message box closes.
                Environment.Exit(-1);
            }
            PP = null;
        }

        /// <summary>
        /// Record n starts at n * 140, so record 2 begins at byte 280. The product is computed as
        /// an int, so n must stay below 15,339,169.
        /// </summary>
        public UserData(FileStream dfs, int n)
        {
            long offset = n * 140;
            dfs.Seek(offset, SeekOrigin.Begin);
            byte[] bytes = new byte[140];
            // The count returned by Read is not checked. If fewer than 140 bytes are left, the
            // rest of the buffer stays zero and those fields come out empty.
            dfs.Read(bytes, 0, 140);
            UserStatus = bytes[0];
            // The following depend on the sequence of variables above
            string buffer = System.Text.Encoding.ASCII.GetString(bytes, 0, 140);
            // NULs are turned into spaces and then trimmed, so "ABC" followed by six NULs gives
            // "ABC".
            UserNetworkID = buffer.Substring(1, 9).Replace('\0', ' ').Trim();
            UserName = buffer.Substring(10, 31).Replace('\0', ' ').Trim();
            UserPhone1 = buffer.Substring(41, 16).Replace('\0', ' ').Trim();
            UserPhone2 = buffer.Substring(57, 16).Replace('\0', ' ').Trim();
            UserLoc1 = buffer.Substring(73, 31).Replace('\0', ' ').Trim();
            UserLoc2 = buffer.Substring(104, 31).Replace('\0', ' ').Trim();
            UserShell = buffer.Substring(135, 2).Replace('\0', ' ').Trim();
            UserProcess = buffer.Substring(137, 3).Replace('\0', ' ').Trim();
        }

        /// <summary>
        /// Writes 140 bytes at the stream's current position without seeking, so the caller must
        /// place the stream at the record's offset. Every string field must be non-null, because
        /// calling PadRight on null throws.
        /// </summary>
        public void Write(FileStream dfs)
        {
            dfs.WriteByte(UserStatus);
            // PadRight never shortens a string, so a value longer than its width is cut by writing
            // only that many bytes. For example, a 12-character ID keeps its first 9.
            Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(UserNetworkID.PadRight(9, '\0'));
            dfs.Write(bytes, 0, 9);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserName.PadRight(31, '\0'));
            dfs.Write(bytes, 0, 31);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserPhone1.PadRight(16, '\0'));
            dfs.Write(bytes, 0, 16);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserPhone2.PadRight(16, '\0'));
            dfs.Write(bytes, 0, 16);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserLoc1.PadRight(31, '\0'));
            dfs.Write(bytes, 0, 31);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserLoc2.PadRight(31, '\0'));
            dfs.Write(bytes, 0, 31);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserShell.PadRight(2, '\0'));
            dfs.Write(bytes, 0, 2);
            bytes = System.Text.Encoding.ASCII.GetBytes(UserProcess.PadRight(3, '\0'));
            dfs.Write(bytes, 0, 3);
        }
    }
}

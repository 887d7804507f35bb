using System;
using System.Data;
using System.Data.SqlClient;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Threading;
using Jaldalin.Base.Library;
using log4net;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// DocVersionInfo (read only object).<br/>
    /// This is a generated <see cref="DocVersionInfo"/> business object.
    /// This class is an item of <see cref="DocVersionInfoList"/> collection.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(DocVersionInfoConverter))]
    public class DocVersionInfo : ReadOnlyBase<DocVersionInfo> , IVEDrillDownReadOnly, IDisposable
    {
        public string _SearchDVPath;
        [NonSerialized()]
        private DocVersionConfig _DocVersionConfig;
        private static List<string> _MyStack = new List<string>();
        private static List<int> _HasBadRODBIDProblem = new List<int>();
        private string[] _UnitNames = null;

        protected DocVersion _Editable;
        private int _VersionID;
        private int _FolderID;
        private FolderInfo _MyFolder;
        private int _VersionType;
        private int? _ItemID;
        private ItemInfo _MyItem;
        private int? _FormatID;
        private FormatInfo _MyFormat;
        private string _ErrorMessage = string.Empty;
        private string _Name = string.Empty;
        private string _Title = string.Empty;
        private string _Config = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UserID = string.Empty;
        private int _DocVersionAssociationCount = 0;
        private AssociationInfoList _DocVersionAssociations = null;

        private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// For finding memory leaks
        /// </summary>
        public static string MyStack
        {
            get
            {
                // Only instances already keyed in _CacheByPrimaryKey are counted. Each creation
                // stack is listed with the number of live instances it produced, grouped by that
                // number and ordered with myReverserClass.
                if (!CSLACache.SaveStack)
                    return "";
                Dictionary<int, int> tmpDict = new Dictionary<int, int>();
                foreach (string key in _CacheByPrimaryKey.Keys)
                {
                    foreach (DocVersionInfo docversion in _CacheByPrimaryKey[key])
                    {
                        if (!tmpDict.ContainsKey(docversion.StackIndex))
                            tmpDict.Add(docversion.StackIndex, 1);
                        else
                            tmpDict[docversion.StackIndex] = tmpDict[docversion.StackIndex] + 1;
                    }
                }
                IComparer<int> reverser = new myReverserClass();
                SortedDictionary<int, List<string>> sorter = new SortedDictionary<int, List<string>>(reverser);
                foreach (int I in tmpDict.Keys)
                {
                    int occurences = tmpDict[I];
                    if (!sorter.ContainsKey(occurences))
                        sorter.Add(occurences, new List<string>());
                    sorter[occurences].Add(_MyStack[I]);
                }
                StringBuilder sb = new StringBuilder();
                foreach (int I in sorter.Keys)
                {
                    foreach(string intKey in sorter[I])
                        sb.Append(String.Format("\r\n{0} occurences\r\n\r\n{1}", I, intKey));
                }
                return sb.ToString();
            }
        }

        private static int StaticStackIndex
        {
            get
            {
                if (!CSLACache.SaveStack)
                    return 0;
                // Each distinct stack text is stored once, and its index is shared by every
                // instance created from that stack. With SaveStack off, every instance gets index
                // 0.
                string strStack = obvolorStackTrace.GetStack(false);
                if (!_MyStack.Contains(strStack))
                    _MyStack.Add(strStack);
                return _MyStack.IndexOf(strStack);
            }
        }

        /// <summary>
        /// The field initializer runs during construction, so the index records the stack of
        /// whoever created this instance.
        /// </summary>
        private int _StackIndex = StaticStackIndex;

        public int StackIndex
        {
            get
            {
                return _StackIndex;
            }
        }

        public static List<int> CacheList
        {
            get
            {
                // A snapshot of the unique numbers of all cached instances, for later use by
                // RestoreCacheList. It is null when RestoreCache is off.
                if (!CSLACache.RestoreCache)
                    return null;

                ConvertListToDictionary();
                List<int> lstInt = new List<int>();
                foreach (string key in _CacheByPrimaryKey.Keys)
                {
                    foreach (DocVersionInfo docversioninfo in _CacheByPrimaryKey[key])
                        lstInt.Add(docversioninfo.MyDocVersionInfoUnique);
                }
                return lstInt;
            }
        }

        public static void RestoreCacheList(List<int> cacheList)
        {
            if (cacheList == null) return;

            ConvertListToDictionary();
            List<DocVersionInfo> lstDocVerInfo = new List<DocVersionInfo>();
            DocVersionInfo dvi;
            // Instances to drop are gathered first and disposed afterwards, because Dispose
            // removes entries from _CacheByPrimaryKey and would change the dictionary while it is
            // being enumerated.
            foreach (string key in _CacheByPrimaryKey.Keys)
            {
                foreach (DocVersionInfo docversioninfo in _CacheByPrimaryKey[key])
                {
                    dvi = docversioninfo;
                    // Every cached instance whose unique number is not in the snapshot is
                    // disposed. A null snapshot leaves the cache untouched.
                    if (!cacheList.Contains(dvi.MyDocVersionInfoUnique))
                        lstDocVerInfo.Add(dvi);
                }
            }
            while (lstDocVerInfo.Count > 0)
            {
                dvi = lstDocVerInfo[0];
                lstDocVerInfo.RemoveAt(0);
                dvi.Dispose();
            }
        }
        //Make the timeout TimeSpan variable so it can be lowered when not connected to network.
        public TimeSpan tsTimeOut = TimeSpan.FromSeconds(6);

        /// <summary>
        /// <remarks>This code put in place specifically to prevent network delays from locking up the program.  
        /// Added June 5, 2009</remarks>
        /// </summary>
        public bool pathExists(string path)
        {
            // Start the thread
            ckPath cp = new ckPath(path);
            // File.Exists runs on its own thread so that an unreachable network path cannot block
            // the caller longer than tsTimeOut.
            Thread t = new Thread(new ThreadStart(cp.cp));
            t.Start();

            // Wait until timeOut
            bool blJoined = t.Join(tsTimeOut);
            // On timeout the answer is forced to false before the worker is aborted. The timeout
            // for later calls on this instance is also halved while it is above one second: 6 s, 3
            // s, 1.5 s, then 0.75 s, where it stays.
            if (!blJoined)
            {
                cp.exists = false;
                t.Abort();
                if(tsTimeOut > TimeSpan.FromSeconds(1.0))
                    tsTimeOut = TimeSpan.FromTicks(tsTimeOut.Ticks/2);
            }

            // Return Answer
            return cp.exists;
        }

        /// <summary>
        /// Check if this database is newer than the one  specified in DocVersionAssociation
        /// <remarks>This code put in place specifically to prevent network delays from locking up the program.  
        /// Added June 5, 2009</remarks>
        /// </summary>
        public bool NewerRoFst
        {
            get
            {
                if (DocVersionAssociations == null || DocVersionAssociations.Count == 0) return false;
                ROFstInfo rofstinfo = ROFstInfo.GetJustROFst(DocVersionAssociations[0].ROFstID);
                RODbInfo rodbinfo = RODbInfo.GetJustRODB(rofstinfo.RODbID);
                string path = rodbinfo.FolderPath + @"\RO.FST";
                if (!pathExists(path))
                {
                    _MyLog.WarnFormat("RO Path '{0}' could not be found",path);
                    return false;   // If path is null, we have an error already
                }
                FileInfo fileinfo = new FileInfo(path);
                // If it's newer than the one in the RODbInfo record, return true
                if (rofstinfo.DTS >= fileinfo.LastWriteTimeUtc) return false;  // File not newer
                // see if they are the same time minus some seconds; allow 1 second difference
                TimeSpan ts = rofstinfo.DTS - fileinfo.LastWriteTimeUtc;
                // ts is negative here. Anything under one second is treated as the same time. For
                // example, a record at 10:00:00.000 and a file at 10:00:00.600 give -0.6 s, so the
                // result is false, while a file at 10:00:02 gives -2 s and the check goes on.
                if (ts.TotalSeconds > -1) return false;   // Close enough not to count
                bool newerFst = fileinfo.LastWriteTimeUtc > rofstinfo.DTS;
                int databaseSize = (int)fileinfo.Length;
                byte[] fileArray;
                FileStream fs;

                // First check on size
                // see if they are different lengths on the size first            
                if (fileinfo.Length != rofstinfo.ROLookup.Length) return newerFst;

                // Dates are close and lengths are the same; check the lookup table
                ROFstInfoList tmpROFstInfoList = ROFstInfoList.GetBySize(rodbinfo.RODbID, databaseSize);
                // The file is compared only with stored lookups of the same size for this
                // reference database. The first differing byte means newer. If no stored lookup
                // has that size, the result is false.
                if (tmpROFstInfoList.Count > 0)
                {
                    // Build the file array from the file
                    // create the filestream
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // create the reader
                    BinaryReader r = new BinaryReader(fs);

                    // read the passed in length of bytes into a byte array.
                    fileArray = r.ReadBytes((int)fs.Length);

                    fs.Close();
                    foreach (ROFstInfo roFstInfoTmp in tmpROFstInfoList)
                    {
                        for (int iByte = 0; iByte < databaseSize; iByte++)
                        {
                            if (fileArray[iByte] != roFstInfoTmp.ROLookup[iByte])
                                return true;    // We know it is newer because it is different
                        }
                    }
                }
                return false;      // They are the same, and the date is close.  Kind of assumption that if all bytes are the same, it is the same database.
            }
        }

        public string SearchDVPath
        {
            get
            {
                // Built once from the parent's path plus a BEL (char 7) separator and Name. It
                // requires MyFolder to be set.
                if (_SearchDVPath == null)
                    _SearchDVPath = ActiveParent.SearchDVPath + (char)7 + Name;
                return _SearchDVPath;
            }
        }
        public string SearchPath
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Get the DocVersionConfig for this DocVersion by reading it if needed
        /// </summary> 
        public DocVersionConfig DocVersionConfig
        {
            get
            {
                // The config is built from this object on first use. It is not serialized, so a
                // deserialized copy rebuilds it here.
                if (_DocVersionConfig == null)
                    return _DocVersionConfig = new DocVersionConfig(this);
                return _DocVersionConfig;
            }
        }

        /// <summary>
        /// Refresh DocVersionConfig on the next acess via Get()
        /// Put in place for multi-unit capability inserted June 2009
        /// </summary>
        private void DocVersionConfigRefresh()
        {
            _DocVersionConfig = null;
        }

        private string GetProfile(string grp, string nam)
        {
            return GetProfile(grp, nam, false);
        }
        private string GetProfile(string grp, string nam, bool flag)
        {
            DocVersionConfig dvc = this.DocVersionConfig;
            string str = null;
            // A null or empty group gives null no matter what flag is.
            if ((grp != null) && (!grp.Equals(String.Empty)))
            {
                str = dvc.GetValue(grp, nam);
                if( (str == null) || (str.Equals(String.Empty))) 
                {
                    // A missing value becomes a visible "<group-name>" marker, unless flag asks
                    // for null so that the caller can try another source.
                    if (!flag) str = String.Format("<{0}-{1}>", grp, nam);
                    else str = null;
                }
            }
            return str;
        }
        public string UnitSpecific(string str, int len)
        {
            string res = "";
            const string DefaultMask = "#";
            if ((str == null) || (str.Equals(String.Empty)))
                return res;
            string mask = DefaultMask;

            // The mask comes from Unit_ProcedureNumber. With no mask, or with the default "#", the
            // input is returned unchanged. An empty input always gives "".
            string strunitmask = this.DocVersionConfig.Unit_ProcedureNumber;
            if (strunitmask != null && (!strunitmask.Equals(String.Empty)))
                mask = strunitmask;
            // We have a replacement mask if mask is not DefaultMask
            if (mask.Equals(DefaultMask))
                res = str;
            else if (mask[0] == '!')  // From Profile
            {
                strunitmask = GetProfile("Replace", strunitmask, true);
                // When no "Replace" profile entry exists for the mask, the input is returned
                // unchanged.
                if (strunitmask == null)
                    res = str;
            }
            else
            {
                res = "";
                // Each empty piece marks a '#' in the mask and is filled with the trimmed input,
                // and the literal pieces are copied between them. With mask "1-#", the input "005"
                // becomes "1-005".
                string[] strs = mask.Split(DefaultMask[0]);
                int pos = 0;
                foreach (string rstr in strs)
                {
                    if (!rstr.Equals(String.Empty)) // 2009-10-15 - Was rstr != String.Empty causing a problem (maybe because of unintern)
                    {
                        // Blank space handling for start of replacement string starting with a number sign ('#')
                        // If we are the first substring, and we start with a space in the Number sign (teps #) 
                        if (pos == 0 && str.StartsWith(" "))
                        {
                            // Put in number of blanks over from start of second step number (2nd string after #)
                            string strBlank =  new string(' ', rstr.Length);
                            res += strBlank;
                        }
                        else
                            res += rstr;
                    }
                    else
                        res += str.Trim();
                    pos++;
                }
                // Check for blanks at end of string (spaces at end after #)
                if (str.EndsWith(" "))
                {
                    // find the length of the string
                    pos = str.Length - 1;
                    // limit the search to 0
                    while (pos > 0 && str[pos] == ' ')
                        pos--;
                    // calc blanks (legnth of string less pos
                    res += new string(' ', str.Length - pos - 1);
                }
            }
            return res;
        }

        public string Evaluate(string str, int len)
        {
            string res = null;
            string unit = "PSU";

            // For a token of the form "X-name", X picks a start position in "PSU", and the search
            // then moves to the later letters until one of them yields a value. "S-ID" tries
            // Unit_ProcedureSetID first and then Unit_ID. A first letter outside "PSU" gives j =
            // -1, so no lookup is made.
            if ((str.Length > 1) && (str[1] == '-'))
            {
                string grpx;
                int j = unit.IndexOf(str.ToUpper()[0]);
                string strunit = str.Substring(len);
                str = str.Substring(0, len);
                string nxt = str.Substring(2);
                // Names are matched without spaces and without regard to case, so "U-Procedure
                // Set" and "u-procedureset" are treated as the same name.
                nxt = nxt.Replace(" ", "");
                while (j >= 0 && j < unit.Length && res == null)
                {
                    switch (unit[j])
                    {
                        case 'U':
                            if (nxt.ToLower() == "id") res = this.DocVersionConfig.Unit_ID;
                            if (nxt.ToLower() == "name") res = this.DocVersionConfig.Unit_Name;
                            if (nxt.ToLower() == "number") res = this.DocVersionConfig.Unit_Number;
                            if (nxt.ToLower() == "text") res = this.DocVersionConfig.Unit_Text;
                            break;
                        case 'S':
                            if (nxt.ToLower() == "id") res = this.DocVersionConfig.Unit_ProcedureSetID;
                            if (nxt.ToLower() == "name") res = this.DocVersionConfig.Unit_ProcedureSetName;
                            break;
                        case 'P':
                            string group = "";
                            //Need to get group for this procedure, 
                            //Always call unit specific to make sure we have the proper procedure number,
                            grpx = UnitSpecific(group, 0);
                            res = GetProfile(grpx, nxt, true);
                            break;
                        case 'T':
                            break;
                    }
                    if (res == null)
                        j++;
                }
                str += strunit;
            }
            else if ((len == 1) && (str.ToUpper()[0] == 'U'))
            {
                res = this.DocVersionConfig.Unit_Number;
            }
            else if ((len == 2) && (str.StartsWith("ID")))
            {
                res = this.DocVersionConfig.Unit_ID;
            }
            // An unresolved token is returned inside its angle brackets, so unknown placeholders
            // stay visible in the text. An empty token gives "<>".
            if (res == null)
                res = String.Format("<{0}>", str.Substring(0, len));
            return res;
        }
        public string ProcessDocVersionSpecificInfo(string rawvalue)
        {
            int i1;
            string stmp = rawvalue;
            string sresult = "";
            int oldlen = rawvalue.Length;
            int newlen = oldlen;
            // newlen counts the characters not yet consumed, and the loop ends when it reaches 0.
            // rawvalue must not be null. For example, "Unit <U-Number> A" yields "Unit " +
            // Evaluate("U-Number", 8) + " A".
            while (newlen > 0)
            {
                int i2 = stmp.IndexOf('<');
                int i3 = (i2 == -1) ? -1 : stmp.IndexOf('>');

                // If there is no '<', or no '>', or the first '>' comes before the first '<', the
                // rest of the text is copied unchanged. "a>b<c>" is therefore returned as it is.
                if ((i2 == -1) || ((i2 > -1) && ((i3 == -1) || (i2 > i3))))
                {
                    sresult += stmp;
                    newlen = 0;
                }
                else
                {
                    i1 = i2;
                    if (i1 > 0)
                    {
                        sresult += stmp.Substring(0, i1);
                        newlen -= i1;
                        stmp = stmp.Substring(i2);
                    }
                    // i1 is the token length including both brackets. For "<U-Number>" it is 10,
                    // so Evaluate receives the 8 characters between them.
                    i2 = stmp.IndexOf('>') + 1;
                    i1 = i2;
                    sresult += Evaluate(stmp.Substring(1, i1 - 2), i1 - 2);
                    newlen -= i1;
                    stmp = stmp.Substring(i2);
                }
            }
            return sresult;
        }
        ItemInfoList _Procedures = null;
        //Property introduced for Bug No. 4095
        public ItemInfoList Procedures
        {
            get
            {
                // Loaded on first use. ResetProcedures forces a reload on the next read.
                if (_Procedures == null)
                    return _Procedures = ItemInfoList.GetList(_ItemID, 1);
                return _Procedures;
            }
        }

        public void ResetProcedures()
        {
            _Procedures = null;
        }

        public static void ResetProcedures(int versionID)
        {
            ConvertListToDictionary();
            string key = versionID.ToString();
            // Reset is applied to every cached instance of this VersionID, not only this one.
            if (_CacheByPrimaryKey.ContainsKey(key))
            {
                List<DocVersionInfo> docverlist = _CacheByPrimaryKey[key];
                foreach (DocVersionInfo docversioninfo in docverlist)
                    docversioninfo.ResetProcedures();
            }
        }

        public IList GetChildren()
        {
            return Procedures;
        }

        public bool HasChildren
        {
            get
            {
                // A null ItemID compares as false, so a version without a top item reports no
                // children.
                return _ItemID > 0;
            }
        }

        /// <summary>
        /// Returns the Folder as the active parent
        /// </summary>
        public IVEDrillDownReadOnly ActiveParent
        {
            get
            {
                return MyFolder;
            }
        }

        /// <summary>
        /// Return the active format to the first parent that has it in the order (local Format, Folder Format, Project Format).
        /// </summary> 
        public FormatInfo ActiveFormat
        {
            get
            {
                // if have a local FormatID return the FormatInfo for it
                return LocalFormat != null ? LocalFormat : ActiveParent.ActiveFormat;
            }
        }
        /// <summary>
        /// Return the local FormatInfo, this does not ask any parents for their format
        /// </summary> 
        public FormatInfo LocalFormat
        {
            get
            {
                // if we have a local FormatID return the FormatInfo for it
                return MyFormat;
            }
        }

        /// <summary>
        /// Allow the configuration to be displayed by the property grid control
        /// </summary>
        public ConfigDynamicTypeDescriptor MyConfig
        {
            get
            {
                // Each access fetches a fresh editable DocVersion and keeps it in _Editable.
                return this.Get().DocVersionConfig;
            }
        }

        /// <summary>
        /// This function pastes in child procedures from another procedure (version) and returns the first (if more than one) procedure object
        /// For th purposes of generating the ItemNode for the GUI.
        /// </summary>
        /// <param name="copyStartID"></param>
        /// <returns></returns>
        public ItemInfo PasteChild(int copyStartID)
        {
            ItemInfo iiCopy = ItemInfo.Get(copyStartID);
            try
            {
                // The fetch runs the paste stored procedure and returns a new DocVersionInfo. The
                // pasted procedure is taken as the first entry of its Procedures.
                DocVersionInfo docVerInfo = Csla.DataPortal.Fetch<DocVersionInfo>(
                 new VersionPastingPartCriteria(VersionID
                          , copyStartID
                          , System.DateTime.Now
                          , ObvolorSettings.UserID));

                // Update the Transition Text with the new Procedure Titles
                ItemInfo ii = docVerInfo.Procedures[0];
                if (ii != null)
                {
                    ii.UpdateTransitionText();
                    ii.UpdatePastedStepTransitionText();
                }
                return ii;
            }
            catch (Exception)
            {
                // Fetch failures are logged inside DataPortal_Fetch. Here the user only sees a
                // message box, and the caller gets null.
                MessageBox.Show("Details were written to the Error Log.",
                                 "Paste Failed",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Error);
            }
            return null;
        }
        bool _DisplayTreeNodeNames = true;
        bool _DisplayTreeNodeTitles = false;
        public bool DisplayTreeNodeNames
        {
            get
            {
                return _DisplayTreeNodeNames;
            }
            set
            {
                _DisplayTreeNodeNames = value;
            }
        }

        public bool DisplayTreeNodeTitles
        {
            get
            {
                return _DisplayTreeNodeTitles;
            }
            set
            {
                _DisplayTreeNodeTitles = value;
            }
        }

        /// <summary>
        /// Let the Node know what to display in the TreeView node
        /// </summary> 
        public override string ToString()
        {
            string res = "";
            if (_DisplayTreeNodeNames)
                res = Name;
            if (_DisplayTreeNodeTitles)
            {
                // The " - " separator is added only when both a name and a title are shown.
                if (res.Length == 0)
                    res = "";
                else
                    res += " - ";
                res += Title;
            }
            return res;
        }
        /// <summary>
        /// Find the last item that has the same parent as this item (by traversing up the path sibling by sibling
        /// </summary>
        /// <returns></returns>
        public ItemInfo LastChild()
        {
            // MyItem is null when ItemID is null, so this requires the version to have a top item.
            return MyItem.LastSibling;
        }
        /// <summary>
        /// Return this ItemInfo since it is the first child (tree node).
        /// </summary>
        /// <returns></returns>
        public ItemInfo FirstChild()
        {
            return MyItem;
        }

        /// <summary>
        /// Load with only basic fields
        /// </summary>
        private void DataPortal_Fetch(VersionPastingPartCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfo.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    // The open connection is published in LocalContext under "cn" for the length
                    // of the fetch, and it is removed again only when running on the client.
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {

                        cm.CommandType = CommandType.StoredProcedure;
                        cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                        cm.Parameters.AddWithValue("@StartItemID", criteria.StartItemID);
                        cm.Parameters.AddWithValue("@DTS", criteria.DTS);
                        cm.Parameters.AddWithValue("@UserID", criteria.UserID);
                        SqlParameter pmTmp = new SqlParameter("@ThisVersionID", SqlDbType.Int);
                        pmTmp.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(pmTmp);
                        cm.CommandText = "PasteDocVersionChild";
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {

                // These two deleted-item messages are not logged as errors, but they are still
                // rethrown.
                if (!ex.Message.Contains("This working draft has been deleted")
                 && !ex.Message.Contains("This current step has been deleted in another session"))
                {
                    if (_MyLog.IsErrorEnabled)
                        _MyLog.Error("DocVersion.DataPortal_Fetch", ex);
                }
                _ErrorMessage = ex.Message;
                throw new DbCslaException("DocVersion.DataPortal_Fetch", ex);
            }
        }

        public ROFstInfo GetROFst(int rodbid)
        {
            if (DocVersionAssociations == null || DocVersionAssociations.Count == 0)
            {
                if (FirstBadRODBIDProblemDetected)
                    _MyLog.ErrorFormat("<<<ERROR>>> - Missing RO Association{0}Missing RO Association for this Folder ([{1}] - {2})", Environment.NewLine, VersionID, MyFolder.Name);
                return null;
            }
            foreach (AssociationInfo asssociationInfo in DocVersionAssociations)
            {
                // An association is chosen by matching the reference database ID.
                if (asssociationInfo.MyROFst.RODbID == rodbid)
                    return asssociationInfo.MyROFst;
            }
            // With exactly one association, it is returned even when its reference database ID
            // does not match. With several associations and no match, the result is null.
            if (DocVersionAssociations.Count == 1)
            {
                if (FirstBadRODBIDProblemDetected)
                    _MyLog.ErrorFormat("<<<ERROR>>> - ROUsage Does Not match Association{0}ROUsage (RODBID = {1}) does not match Association Information (RODBID = {2}) for this Folder ([{3}] - {4})",
                        Environment.NewLine, rodbid, DocVersionAssociations[0].MyROFst.RODbID, VersionID, MyFolder.Name);
                return DocVersionAssociations[0].MyROFst;
            }
            if (FirstBadRODBIDProblemDetected)
                _MyLog.ErrorFormat("<<<ERROR>>> - More than One Association Record{0}ROUsage (RODBID = {1}) does not match any of the {2} Associations for this Folder ([{3}] -{4})",
                    Environment.NewLine, rodbid, DocVersionAssociations.Count, VersionID, MyFolder.Name);
            return null;
        }
        /// <summary>
        /// Return the fact that you can't return the ROFstInfo - subsequent list should not have any presentation on this.  
        ///   Not sure what to do about it, maybe I'll want to include a popup window on load that tells the user the problem.
        /// </summary>
        private bool FirstBadRODBIDProblemDetected
        {
            get
            {
                // The first call for a VersionID records it and returns true. Every later call for
                // that version returns false, so reading this property has a side effect.
                if (_HasBadRODBIDProblem.Contains(VersionID)) return false;
                _HasBadRODBIDProblem.Add(VersionID);
                return true;
            }
        }
        #region IVEDrillDownReadOnly Members
        /// <summary>
        /// Check if we are a folder
        /// </summary>
        public bool IsFolder
        {
            get { return false; }
        }

        /// <summary>
        /// Check if we are a DocVersion
        /// </summary>
        public bool IsDocVersion
        {
            get { return true; }
        }

        /// <summary>
        /// Check if we are a Procedure
        /// </summary>
        public bool IsProcedure
        {
            get { return false; }
        }

        /// <summary>
        /// Check if we are a Section
        /// </summary>
        public bool IsSection
        {
            get { return false; }
        }

        /// <summary>
        /// Check if we are a Step
        /// </summary>
        public bool IsStep
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Multiple units will have a Unit_Count in the DocVersionConfig
        /// </summary>
        public int MultiUnitCount
        {
            get
            {
                return DocVersionConfig.Unit_Count;
            }
        }

        /// <summary>
        /// Determine the Unit Names for the multiple units, if this is not a multi-unit procedure, return at least one
        /// </summary>
        public string[] UnitNames
        {
            get
            {
                if (_UnitNames == null)
                {
                    // The array length is Unit_Count. Slaves 1 to MaxSlaveIndex are read in order,
                    // and a slave whose lookup throws is skipped. For example, with a count of 3
                    // where slave 2 throws, the result is ["A", "C", null]. The names are computed
                    // once per instance.
                    _UnitNames = new string[DocVersionConfig.Unit_Count];
                    int findex = 0;
                    for (int i = 1; i <= DocVersionConfig.MaxSlaveIndex; i++)
                    {
                        DocVersionConfig.SelectedSlave = i;
                        try
                        {
                            _UnitNames[findex] = DocVersionConfig.Unit_OwnName; // empty for a deleted unit
                            findex++;
                        }
                        catch
                        {}
                    }
                    // The selection is set back to 0 after the loop so that later reads of
                    // DocVersionConfig are not left pointed at the last slave. The empty catch
                    // makes sure this line is always reached.
                    DocVersionConfig.SelectedSlave = 0;
                }
                return _UnitNames;
            }
        }

        /// <summary>
        /// This event occurs when this DocVersionInfo is changed
        /// </summary>
        public event DocVersionInfoEvent Changed;
        /// <summary>
        /// This raises the Changed event when this DocVersionInfo is changed
        /// </summary>
        private void OnChange()
        {
            if (Changed != null)
                Changed(this);
        }
        #region Cache Management - Static

        private static List<DocVersionInfo> _CacheList = new List<DocVersionInfo>();
        private static Dictionary<string, List<DocVersionInfo>> _CacheByPrimaryKey = new Dictionary<string, List<DocVersionInfo>>();
        private static int _DocVersionInfoUnique = 0;
        private static int DocVersionInfoUnique { get { return ++_DocVersionInfoUnique; } }
        protected static void AddToCache(DocVersionInfo docVersionInfo)
        {
            if (!_CacheList.Contains(docVersionInfo))
                _CacheList.Add(docVersionInfo);
        }

        protected static void RemoveFromCache(DocVersionInfo docVersionInfo)
        {
            // The loop removes every occurrence, not just the first.
            while (_CacheList.Contains(docVersionInfo))
                _CacheList.Remove(docVersionInfo);
        }

        private static void ConvertListToDictionary()
        {
            // Run this before any read of _CacheByPrimaryKey so that instances fetched since the
            // last call can be found by VersionID. Several instances may share one key.
            while (_CacheList.Count > 0)
            {
                DocVersionInfo docVersionInfo = _CacheList[0];
                string key = docVersionInfo.VersionID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<DocVersionInfo>();
                }
                _CacheByPrimaryKey[key].Add(docVersionInfo);
                _CacheList.RemoveAt(0);
            }
        }

        internal static void AddList(DocVersionInfoList lst)
        {
            foreach (DocVersionInfo docVersionInfo in lst)
                AddToCache(docVersionInfo);
        }

        protected static DocVersionInfo GetCachedByPrimaryKey(int versionID)
        {
            ConvertListToDictionary();
            string key = versionID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            return null;
        }
        #endregion
        #region Properties

        /// <summary>
        /// The DocVersionInfo ErrorMessage property
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }

        /// <summary>
        /// The DocVersionInfo HasBrokenRules property
        /// </summary>
        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules result = null;
                // This is null until Get() has been called on this instance.
                if (_Editable != null)
                    result = _Editable.HasBrokenRules;
                return result;
            }
        }
        #endregion

        #region Copy Constructors
        [DataObjectField(true, true)]
        public int VersionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("VersionID", true); return _VersionID;
            }
        }

        public int FolderID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FolderID", true);
                // A loaded folder's ID takes precedence over the stored ID. ItemID and FormatID
                // follow the same rule.
                if (_MyFolder != null) _FolderID = (_MyFolder == null) ? 0 : _MyFolder.FolderID;
                return _FolderID;
            }
        }
        public FolderInfo MyFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyFolder", true);
                if (_MyFolder == null && _FolderID != 0)
                    _MyFolder = FolderInfo.Get(_FolderID);
                return _MyFolder;
            }
        }
        public int VersionType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("VersionType", true);
                return _VersionType;
            }
        }
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty("Name", true); return _Name; }
        }

        public string Title
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty("Title", true); return _Title; }
        }

        public int? ItemID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ItemID", true);
                if (_MyItem != null) _ItemID = (_MyItem == null) ? null : (int?)(_MyItem.ItemID);
                return _ItemID;
            }
        }
        public ItemInfo MyItem
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyItem", true);
                if (_MyItem == null && _ItemID != null)
                    _MyItem = ProcedureInfo.Get((int)_ItemID);
                return _MyItem;
            }
        }

        public int? FormatID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FormatID", true);
                if (_MyFormat != null) _FormatID = (_MyFormat == null) ? null : (int?)(_MyFormat.FormatID);
                return _FormatID;
            }
        }

        public FormatInfo MyFormat
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyFormat", true);
                if (_MyFormat == null && _FormatID != null)
                    _MyFormat = FormatInfo.Get((int)_FormatID);
                return _MyFormat;
            }
        }

        public string Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty("Config", true); return _Config; }
        }

        public DateTime DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty("DTS", true); return _DTS; }
        }

        public string UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { CanReadProperty("UserID", true); return _UserID; }
        }

        public int DocVersionAssociationCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocVersionAssociationCount", true);
                if (_DocVersionAssociationCount < 0)
                    _DocVersionAssociationCount = DocVersionAssociations.Count;
                return _DocVersionAssociationCount;
            }
        }

        [TypeConverter(typeof(AssociationInfoListConverter))]
        public AssociationInfoList DocVersionAssociations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DocVersionAssociations", true);
                // A count of -1 means the list must be reloaded. A positive count with no list
                // loads it once. A count of 0 returns null without any query, so callers must
                // check for null as well as for an empty list.
                if ((_DocVersionAssociationCount < 0) ||
                    ((_DocVersionAssociationCount > 0) && (_DocVersionAssociations == null)))
                    _DocVersionAssociations = AssociationInfoList.GetByVersionID(_VersionID);
                if (_DocVersionAssociationCount < 0)
                    _DocVersionAssociationCount = _DocVersionAssociations.Count;
                return _DocVersionAssociations;
            }
        }
        /// <summary>
        /// We occasionally need to refresh the DocVersionAssociations (mostly because of the Compare_Database) and there may be more than one of
        /// these for the same version although they are different objects.
        /// </summary>
        public void RefreshDocVersionAssociations()
        {
            // Set to refresh
            _DocVersionAssociationCount = -1;
            ConvertListToDictionary();
            if (!_CacheByPrimaryKey.ContainsKey(_VersionID.ToString())) return;
            foreach (DocVersionInfo docVersionInfo in _CacheByPrimaryKey[_VersionID.ToString()])
                docVersionInfo._DocVersionAssociationCount = -1;
        }
        #endregion
        #region Factory Methods
        // This is a value used by GetIdValue to get the HashCode
        private int _MyDocVersionInfoUnique = DocVersionInfoUnique;
        public int MyDocVersionInfoUnique { get { return _MyDocVersionInfoUnique; } }

        protected override object GetIdValue()
        {
            return MyDocVersionInfoUnique;
        }
        /// <summary>
        /// The constructor runs before ReadData, so VersionID is still 0 here. The instance
        /// therefore goes into the unkeyed _CacheList, and ConvertListToDictionary files it under
        /// its real VersionID later.
        /// </summary>
        protected DocVersionInfo()
        {
            /* Require use of factory methods */
            AddToCache(this);
        }
        #endregion

        #region Common
        private bool _Disposed = false;

        // Next few lines are for testing purposes to look at disposal of unused memory
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private int _CountWhenCreated = IncrementCountCreated;
        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// These counters count every instance created or disposed in the process. The difference
        /// is the number still alive or not yet released.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        /// <summary>
        /// For debug
        /// </summary>
        ~DocVersionInfo()
        {
            _CountFinalized++;
        }

        /// <summary>
        /// Dispose of the DocVersionInfo by removing it from the cache
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing. The instance is removed from both the pending list and
            // its keyed list, and the key itself is dropped once its list is empty.
            if (_Disposed)
                return;
            _CountDisposed++;
            _Disposed = true;

            RemoveFromCache(this);

            if (!_CacheByPrimaryKey.ContainsKey(VersionID.ToString()))
                return;

            List<DocVersionInfo> lstDocVerInfo = _CacheByPrimaryKey[VersionID.ToString()];
            while (lstDocVerInfo.Contains(this))
                lstDocVerInfo.Remove(this);

            if (lstDocVerInfo.Count == 0) _CacheByPrimaryKey.Remove(VersionID.ToString());
        }

        /// <summary>
        /// Return an DocVersion that is Editable
        /// </summary> 
        public virtual DocVersion Get()
        {
            _Editable = DocVersion.Get(_VersionID);
            return _Editable;
        }

        /// <summary>
        /// Refresh all instances of this DocVersionInfo with the values contained within a DocVersion
        /// </summary>
        /// <param name="tmp"></param>
        public static void Refresh(DocVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (!_CacheByPrimaryKey.ContainsKey(key)) return;
            List<DocVersionInfo> docverlist = _CacheByPrimaryKey[key];
            foreach (DocVersionInfo docversioninfo in docverlist)
            {
                docversioninfo.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// Refresh the fields in this instance of DocVersionInfo 
        /// </summary>
        /// <param name="tmp">The version that needs to be refreshed</param>
        protected virtual void RefreshFields(DocVersion tmp)
        {
                        // Refresh FolderID in folder record too
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;  // This will reset it and get a new copy to get the new record.
            if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
            _VersionType = tmp.VersionType;
            _Name = tmp.Name;
            _Title = tmp.Title;
            // Refresh ItemID in item record too
            if (_ItemID != tmp.ItemID)
            {
                if (MyItem != null) MyItem.RefreshItemDocVersions();
                _ItemID = tmp.ItemID;
            }
            _MyItem = null;  // This will reset it and get a new copy to get the new record.
            if (MyItem != null) MyItem.RefreshItemDocVersions();
            // Refresh FormatID in format record too
            if (_FormatID != tmp.FormatID)
            {
                if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
                _FormatID = tmp.FormatID;
            }
            _MyFormat = null;  // This will reset it and get a new copy to get the new record.
            if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            // This clears the cached DocVersionConfig so it is rebuilt from the new Config text.
            // OnChange comes last so that handlers see the refreshed values.
            _DocVersionInfoExtension.Refresh(this);
            OnChange();
        }

        public static void Refresh(FolderDocVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (!_CacheByPrimaryKey.ContainsKey(key)) return;
            List<DocVersionInfo> docverlist = _CacheByPrimaryKey[key];
            foreach (DocVersionInfo docversioninfo in docverlist)
            {
                docversioninfo.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// A FolderDocVersion carries no folder change, so only the item and format links are
        /// refreshed here.
        /// </summary>
        protected virtual void RefreshFields(FolderDocVersion tmp)
        {
            _VersionType = tmp.VersionType;
            _Name = tmp.Name;
            _Title = tmp.Title;
            // Refresh ItemID in item record too
            if (_ItemID != tmp.ItemID)
            {
                if (MyItem != null) MyItem.RefreshItemDocVersions();
                _ItemID = tmp.ItemID;
            }
            _MyItem = null;  // This will reset it and get a new copy to get the new record.
            if (MyItem != null) MyItem.RefreshItemDocVersions();
            // Refresh FormatID in format record too
            if (_FormatID != tmp.FormatID)
            {
                if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
                _FormatID = tmp.FormatID;
            }
            _MyFormat = null;  // This will reset it and get a new copy to get the new record.
            if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _DocVersionInfoExtension.Refresh(this);
            OnChange();
        }

        public static void Refresh(FormatDocVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (!_CacheByPrimaryKey.ContainsKey(key)) return;
            List<DocVersionInfo> docverlist = _CacheByPrimaryKey[key];
            foreach (DocVersionInfo docversioninfo in docverlist)
            {
                docversioninfo.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// A FormatDocVersion carries no format change, so only the folder and item links are
        /// refreshed here.
        /// </summary>
        protected virtual void RefreshFields(FormatDocVersion tmp)
        {
                        // Refresh FolderID in folder record too
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;  // This will reset it and get a new copy to get the new record.
            if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
            _VersionType = tmp.VersionType;
            _Name = tmp.Name;
            _Title = tmp.Title;
            // Refresh ItemID in item record too
            if (_ItemID != tmp.ItemID)
            {
                if (MyItem != null) MyItem.RefreshItemDocVersions();
                _ItemID = tmp.ItemID;
            }
            _MyItem = null;  // This will reset it and get a new copy to get the new record.
            if (MyItem != null) MyItem.RefreshItemDocVersions();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _DocVersionInfoExtension.Refresh(this);
            OnChange();
        }

        public static void Refresh(ItemDocVersion tmp)
        {
            string key = tmp.VersionID.ToString();
            ConvertListToDictionary();
            if (!_CacheByPrimaryKey.ContainsKey(key)) return;
            List<DocVersionInfo> docverlist = _CacheByPrimaryKey[key];
            foreach (DocVersionInfo docversioninfo in docverlist)
            {
                docversioninfo.RefreshFields(tmp);
            }
        }
        /// <summary>
        /// An ItemDocVersion carries no item change, so only the folder and format links are
        /// refreshed here.
        /// </summary>
        protected virtual void RefreshFields(ItemDocVersion tmp)
        {
                        // Refresh FolderID in folder record too
            if (_FolderID != tmp.FolderID)
            {
                if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
                _FolderID = tmp.FolderID;
            }
            _MyFolder = null;  // This will reset it and get a new copy to get the new record.
            if (MyFolder != null) MyFolder.RefreshFolderDocVersions();
            _VersionType = tmp.VersionType;
            _Name = tmp.Name;
            _Title = tmp.Title;
            // Refresh FormatID in format record too
            if (_FormatID != tmp.FormatID)
            {
                if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
                _FormatID = tmp.FormatID;
            }
            _MyFormat = null;  // This will reset it and get a new copy to get the new record.
            if (MyFormat != null) MyFormat.RefreshFormatDocVersions();
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _DocVersionInfoExtension.Refresh(this);
            OnChange();
        }

        public static DocVersionInfo Get(int versionID)
        {
            try
            {
                DocVersionInfo docVersionInfo = GetCachedByPrimaryKey(versionID);
                if (docVersionInfo == null)
                {
                    docVersionInfo = DataPortal.Fetch<DocVersionInfo>(new PKCriteria(versionID));
                    // The constructor has already listed this instance, and the Contains check in
                    // AddToCache keeps it from being listed twice.
                    AddToCache(docVersionInfo);
                }

                // "No Record Found" is the sentinel the fetch sets when the query returns no row.
                // Such an instance is removed from the cache, and the caller gets null instead of
                // an empty object.
                if (docVersionInfo.ErrorMessage == "No Record Found")
                {
                    docVersionInfo.Dispose();
                    docVersionInfo = null;
                }
                return docVersionInfo;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on DocVersionInfo.Get", e);
            }
        }
        /// <summary>
        /// Create an instance of DocVersionInfo from a SafeDataReader
        /// </summary>
        internal DocVersionInfo(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfo.Constructor", GetHashCode());
            try
            {
                ReadData(dr);
            }
            catch (Exception ex)
            {

                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfo.Constructor", ex);
                throw new DbCslaException("DocVersionInfo.Constructor", ex);
            }
        }
        extensionBase _DocVersionInfoExtension = new DocVersionInfoExtension();

        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfo.ReadData", GetHashCode());
            try
            {
                _VersionID = dr.GetInt32("VersionID");
                _FolderID = dr.GetInt32("FolderID");
                _VersionType = dr.GetInt32("VersionType");
                _Name = dr.GetString("Name");
                _Title = dr.GetString("Title");
                _ItemID = (int?)dr.GetValue("ItemID");
                _FormatID = (int?)dr.GetValue("FormatID");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Loading the count here lets DocVersionAssociations skip the query when there are
                // none.
                _DocVersionAssociationCount = dr.GetInt32("AssociationCount");
            }
            catch (Exception ex)
            {

                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfo.ReadData", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("DocVersionInfo.ReadData", ex);
            }
        }
        /// <summary>
        /// Common portal code for fetching one entire DocVersionInfo
        /// </summary>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] DocVersionInfo.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {

                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getDocVersion";
                        cm.Parameters.AddWithValue("@VersionID", criteria.VersionID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {

                if (_MyLog.IsErrorEnabled)
                    _MyLog.Error("DocVersionInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("DocVersionInfo.DataPortal_Fetch", ex);
            }
        }
        #region Nested Classes
        [Serializable()]
        class extensionBase
        {
            /// <summary>
            /// Hook run at the end of every RefreshFields. The derived class uses it to clear the
            /// cached config.
            /// </summary>
            public virtual void Refresh(DocVersionInfo tmp) { }
        }

        [Serializable()]
        class DocVersionInfoExtension : extensionBase
        {
            public override void Refresh(DocVersionInfo tmp)
            {
                tmp.DocVersionConfigRefresh();
            }
        }

        [Serializable()]
        protected class PKCriteria
        {
            private int _VersionID;
            public int VersionID { get { return _VersionID; } }

            public PKCriteria(int versionID)
            {
                _VersionID = versionID;
            }
        }

        private sealed class ckPath
        {
            public bool exists;
            public string path;
            /// <summary>
            /// exists starts as true and is replaced only by File.Exists, so pathExists sets it to
            /// false itself when the worker does not finish in time.
            /// </summary>
            public ckPath(string path) { this.path = path; this.exists = true; }
            public void cp() { this.exists = File.Exists(this.path); }
        }
        #endregion

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    public delegate void ContentAuditInfoEvent(ContentAuditInfo tmp);

    [Serializable]
    [TypeConverter(typeof(ContentAuditInfoConverter))] // Used in property viewers, so we can have our DisplayName for the class.
    public partial class ContentAuditInfo : Csla.ReadOnlyBase<ContentAuditInfo>, IDisposable
    {
        #region our log file
        
        static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        
        #endregion

        #region Variables DO NOT use these to set values. Use the CountCreate version or change them manually
        
        internal string  _ActionWhat;
        internal DateTime  _ActionWhen; //date/time indicating when this change is happening 
        internal string _Path;
        internal int _ItemID;
        internal string _Typename;
        
        #endregion

        #region Additional extra event
        public event ContentAuditInfoEvent Changed;

        private void OnChange()
        {
            if (Changed != null) Changed(this);
        }

        #endregion

        #region ActionWhat, ActionWhen,
        public string ActionWhat
        {
            get { return _ActionWhat; }
            set { _ActionWhat = value; }
        }
        //date/time indicating when this change is happening 
        public DateTime ActionWhen
        {
            get { return _ActionWhen; }
            set { _ActionWhen = value; }
        }
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }
        public string TypeName
        {
            get { return _Typename; }
            set { _Typename = value; }
        }
        #endregion


        #region more

        /// <summary>
        /// Converts the ContentAuditInfo into a string: path, action, user, date and time.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string path = System.Text.RegularExpressions.Regex.Replace(this.Path, "^..+?\u0007", "");
            path = path.Replace("\u0011", (path[0] == '\u0011' ? "" : " - ")).Replace("\\u8209?", "-").Trim('\u0007').Replace("\u0007", " - "); // the levels that follow, separated by char(7)
            return string.Format("{4} item {0} by {1} on {2} @ {3}", 
                this.ActionWhat, this.UserID, (this.ActionWhen == DateTime.MinValue ? this.DTS.ToShortDateString() : this.ActionWhen.ToShortDateString()), (this.ActionWhen == DateTime.MinValue ? this.DTS.ToShortTimeString() : this.ActionWhen.ToShortTimeString()), path);
        }

        public string ListString()
        {
            string by = string.Empty;
            string on = string.Empty;
            if (UserID != "Migration") by = string.Format(" by {0}", UserID);
			if (DTS != DateTime.Parse("1/1/1980")) on = string.Format(" on {0}", DTS.ToString("MM/dd/yyyy @ HH:mm:ss"));
            
            
            return string.Format("{0}{1}{2}", ActionWhat, by, on);
        }
        #endregion

        #region object caching & Collections

        
        private static List<ContentAuditInfo> _CacheList = new List<ContentAuditInfo>();
        private static Dictionary< string, List <ContentAuditInfo > > _CacheByPrimaryKey = new Dictionary<string, List<ContentAuditInfo>>();

        /// <summary>
        /// Adds the ContentAuditInfo to the pending cache list
        /// </summary>
        /// <param name="contentAuditInfo"></param>
        protected static void AddToCache(ContentAuditInfo contentAuditInfo)
        {
            if (_CacheList.Contains(contentAuditInfo) == false) _CacheList.Add(contentAuditInfo);
            
        }

        /// <summary>
        /// Removes the ContentAuditInfo from the pending cache list
        /// </summary>
        /// <param name="contentAuditInfo"></param>
        protected static void RemoveFromCache(ContentAuditInfo contentAuditInfo)
        {
            while (_CacheList.Contains(contentAuditInfo) == true) _CacheList.Remove(contentAuditInfo);
        }

        /// <summary>
        /// Moves the pending cache list into the dictionary keyed by AuditID
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                ContentAuditInfo contentAuditInfo = _CacheList[0];
                string cacheName = contentAuditInfo.AuditID.ToString();
                if (_CacheByPrimaryKey.ContainsKey(cacheName) == false)
                {
                    _CacheByPrimaryKey[cacheName] = new List<ContentAuditInfo>();
                }
                _CacheByPrimaryKey[cacheName].Add(contentAuditInfo);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        ///  Adds every item of a list to the pending cache list. Does not clear cache.
        /// </summary>
        /// <param name="lst"></param>
        internal static void AddList(ContentAuditInfoList lst)
        {
            foreach (ContentAuditInfo contentAuditInfo in lst) AddToCache(contentAuditInfo);
        }

        /// <summary>
        /// Used to get a ContentAuditInfo by the unique Primary Key
        /// </summary>
        /// <param name="auditID"></param>
        /// <returns>An ContentAuditInfo object or NULL if that object has not been cached</returns>
        protected static ContentAuditInfo GetCachedByPrimaryKey(long auditID)
        {
            ConvertListToDictionary();
            string cacheName = auditID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(cacheName))
                return _CacheByPrimaryKey[cacheName][0];
            return null;
        }

        #endregion
        #region Error Messages

        private string _ErrorMessage = string.Empty;

        /// <summary>
        /// Set to "No Record Found" when the fetch brings back no record, or to the message of a failed read.
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        #endregion  


        #region more
        /// <summary>
        /// Gets the editable ContentAudit for this audit record
        /// </summary>
        /// <returns></returns>
        public virtual ContentAudit Get()
        {
            return _Editable = ContentAudit.Get(_AuditID);
        }

        /// <summary>
        /// When an _Editable _contentAudit object is updated, we need to call refresh.
        /// </summary>
        /// <param name="tmp"></param>
        public static void Refresh(ContentAudit tmp)
        {
            string cacheName = tmp.AuditID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(cacheName))
            {
                foreach (ContentAuditInfo contentAuditInfo in _CacheByPrimaryKey[cacheName])
                    contentAuditInfo.RefreshFields(tmp);
            }
        }

        /// <summary>
        /// Copies the fields of the editable object into this object.
        /// </summary>
        /// <param name="tmp"></param>
        protected virtual void RefreshFields(ContentAudit tmp)
        {
			_ContentID = tmp.ContentID;
            
			_Number = tmp.Number;
            
			_Text = tmp.Text;
            
			_Type = tmp.Type;
            
			_FormatID = tmp.FormatID;
            
			_Config = tmp.Config;
            
			_DTS = tmp.DTS;
            
			_UserID = tmp.UserID;
            
			_DeleteStatus = tmp.DeleteStatus;
                        
            _ContentAuditInfoExtension.Refresh(this);
            OnChange();
        }
        #endregion
    }
}

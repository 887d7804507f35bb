using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
    public delegate void AnnotationAuditInfoEvent(AnnotationAuditInfo tmp);

    [Serializable]
    [TypeConverter(typeof(AnnotationAuditInfoConverter))] // Used in property viewers, so we can have our DisplayName for the class.
    public partial class AnnotationAuditInfo : Csla.ReadOnlyBase<AnnotationAuditInfo>, IDisposable
    {
        #region our log file
        
        static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        
        #endregion

        #region Variables DO NOT use these to set values. Use the CountCreate version or change them manually
        
        internal string  _ActionWhat;
        internal DateTime  _ActionWhen; //date/time indicating when this change is happening 
        internal int _IContentID;
        
        #endregion

        #region Additional extra event
        public event AnnotationAuditInfoEvent Changed;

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
        #endregion

        #region Primary Key
		
        public int IContentID
        {
            get { return _IContentID; }
            set { _IContentID = value; }
        }
		
        #endregion


        /// <summary>
        /// RETURNS AnnotationAudit's ItemID's ItemInfo
        /// </summary>
        public ItemInfo MyItemInfo
        {
            get { return ItemInfo.Get(this.ItemID); }
        }


        public string ListString()
        {
            string by = string.Empty;
            string on = string.Empty;
            if (UserID != "Migration" || TypeID != 1) by = string.Format(" by {0}", UserID);
			if (DTS != DateTime.Parse("1/1/1980")) on = string.Format(" on {0}", DTS.ToString("MM/dd/yyyy @ HH:mm:ss"));
            
            
            return string.Format("{0}{1}{2}", (DeleteStatus == 0 ? "Changed" : "Deleted"), by, on);
        }

        /// <summary>
        /// Converts the AnnotationAuditInfo into a string.
        /// Concatenates AnnotationAudit's ItemID's SearchPath and appends ListString()
        /// </summary>
        public override string ToString()
        {
            string searchpath = System.Text.RegularExpressions.Regex.Replace(this.MyItemInfo.SearchPath, "^..+?\u0007", "");
            searchpath = searchpath.Replace("\u0011", (searchpath[0] == '\u0011' ? "" : " - ")).Replace("\\u8209?", "-").Trim('\u0007').Replace("\u0007", " - "); // the levels that follow, separated by char(7)
            return string.Format("{0} Annotation {1}", searchpath, ListString());
        }

        #region object caching & Collections

        
        private static List<AnnotationAuditInfo> _CacheList = new List<AnnotationAuditInfo>();
        private static Dictionary< string, List <AnnotationAuditInfo > > _CacheByPrimaryKey = new Dictionary<string, List<AnnotationAuditInfo>>();

        /// <summary>
        /// Adds the AnnotationAuditInfo to the pending cache list
        /// </summary>
        /// <param name="annotationAuditInfo"></param>
        protected static void AddToCache(AnnotationAuditInfo annotationAuditInfo)
        {
            if (_CacheList.Contains(annotationAuditInfo) == false) _CacheList.Add(annotationAuditInfo);
            
        }

        /// <summary>
        /// Removes the AnnotationAuditInfo from the pending cache list
        /// </summary>
        /// <param name="annotationAuditInfo"></param>
        protected static void RemoveFromCache(AnnotationAuditInfo annotationAuditInfo)
        {
            while (_CacheList.Contains(annotationAuditInfo) == true) _CacheList.Remove(annotationAuditInfo);
        }

        /// <summary>
        /// Moves the pending cache list into the dictionary keyed by AuditID
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                AnnotationAuditInfo annotationAuditInfo = _CacheList[0];
                string cacheName = annotationAuditInfo.AuditID.ToString();
                if (_CacheByPrimaryKey.ContainsKey(cacheName) == false)
                {
                    _CacheByPrimaryKey[cacheName] = new List<AnnotationAuditInfo>();
                }
                _CacheByPrimaryKey[cacheName].Add(annotationAuditInfo);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        ///  Adds every item of a list to the pending cache list. Does not clear cache.
        /// </summary>
        /// <param name="lst"></param>
        internal static void AddList(AnnotationAuditInfoList lst)
        {
            foreach (AnnotationAuditInfo annotationAuditInfo in lst) AddToCache(annotationAuditInfo);
        }

        /// <summary>
        /// Used to get a AnnotationAuditInfo by the unique Primary Key
        /// </summary>
        /// <param name="auditID"></param>
        /// <returns>An AnnotationAuditInfo object or NULL if that object has not been cached</returns>
        protected static AnnotationAuditInfo GetCachedByPrimaryKey(long auditID)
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
        /// Gets the editable AnnotationAudit for this audit record
        /// </summary>
        /// <returns></returns>
        public virtual AnnotationAudit Get()
        {
            return _Editable = AnnotationAudit.Get(_AuditID);
        }

        /// <summary>
        /// When an _Editable _annotationAudit object is updated, we need to call refresh.
        /// </summary>
        /// <param name="tmp"></param>
        public static void Refresh(AnnotationAudit tmp)
        {
            string cacheName = tmp.AuditID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(cacheName))
            {
                foreach (AnnotationAuditInfo annotationAuditInfo in _CacheByPrimaryKey[cacheName])
                    annotationAuditInfo.RefreshFields(tmp);
            }
        }

        /// <summary>
        /// Copies the fields of the editable object into this object.
        /// </summary>
        /// <param name="tmp"></param>
        protected virtual void RefreshFields(AnnotationAudit tmp)
        {
			_AnnotationID = tmp.AnnotationID;
            
			_ItemID = tmp.ItemID;
            
			_TypeID = tmp.TypeID;
            
			_RtfText = tmp.RtfText;
            
			_SearchText = tmp.SearchText;
            
			_Config = tmp.Config;
            
			_DTS = tmp.DTS;
            
			_UserID = tmp.UserID;
            
			_DeleteStatus = tmp.DeleteStatus;
                        
            _AnnotationAuditInfoExtension.Refresh(this);
            OnChange();
        }
        #endregion
    }
}

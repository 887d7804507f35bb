/*
 * Supplies the read-only image record ImageInfo and the editable child ItemAnnotation, plus type
 * converters that let property grids show these and related audit, item and list types as strings.
 * ImageInfo.Get looks first in a static cache grouped by ContentID. On a miss it fetches through
 * the CSLA data portal, which runs DataPortal_Fetch against the getImage stored procedure. Refresh
 * later pushes a saved Image's values into every cached instance for that ContentID.
 * ItemAnnotation is built either new, with defaults from its extension object, or from a data
 * reader row, and its Insert, Update and DeleteSelf calls expect an open SqlConnection already
 * stored in ApplicationContext.LocalContext under "cn".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using log4net;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using System.Security.Principal;
using Csla.Security;
using Csla.Serialization;
using Csla.Serialization.Mobile;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
    #region ImageAudit
    /// <summary>
    /// Lets a property grid show an ImageAudit as text by using its ToString;
    /// ExpandableObjectConverter handles every other conversion and lets the grid expand the
    /// object's properties.
    /// </summary>
    internal class ImageAuditConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Only string output of an ImageAudit is handled here; any other value or target type,
            // null included, goes to the base converter.
            if (destType == typeof(string) && value is ImageAudit)
            {
                // Cast the value to an ImageAudit type
                ImageAudit ia = (ImageAudit)value;

                return ia.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
    #region ImageAuditInfo
    /// <summary>
    /// Same pattern for ImageAuditInfo: string conversion uses ToString, and everything else goes
    /// to the base converter.
    /// </summary>
    internal class ImageAuditInfoConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ImageAuditInfo)
            {
                // Cast the value to an ImageAuditInfo type
                ImageAuditInfo ia = (ImageAuditInfo)value;

                return ia.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
    #region ImageAuditInfoList
    /// <summary>
    /// Property descriptor for one entry of an ImageAuditInfoList, identified by the collection and
    /// the entry's index, both handed to obvolorListPropertyDescriptor.
    /// </summary>
    public class ImageAuditInfoListPropertyDescriptor : obvolorListPropertyDescriptor
    {
        /// <summary>
        /// Typed view of the base class's _Item as an ImageAuditInfo; the cast throws if that entry
        /// holds some other type.
        /// </summary>
        private ImageAuditInfo Item { get { return (ImageAuditInfo)_Item; } }

        public ImageAuditInfoListPropertyDescriptor(ImageAuditInfoList collection, int index)
            : base(collection, index)
        {
        }
    }

    /// <summary>
    /// Shows an ImageAuditInfoList in a grid as a count rather than as its contents.
    /// </summary>
    internal class ImageAuditInfoListConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ImageAuditInfoList)
            {
                // Cast the value to an ImageAuditInfoList type
                ImageAuditInfoList iail = (ImageAuditInfoList)value;

                // The text is the item count followed by a fixed word, so a list of 3 entries
                // shows as "3 ImageAudits" and an empty one as "0 ImageAudits".
                return iail.Items.Count.ToString() + " ImageAudits";
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }

    #endregion
    #region ImageInfo
    /// <summary>
    /// Read-only image record keyed by ContentID, holding type, file name, raw bytes, config text,
    /// timestamp and user. Instances are shared through a static cache, so repeated Get calls for
    /// one ContentID return the same object until it is disposed.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ImageInfoConverter))]
    public class ImageInfo : ReadOnlyBase<ImageInfo>, IDisposable
    {
        #region Static fields
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Newly constructed instances land here first. ConvertListToDictionary later moves them
        /// into _CacheByPrimaryKey, so every lookup must call it before reading the dictionary.
        /// </summary>
        static List<ImageInfo> _CacheList = new List<ImageInfo>();
        /// <summary>
        /// Keyed by ContentID as a string. Each key holds every live instance for that ID, and
        /// lookups return the first of them.
        /// </summary>
        static Dictionary<String, List<ImageInfo>> _CacheByPrimaryKey = new Dictionary<String, List<ImageInfo>>();
        /// <summary>
        /// Static counter behind ImageInfoUnique; each read increments it, so instances get 1, 2, 3
        /// and so on in creation order.
        /// </summary>
        static int _ImageInfoUnique = 0;
        #endregion

        #region Private fields
        private string _ErrorMessage = String.Empty;
        /// <summary>
        /// Editable Image last loaded by Get(); it stays null until that method runs.
        /// </summary>
        protected Image _Editable;
        private int _ContentID;
        private ContentInfo _MyContent;
        private int _ImageType = default(int);
        private string _FileName = "";
        private Byte[] _Data;
        private string _Config = String.Empty;
        private DateTime _DTS = default(DateTime);
        private string _UserID = String.Empty;
        /// <summary>
        /// Per-instance number taken from ImageInfoUnique during field initialization and used as
        /// the CSLA identity in GetIdValue.
        /// </summary>
        private int _MyImageInfoUnique = ImageInfoUnique;
        #endregion

        /// <summary>
        /// Raised by RefreshFields after a saved Image has been copied into this instance, so bound
        /// views can reload.
        /// </summary>
        public event ImageInfoEvent Changed;
        private void OnChange()
        {
            if (Changed != null)
                Changed(this);
        }

        #region Change New Remove Replace AddToCache RemoveFromCache
        /// <summary>
        /// Adds only when the instance is not already present. Get calls this again after a fetch,
        /// and that second call leaves a single entry.
        /// </summary>
        protected static void AddToCache(ImageInfo imageInfo)
        {
            if (!_CacheList.Contains(imageInfo))
                _CacheList.Add(imageInfo);
        }

        /// <summary>
        /// Loops until the instance is gone, so any repeated entry is removed too; an instance not
        /// in the list is ignored.
        /// </summary>
        protected static void RemoveFromCache(ImageInfo imageInfo)
        {
            while (_CacheList.Contains(imageInfo))
                _CacheList.Remove(imageInfo);
        }

        /// <summary>
        /// Drains _CacheList from the front, filing each instance under its ContentID and creating
        /// the key's list when needed. Example: the list [A(5), B(7), C(5)] ends empty, with {"5":
        /// [A, C], "7": [B]}, and order within each key is kept.
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                ImageInfo tmp = _CacheList[0];
                String pk = tmp.ContentID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(pk))
                {
                    _CacheByPrimaryKey[pk] = new List<ImageInfo>();
                }
                _CacheByPrimaryKey[pk].Add(tmp);
                _CacheList.RemoveAt(0);
            }
        }
        /// <summary>
        /// Folds pending list entries in first, then returns the first cached instance for the ID,
        /// or null when none is cached.
        /// </summary>
        protected static ImageInfo GetCachedByPrimaryKey(int contentID)
        {
            ConvertListToDictionary();
            String pkFind = contentID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(pkFind))
                return _CacheByPrimaryKey[pkFind][0];

            return null;
        }
        #endregion
        #region Properties

        public String ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        /// <summary>
        /// used to get broken rules in one nicely encapsulated object
        /// </summary>
        private IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                IVEHasBrokenRules hbr = null;
                if (_Editable != null)
                    hbr = _Editable.HasBrokenRules;
                return hbr;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public int ContentID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ContentID", true);
                // When MyContent has been loaded, its ContentID overwrites the field so the two
                // agree; otherwise the value read from the database is returned.
                if (_MyContent != null) _ContentID = _MyContent.ContentID;
                return _ContentID;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public ContentInfo MyContent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyContent", true);
                // Loaded lazily on first access and then kept. An ID of 0 means there is nothing
                // to load, so null comes back.
                if (_MyContent == null && _ContentID != 0) _MyContent = ContentInfo.Get(_ContentID);
                return _MyContent;
            }
        }

        public int ImageType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("ImageType", true);
                return _ImageType;
            }
        }

        public string FileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("FileName", true);
                return _FileName;
            }
        }

        public Byte[] Data
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Data", true);
                return _Data;
            }
        }

        public string Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
        }

        public DateTime DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
        }

        public string UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
        }

        /// <summary>
        /// Identity comes from the per-instance counter, not from ContentID, so two instances for
        /// the same ContentID are distinct to CSLA.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyImageInfoUnique;
        }

        /// <summary>
        /// Every read advances the static counter, so each instance reads it exactly once, through
        /// its field initializer.
        /// </summary>
        static int ImageInfoUnique { get { return ++_ImageInfoUnique; } }

        public int MyImageInfoUnique { get { return _MyImageInfoUnique; } }
        #endregion

        #region Construction & Destruction
        private bool _Disposed = false;
        /// <summary>
        /// Every instance built through this constructor enters _CacheList at once, before any data
        /// is loaded.
        /// </summary>
        protected ImageInfo()
        {
            AddToCache(this);
        }
        private static int _CountCreated = 0;
        /// <summary>
        /// Records this instance's place in creation order and bumps the static created count.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        static int IncrementCountCreated { get { return ++_CountCreated; } }

        static int _CountDisposed = 0;
        static int _CountFinalized = 0;
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Created minus disposed. For example, 10 created and 7 disposed gives 3 still undisposed.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Created minus finalized. This lags behind because finalizers run only when the garbage
        /// collector gets to the object.
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        // called only when Garbage Collection actually happens, non-deterministic
        ~ImageInfo()
        {
            // Only updates the finalized count; no cache cleanup happens here.
            _CountFinalized++;
        }
        /// <summary>
        /// Counts the disposal once, then removes this instance from both caches so later Get calls
        /// no longer return it.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed) return; // don't let it be disposed twice

            _CountDisposed++;
            _Disposed = true;

            // The pending list is cleared first because the instance may never have been moved
            // into the dictionary.
            RemoveFromCache(this);

            // Nothing more to do when no key exists for this ContentID.
            if (!_CacheByPrimaryKey.ContainsKey(ContentID.ToString())) return;
            // by definition, _CacheByPrimaryKey[ContentID.ToString()] lists WILL contain at least this object
            List<ImageInfo> lst = _CacheByPrimaryKey[ContentID.ToString()];
            while (lst.Contains(this))
                lst.Remove(this);
            // Dropping the empty list removes the key, so the next lookup for this ContentID
            // misses the cache and fetches again.
            if (lst.Count == 0) _CacheByPrimaryKey.Remove(ContentID.ToString());
        }
        #endregion
        #region ImageInfo.Methods
        /// <summary>
        /// Loads the editable Image for this ContentID, keeps it in _Editable and returns it.
        /// </summary>
        public virtual Image Get()
        {
            return _Editable = Image.Get(_ContentID);
        }
        #endregion
        #region Refresh Cloning...

        /// <summary>
        /// Pushes a saved Image's values into every cached ImageInfo that shares its ContentID. The
        /// list is folded into the dictionary first so recently created instances are included.
        /// When none is cached, nothing happens.
        /// </summary>
        public static void Refresh(Image tmp)
        {
            string pk = tmp.ContentID.ToString();
            ConvertListToDictionary();
            if (_CacheByPrimaryKey.ContainsKey(pk))
            {
                foreach (ImageInfo rif in _CacheByPrimaryKey[pk])
                    rif.RefreshFields(tmp);
            }
        }

        /// <summary>
        /// Copies every data field except ContentID, lets the extension refresh, then raises
        /// Changed.
        /// </summary>
        protected virtual void RefreshFields(Image tmp)
        {
            _ImageType = tmp.ImageType;
            _FileName = tmp.FileName;
            _Data = tmp.Data;
            _Config = tmp.Config;
            _DTS = tmp.DTS;
            _UserID = tmp.UserID;
            _ImageInfoExtension.Refresh(this);
            OnChange();
        }


        /// <summary>
        /// Hook type whose Refresh is called from RefreshFields; the base version does nothing.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            public virtual void Refresh(ImageInfo tmp) { }
        }
        [Serializable]
        private class ImageInfoExtension : extensionBase
        {
        }
        private ImageInfoExtension _ImageInfoExtension = new ImageInfoExtension();
        #endregion
        #region Factory Methods
        /// <summary>
        /// Checks the cache first and the data portal second. A fetch that found no row comes back
        /// with ErrorMessage set to "No Record Found"; that instance is disposed, which takes it
        /// out of the caches, and null is returned. Any exception is wrapped in a DbCslaException.
        /// </summary>
        public static ImageInfo Get(int contentID)
        {
            try
            {
                ImageInfo result = GetCachedByPrimaryKey(contentID);
                if (result == null)
                {
                    result = DataPortal.Fetch<ImageInfo>(new PKCriteria(contentID));
                    AddToCache(result);
                }
                // This compares against the exact text DataPortal_Fetch sets on an empty result.
                if (result.ErrorMessage == "No Record Found")
                {
                    result.Dispose();
                    result = null;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on ImageInfo.Get", ex);
            }
        }
        /// <summary>
        /// Criteria object that carries the ContentID to the data portal; DataPortal_Fetch reads it
        /// back.
        /// </summary>
        [Serializable]
        protected class PKCriteria
        {
            private int _ContentID = default(int);
            public int ContentID { get { return _ContentID; } }
            public PKCriteria(int contentID)
            {
                _ContentID = contentID;
            }
        }

        /// <summary>
        /// Builds an instance directly from a reader positioned on a row. Read failures are logged
        /// and rethrown wrapped.
        /// </summary>
        internal ImageInfo(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageInfo.Constructor", GetHashCode());
            try
            {
                ReadData(dr);
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageInfo.Constructor", ex);
                throw new DbCslaException("ImageInfo.Constructor", ex);
            }
        }

        #endregion
        #region Data Access
        /// <summary>
        /// Copies one row's columns into the fields by column name. On failure the message is kept
        /// in ErrorMessage before the wrapped exception is thrown, so the instance records why it
        /// is incomplete.
        /// </summary>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageInfo.ReadData", GetHashCode());
            try
            {
                _ContentID = dr.GetInt32("ContentID");
                _ImageType = dr.GetInt32("ImageType");
                _FileName = dr.GetString("FileName");
                _Data = (Byte[])dr.GetValue("Data");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageInfo.ReadData", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ImageInfo.ReadData", ex);
            }
        }

        /// <summary>
        /// Runs the getImage stored procedure for the criteria's ContentID, storing the connection
        /// in LocalContext under "cn" for code that runs during the fetch. An empty result sets
        /// ErrorMessage to "No Record Found" and returns without throwing, and Get turns that into
        /// a null result.
        /// </summary>
        private void DataPortal_Fetch(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ImageInfo.DataPortal_Fetch", GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getImage";
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                        cm.CommandTimeout = Database.DefaultTimeout;

                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read())
                            {
                                _ErrorMessage = "No Record Found";
                                // Returning here still disposes the reader, command and connection
                                // through their using blocks.
                                return;
                            }
                            ReadData(dr);
                        }
                    }
                    // The "cn" entry is removed only when the code runs on the client.
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ImageInfo.DataPortal_Fetch", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("ImageInfo.DataPortal_Fetch", ex);
            }
        }
        #endregion
    }
    /// <summary>
    /// Shows an ImageInfo in a property grid through its ToString; other conversions go to
    /// ExpandableObjectConverter.
    /// </summary>
    internal class ImageInfoConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ImageInfo)
            {
                // Cast the value to an ImageInfo type
                ImageInfo im = (ImageInfo)value;

                return im.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
    #region Item
    /// <summary>
    /// Shows an Item in a property grid through its ToString; other conversions go to
    /// ExpandableObjectConverter.
    /// </summary>
    internal class ItemConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is Item)
            {
                // Cast the value to an Item type
                Item i = (Item)value;

                return i.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
    #region ItemAnnotation
    /// <summary>
    /// Editable child annotation of an item, with a type, RTF text, search text, config, timestamp
    /// and user, plus read-only columns of its annotation type that come with the fetch row.
    /// Dirtiness and validity also take its loaded AnnotationType into account. It saves through
    /// Annotation's static Add, Update and Remove calls.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ItemAnnotationConverter))]
    public class ItemAnnotation : BusinessBase<ItemAnnotation>, IVEHasBrokenRules, IDisposable
    {
        #region Static fields
        private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        static int _ItemAnnotationUnique = 0;
        #endregion
        #region Private fields
        private string _ErrorMessage = String.Empty;
        private int _AnnotationID;
        private Annotation _MyAnnotation;
        private int _TypeID = default(int);
        private AnnotationType _MyAnnotationType;
        private string _RtfText = String.Empty;
        private string _SearchText = String.Empty;
        private string _Config = String.Empty;
        private DateTime _DTS = default(DateTime);
        private string _UserID = String.Empty;

        /// <summary>
        /// 8-byte value read from the LastChanged column, then replaced by whatever Add or Update
        /// returns; Update also sends the current value back.
        /// </summary>
        private byte[] _LastChanged = new byte[8];
        private string _AnnotationType_Name = String.Empty;
        private string _AnnotationType_Config = String.Empty;
        private DateTime _AnnotationType_DTS = default(DateTime);
        private string _AnnotationType_UserID = String.Empty;
        /// <summary>
        /// Not serialized, so a copy always starts with the guard off. It is set only while
        /// HasBrokenRules walks into the annotation type.
        /// </summary>
        [NonSerialized()]
        bool _CheckingBrokenRules = false;
        /// <summary>
        /// Per-instance number used as the CSLA identity, taken from the static counter in creation
        /// order.
        /// </summary>
        private int _MyItemAnnotationUnique = ItemAnnotationUnique;
        #endregion

        #region Properties

        public String ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        [System.ComponentModel.DataObjectField(true, true)]
        public int AnnotationID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AnnotationID", true);
                // When the Annotation object has been loaded, its ID overwrites the field so the
                // two agree.
                if (_MyAnnotation != null) _AnnotationID = _MyAnnotation.AnnotationID;
                return _AnnotationID;
            }
        }

        [System.ComponentModel.DataObjectField(true, true)]
        public Annotation MyAnnotation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyAnnotation", true);
                // Loaded lazily on first access and then kept; an ID of 0 means nothing to load,
                // so null is returned.
                if (_MyAnnotation == null && _AnnotationID != 0) _MyAnnotation = Annotation.Get(_AnnotationID);
                return _MyAnnotation;
            }
        }

        public int TypeID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("TypeID", true);
                // When a type object is set, its TypeID wins over the stored field.
                if (_MyAnnotationType != null) _TypeID = _MyAnnotationType.TypeID;
                return _TypeID;
            }
        }

        public AnnotationType MyAnnotationType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("MyAnnotationType", true);
                // Loaded lazily by TypeID and then kept; a TypeID of 0 leaves it null.
                if (_MyAnnotationType == null && _TypeID != 0) _MyAnnotationType = AnnotationType.Get(_TypeID);
                return _MyAnnotationType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("MyAnnotationType", true);
                // Only an actual change of object stores it, copies its TypeID and calls
                // PropertyHasChanged, which marks the object dirty and reruns the rules for this
                // property.
                if (_MyAnnotationType != value)
                {
                    _MyAnnotationType = value;
                    _TypeID = value.TypeID;
                    PropertyHasChanged();
                }
            }
        }

        public string RtfText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("RtfText", true);
                return _RtfText;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("RtfText", true);
                // Null is stored as an empty string, so the field is never null. Assigning null to
                // an already empty value counts as no change and leaves the object clean.
                if (value == null) value = String.Empty;
                if (_RtfText != value)
                {
                    _RtfText = value;
                    PropertyHasChanged();
                }
            }
        }

        public string SearchText
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("SearchText", true);
                return _SearchText;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("SearchText", true);
                // Same null-to-empty rule as RtfText, so null and "" never differ here.
                if (value == null) value = String.Empty;
                if (_SearchText != value)
                {
                    _SearchText = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("Config", true);
                return _Config;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("Config", true);
                // Same null-to-empty rule as RtfText.
                if (value == null) value = String.Empty;
                if (_Config != value)
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }

        public DateTime DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("DTS", true);
                return _DTS;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("DTS", true);
                // DateTime is a value type, so there is no null handling; only a different value
                // marks the object dirty.
                if (_DTS != value)
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }

        public string UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("UserID", true);
                return _UserID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                CanWriteProperty("UserID", true);
                // Same null-to-empty rule as RtfText. The result is then checked by the required
                // and 100-character rules.
                if (value == null) value = String.Empty;
                if (_UserID != value)
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }

        /// <summary>
        /// Read-only copy of the annotation type's name as it came with the fetch row; setting
        /// MyAnnotationType does not change it.
        /// </summary>
        public string AnnotationType_Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AnnotationType_Name", true);
                return _AnnotationType_Name;
            }
        }

        public string AnnotationType_Config
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AnnotationType_Config", true);
                return _AnnotationType_Config;
            }
        }

        public DateTime AnnotationType_DTS
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AnnotationType_DTS", true);
                return _AnnotationType_DTS;
            }
        }

        public string AnnotationType_UserID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                CanReadProperty("AnnotationType_UserID", true);
                return _AnnotationType_UserID;
            }
        }

        /// <summary>
        /// Identity comes from the per-instance counter, so two objects for the same AnnotationID
        /// are distinct to CSLA.
        /// </summary>
        protected override object GetIdValue()
        {
            return MyItemAnnotationUnique;
        }

        /// <summary>
        /// Dirty when this object's own fields have changed, or when its loaded AnnotationType
        /// reports changes through IsDirtyList.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                if (base.IsDirty)
                    return true;

                return IsDirtyList(new List<object>());
            }
        }

        /// <summary>
        /// The list holds objects already visited in this check, so a chain of references that
        /// leads back here ends instead of recursing forever. A repeat visit answers with this
        /// object's own flag only. The annotation type is consulted only if it has already been
        /// loaded.
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {
            if (base.IsDirty || list.Contains(this))
                return base.IsDirty;

            list.Add(this);

            if (base.IsDirty) return true;

            if (_MyAnnotationType != null)
                if (_MyAnnotationType.IsDirtyList(list))
                    return true;
            return false;
        }

        /// <summary>
        /// Always goes through IsValidList with a fresh visited list.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return IsValidList(new List<object>());
            }
        }

        /// <summary>
        /// An object that is new and not yet edited counts as valid even with broken rules, so a
        /// freshly created annotation is not flagged before anyone touches it. Otherwise its own
        /// rules must pass, and then the loaded annotation type must be valid too. A repeat visit
        /// answers from this object alone.
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            if (list.Contains(this))
                return (IsNew && !IsDirty) || base.IsValid;
            list.Add(this);

            if (!((IsNew && !IsDirty) || base.IsValid))
                return false;
            if (_MyAnnotationType != null)
                if (_MyAnnotationType.IsValidList(list) == false)
                    return false;
            return true;
        }

        /// <summary>
        /// Finds the first object in this graph with broken rules. That is this object if its own
        /// collection is non-empty, otherwise whatever the annotation type reports, otherwise null.
        /// The flag makes a re-entrant call through a reference cycle return null, and the finally
        /// block clears it even if the walk throws.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                if (_CheckingBrokenRules) return null;
                if (BrokenRulesCollection.Count > 0) return this;
                try
                {
                    _CheckingBrokenRules = true;
                    IVEHasBrokenRules result = null;
                    if (_MyAnnotationType != null)
                        if ((result = _MyAnnotationType.HasBrokenRules) != null)
                            return result;

                    return result;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        /// <summary>
        /// Returns this object's own collection when it is the one with broken rules, the related
        /// object's collection when that one has them, or null when nothing is broken.
        /// </summary>
        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules bh = HasBrokenRules;
                if (Equals(bh)) return BrokenRulesCollection;
                return bh == null ? (BrokenRulesCollection)null : bh.BrokenRules;
            }
        }

        #endregion
        #region Validation Rules
        /// <summary>
        /// Requires an annotation type, caps the three text fields at a large maximum length, and
        /// requires a non-empty UserID of at most 100 characters.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule<ItemAnnotation>(MyAnnotationTypeRequired, "MyAnnotationType");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("RtfText", 1073741823));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("SearchText", 1073741823));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
        }

        /// <summary>
        /// Passes when either the ID or the object is set. A fetched row with TypeID 3 and no
        /// loaded AnnotationType passes, while a new annotation built without a type fails with
        /// "Required".
        /// </summary>
        private static bool MyAnnotationTypeRequired(ItemAnnotation target, RuleArgs e)
        {
            if (target._TypeID == 0 && target._MyAnnotationType == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }
        #endregion
        #region Authorization Rules
        /// <summary>
        /// No per-property authorization rules are registered, and the static Can... checks below
        /// all return true.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
        }

        public static bool CanAddObject()
        {
            return true;
        }

        public static bool CanGetObject()
        {
            return true;
        }

        public static bool CanDeleteObject()
        {
            return true;
        }

        public static bool CanEditObject()
        {
            return true;
        }
        #endregion
        /// <summary>
        /// Exposes CSLA's current undo edit level, which rises with each BeginEdit and falls with
        /// each apply or cancel.
        /// </summary>
        public int CurrentEditLevel
        {
            get { return EditLevel; }
        }
        /// <summary>
        /// Every read advances the static counter, so it is read once per instance, by field
        /// initialization.
        /// </summary>
        static int ItemAnnotationUnique { get { return ++_ItemAnnotationUnique; } }
        public int MyItemAnnotationUnique { get { return _MyItemAnnotationUnique; } }
        #region Construction & Destruction
        private bool _Disposed = false;
        /// <summary>
        /// Marked as a child so it is saved through its owner rather than on its own. It takes the
        /// next ID from Annotation and the default DTS and user from the extension, then runs all
        /// rules at once. With no type set, MyAnnotationTypeRequired is broken from the start.
        /// </summary>
        public ItemAnnotation()
        {
            MarkAsChild();
            _AnnotationID = Annotation.NextAnnotationID;
            _DTS = _ItemAnnotationExtension.DefaultDTS;
            _UserID = _ItemAnnotationExtension.DefaultUserID;
            ValidationRules.CheckRules();
        }
        /// <summary>
        /// Same as the public constructor, but with the annotation type already set so the type
        /// rule passes; reached through New.
        /// </summary>
        private ItemAnnotation(AnnotationType myAnnotationType)
        {
            MarkAsChild();
            _AnnotationID = Annotation.NextAnnotationID;
            _DTS = _ItemAnnotationExtension.DefaultDTS;
            _UserID = _ItemAnnotationExtension.DefaultUserID;
            // Only the object is stored here. _TypeID stays 0 until the TypeID getter or Update
            // copies it from this object.
            _MyAnnotationType = myAnnotationType;
            ValidationRules.CheckRules();
        }
        private static int _CountCreated = 0;
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Records this instance's place in creation order and bumps the static created count.
        /// </summary>
        static int IncrementCountCreated { get { return ++_CountCreated; } }

        static int _CountDisposed = 0;
        static int _CountFinalized = 0;
        public static int CountCreated { get { return _CountCreated; } }
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        /// <summary>
        /// Created minus finalized. This lags because finalizers run only when the garbage
        /// collector reaches the object.
        /// </summary>
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

        // called only when Garbage Collection actually happens, non-deterministic
        ~ItemAnnotation()
        {
            _CountFinalized++;
        }
        /// <summary>
        /// Counts the disposal only once; no cache is involved for this type.
        /// </summary>
        public void Dispose()
        {
            if (_Disposed) return; // don't let it be disposed twice
            _CountDisposed++;
            _Disposed = true;
        }
        /// <summary>
        /// Builds a child from the reader's current row. Fetch marks it old, so it starts neither
        /// new nor dirty.
        /// </summary>
        internal ItemAnnotation(SafeDataReader dr)
        {
            MarkAsChild();
            Fetch(dr);
        }
        #endregion
        #region Factory Methods
        /// <summary>
        /// Creates a new child with the given annotation type; validation has already run when it
        /// returns.
        /// </summary>
        internal static ItemAnnotation New(AnnotationType myAnnotationType)
        {
            return new ItemAnnotation(myAnnotationType);
        }
        /// <summary>
        /// Wraps the reader constructor so callers can build children from rows.
        /// </summary>
        internal static ItemAnnotation Get(SafeDataReader dr)
        {
            return new ItemAnnotation(dr);
        }
        #endregion
        #region Data Access
        /// <summary>
        /// Column names must match the reader's. The AnnotationType_ columns come from the same
        /// row. Any read error is logged and rethrown wrapped, which skips MarkOld.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemAnnotation.FetchDR", GetHashCode());
            try
            {
                _AnnotationID = dr.GetInt32("AnnotationID");
                _TypeID = dr.GetInt32("TypeID");
                _RtfText = dr.GetString("RtfText");
                _SearchText = dr.GetString("SearchText");
                _Config = dr.GetString("Config");
                _DTS = dr.GetDateTime("DTS");
                _UserID = dr.GetString("UserID");
                // Copies 8 bytes into the existing buffer rather than allocating a new one.
                dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
                _AnnotationType_Name = dr.GetString("AnnotationType_Name");
                _AnnotationType_Config = dr.GetString("AnnotationType_Config");
                _AnnotationType_DTS = dr.GetDateTime("AnnotationType_DTS");
                _AnnotationType_UserID = dr.GetString("AnnotationType_UserID");
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemAnnotation.FetchDR", ex);
                throw new DbCslaException("ItemAnnotation.Fetch", ex);
            }
            // Reached only after every column was read, so a partly read object is never marked
            // old.
            MarkOld();
        }

        /// <summary>
        /// Skips clean objects. Annotation.Add receives the item and type objects and writes the
        /// stored ID back through the ref argument; its return becomes the new LastChanged. The
        /// connection must already be in LocalContext["cn"], and the cast yields null if the entry
        /// is missing.
        /// </summary>
        internal void Insert(Item myItem)
        {
            if (!IsDirty) return;
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            _LastChanged = Annotation.Add(cn, ref _AnnotationID, myItem, _MyAnnotationType, _RtfText, _SearchText, _Config, _DTS, _UserID);
            MarkOld();
        }

        /// <summary>
        /// Copies _TypeID from the loaded type object first, so a changed type is saved. It then
        /// sends the item's ID, the field values and the current LastChanged, and keeps the value
        /// that comes back.
        /// </summary>
        internal void Update(Item myItem)
        {
            if (!IsDirty) return;
            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            if (_MyAnnotationType != null) _TypeID = _MyAnnotationType.TypeID;
            _LastChanged = Annotation.Update(cn, ref _AnnotationID, myItem.ItemID, _TypeID, _RtfText, _SearchText, _Config, _DTS, _UserID, ref _LastChanged);
            MarkOld();
        }

        /// <summary>
        /// Returns for clean objects and for new ones, which were never stored. After the removal
        /// MarkNew is called, so a later save would insert the row again.
        /// </summary>
        internal void DeleteSelf(Item myItem)
        {
            if (!IsDirty) return;
            // if we're new then we don't update the database
            if (this.IsNew) return;

            SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
            Annotation.Remove(cn, _AnnotationID);
            MarkNew();
        }
        #endregion
        #region Extensibility
        /// <summary>
        /// Supplies defaults: DTS is the local current time, and UserID comes from the shared
        /// settings. The rule hooks have empty bodies.
        /// </summary>
        [Serializable]
        private class extensionBase
        {
            public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
            public virtual string DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }
            public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
            public virtual void AddValidationRules(ValidationRules rules) { }
            public virtual void AddInstanceValidationRules(ValidationRules rules) { }
        }
        [Serializable]
        private class ItemAnnotationExtension : extensionBase
        {
        }
        /// <summary>
        /// As a field initializer it is set before any constructor body runs, so the constructors
        /// can read its defaults.
        /// </summary>
        private ItemAnnotationExtension _ItemAnnotationExtension = new ItemAnnotationExtension();
        #endregion
    }
    /// <summary>
    /// Shows an ItemAnnotation in a property grid through its ToString; other conversions go to
    /// ExpandableObjectConverter.
    /// </summary>
    internal class ItemAnnotationConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is ItemAnnotation)
            {
                // Cast the value to an ItemAnnotation type
                ItemAnnotation ia = (ItemAnnotation)value;

                return ia.ToString();
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
    #endregion
}

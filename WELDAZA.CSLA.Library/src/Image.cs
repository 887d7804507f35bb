/*
 * Represents one image row keyed by ContentID as an editable business object, with factory
 * methods, a process-wide static cache, and data portal methods that call the getImage, addImage,
 * updateImage, deleteImage and existsImage stored procedures. Callers go through the static
 * factories, which pass through DataPortal to the DataPortal_* methods; those open a connection,
 * store it in ApplicationContext.LocalContext["cn"] and hand off to SQLInsert or SQLUpdate, which
 * read it back from there. Every constructed instance enters the static cache from its
 * constructor, and Save, Get and Dispose keep that cache current. Static counters track how many
 * instances were created, disposed and finalized.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security;
using log4net;
using Csla;
using Csla.Validation;
using Csla.Data;
using Csla.Core;
using Csla.Security;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Image (editable root object).<br/>
	/// This is a generated <see cref="Image"/> business object.
	/// This class is on the Edit side of an edit and active view MVC model.
	/// It enables the user to view AND edit data
	/// </summary>
	/// <remarks>
	/// This class represents a root business object that is not part of a family.  All calls to insert, update, and delete will be done
	/// directly by the application and not by any parent object.
	/// This business object inherits from <see cref="BusinessBase{Image}"/>.
	/// This class supports object caching.
	/// 
	/// </remarks>
	[TypeConverter(typeof(ImageConverter))]
    [Serializable()]
    public class Image : BusinessBase<Image>, IDisposable, IVEHasBrokenRules
    {
        #region Refresh References

        /// <summary>
        /// Holds the instances whose ImageInfo views must be refreshed after a save; it is rebuilt
        /// by BuildRefreshList and emptied again by ProcessRefreshList.
        /// </summary>
        private List<WELDAZA.CSLA.Library.Image> _RefreshImages = new List<Image>();

        /// <summary>
        /// Only a dirty object is queued, so saving an unchanged object triggers no ImageInfo
        /// refresh.
        /// </summary>
        private void AddToRefreshList(List<WELDAZA.CSLA.Library.Image> refreshImages)
        {
            if (IsDirty)
                refreshImages.Add(this);
        }

        /// <summary>
        /// Replaces the list with a new one rather than clearing it in place.
        /// </summary>
        private void ClearRefreshList()
        {
            _RefreshImages = new List<WELDAZA.CSLA.Library.Image>();
        }

        /// <summary>
        /// Must run before base.Save in Save, because IsDirty is read here while the object still
        /// carries its unsaved changes.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshImages);
        }

        /// <summary>
        /// Calls ImageInfo.Refresh for each queued object (the pre-save instance), then empties the
        /// list so a later save starts fresh.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (WELDAZA.CSLA.Library.Image obj in _RefreshImages)
            {
                ImageInfo.Refresh(obj);
            }

            // now clear the list
            ClearRefreshList();
        }

        #endregion

        #region Cache Management methods

        /// <summary>
        /// Staging area for every newly constructed instance; entries stay here until a key lookup
        /// moves them into _CacheByPrimaryKey.
        /// </summary>
        private static List<Image> _CacheList = new List<Image>();
        /// <summary>
        /// Keyed by ContentID as a string, for example 42 becomes "42". Each key maps to a list
        /// because several live instances can share one ContentID.
        /// </summary>
        private static Dictionary<string, List<Image>> _CacheByPrimaryKey = new Dictionary<string, List<Image>>();

        /// <summary>
        /// Add a Image to the cache
        /// </summary>
        /// <param name="image">Image to be added</param>
        protected static void AddToCache(Image image)
        {
            // The Contains check keeps one entry per instance, so Get can call this again on an
            // object its constructor already added.
            if (!_CacheList.Contains(image)) _CacheList.Add(image);
        }

        /// <summary>
        /// Remove a Image from the cache
        /// </summary>
        /// <param name="image">Image to remove</param>
        protected static void RemoveFromCache(Image image)
        {
            // Loops until no match remains, so every copy of the instance is removed. Entries
            // already moved into the dictionary are not touched here.
            while (_CacheList.Contains(image))
            {
                _CacheList.Remove(image);
            }
        }

        /// <summary>
        /// Drains _CacheList from the front. Each instance is appended under the key of its current
        /// ContentID, so an object still linked to no content is filed under "0".
        /// </summary>
        private static void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Image image = _CacheList[0];
                // ContentID is read through the property, so an instance whose MyContent has since
                // received an id is filed under that id rather than its stored field.
                string key = image.ContentID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key))
                {
                    _CacheByPrimaryKey[key] = new List<Image>();
                }
                _CacheByPrimaryKey[key].Add(image);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Get a Image from the cache
        /// </summary>
        /// <param name="contentID">Primary key for this cached object</param>
        protected static Image GetCachedByPrimaryKey(int contentID)
        {
            // make sure all items are moved from the list to the dictionary
            ConvertListToDictionary();
            // A cache hit returns the first instance stored under the key, that is, the earliest
            // one moved into the dictionary. A miss returns null, and Get then fetches from the
            // database.
            string key = contentID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            else
                return null;
        }

        #endregion

        #region ErrorMessage Property
        /// <summary>
        /// Set by the data methods when they catch an error, by DataPortal_Fetch to "No Record
        /// Found", and by MakeImage to a list of failed rules. Get checks it for the "No Record
        /// Found" text.
        /// </summary>
        private string _ErrorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        #endregion

        #region Business Properties and Methods

        /// <summary>
        /// Holds the key as loaded from the database. When _MyContent is set, the ContentID getter
        /// overwrites this field with that object's id.
        /// </summary>
        private int _ContentID;
        private Content _MyContent;
        /// <summary>
        /// Holds the row version returned by the stored procedures. It is sent back on update so
        /// the database can detect a concurrent edit. Its eight bytes match the size of a SQL
        /// timestamp value.
        /// </summary>
        private byte[] _LastChanged = new byte[8];

        /// <summary>
        /// Gets the Content ID.
        /// </summary>
        /// <value>The Content ID.</value>
        [System.ComponentModel.DataObjectField(true, true)]
        public int ContentID
        {
            // Refreshes the field from the linked Content on every read. For example, if the
            // Content is saved and receives id 17, this returns 17 even though the Image never set
            // it.
            get { CanReadProperty("ContentID", true); if (_MyContent != null) _ContentID = _MyContent.ContentID; return _ContentID; }
        }

        /// <summary>
        /// Gets the My Content.
        /// </summary>
        /// <value>The My Content.</value>
        [System.ComponentModel.DataObjectField(true, true)]
        public Content MyContent
        {
            // Loads the Content lazily through Content.Get the first time it is read, and only
            // when an id is known. With no Content set and an id of 0, this returns null.
            get { CanReadProperty("MyContent", true); if (_MyContent == null && _ContentID != 0) _MyContent = Content.Get(_ContentID); return _MyContent; }
        }

        private int _ImageType = default(int);
        /// <summary>
        /// Gets and sets the Image Type value.
        /// </summary>
        /// <value>The Image Type.</value>
        public int ImageType
        {
            get { CanReadProperty("ImageType", true); return _ImageType; }
            set
            {
                CanWriteProperty("ImageType", true);
                // PropertyHasChanged, which marks the object dirty and re-runs its rules, is
                // called only when the value actually differs, so assigning the same value leaves
                // IsDirty unchanged.
                if (!_ImageType.Equals(value))
                {
                    _ImageType = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _FileName = string.Empty;
        /// <summary>
        /// Gets and sets the File Name value.
        /// </summary>
        /// <value>The File Name.</value>
        public string FileName
        {
            get { CanReadProperty("FileName", true); return _FileName; }
            set
            {
                CanWriteProperty("FileName", true);
                // Null is normalized to an empty string, so the field is never null and the Equals
                // call below cannot fail. An empty name then fails the StringRequired rule.
                if (value == null) value = string.Empty;
                if (!_FileName.Equals(value))
                {
                    _FileName = value;
                    PropertyHasChanged();
                }
            }
        }
        private byte[] _Data;
        /// <summary>
        /// Gets and sets the Data value.
        /// </summary>
        /// <value>The Data.</value>
        public byte[] Data
        {
            get { CanReadProperty("Data", true); return _Data; }
            set
            {
                CanWriteProperty("Data", true);
                // Compares array references, not contents. Assigning a different array holding the
                // same bytes still marks the object dirty, while changing bytes inside the current
                // array does not.
                if (_Data != value)
                {
                    _Data = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _Config = string.Empty;
        /// <summary>
        /// Gets and sets the Config value.
        /// </summary>
        /// <value>The Config.</value>
        public string Config
        {
            get { CanReadProperty("Config", true); return _Config; }
            set
            {
                CanWriteProperty("Config", true);
                // Same null-to-empty normalization as FileName, but Config has only a length rule,
                // so an empty value stays valid.
                if (value == null) value = string.Empty;
                if (!_Config.Equals(value))
                {
                    _Config = value;
                    PropertyHasChanged();
                }
            }
        }
        private DateTime _DTS = default(DateTime);
        /// <summary>
        /// Gets and sets the DTS value.
        /// </summary>
        /// <value>The DTS.</value>
        public DateTime DTS
        {
            get { CanReadProperty("DTS", true); return _DTS; }
            set
            {
                CanWriteProperty("DTS", true);
                if (!_DTS.Equals(value))
                {
                    _DTS = value;
                    PropertyHasChanged();
                }
            }
        }
        private string _UserID = string.Empty;
        /// <summary>
        /// Gets and sets the User ID value.
        /// </summary>
        /// <value>The User ID.</value>
        public string UserID
        {
            get { CanReadProperty("UserID", true); return _UserID; }
            set
            {
                CanWriteProperty("UserID", true);
                if (value == null) value = string.Empty;
                if (!_UserID.Equals(value))
                {
                    _UserID = value;
                    PropertyHasChanged();
                }
            }
        }


        #endregion

        #region Extra methods for dealing with dropped pieces of separate CSLA library assemblies...
        /// <summary>
        /// Returns the base value unchanged. It is overridden here so that IsDirtyList and the
        /// refresh logic share one definition.
        /// </summary>
        public override bool IsDirty
        {
            get { return base.IsDirty; }
        }
        /// <summary>
        /// The list argument is not read; the result always equals IsDirty.
        /// </summary>
        public bool IsDirtyList(List<object> list)
        {
            return base.IsDirty;
        }

        public override bool IsValid
        {
            get 
            {
                // A new object with no edits reports valid even when rules are broken. For
                // example, Image.New() checks rules with an empty FileName, yet it reads as valid
                // until a property is changed.
                return (IsNew && !IsDirty) ? true : base.IsValid;
            }
        }

        /// <summary>
        /// Gives the same result as IsValid; the list argument is not read.
        /// </summary>
        public bool IsValidList(List<object> list)
        {
            return (IsNew && !IsDirty) ? true : base.IsValid;
        }

        /// <summary>
        /// The base class uses this per-instance counter as the object's identity value instead of
        /// ContentID, so two instances loaded for the same row stay distinct objects.
        /// </summary>
        protected override object GetIdValue()
        {
            return this.MyImageUnique;
        }
        #endregion

        #region IVEHasBrokenRules Members

        /// <summary>
        /// Marks an in-progress HasBrokenRules call so a re-entrant call returns null instead of
        /// recursing. It is excluded from serialization, so a copy always starts with false.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;

        /// <summary>
        /// Returns this object only when it is dirty or already saved and has at least one broken
        /// rule. Every other path returns null.
        /// </summary>
        public IVEHasBrokenRules HasBrokenRules
        {
            get
            {
                if (_CheckingBrokenRules)
                    return null;

                // A new, unedited object is skipped here, matching the IsValid override, so
                // defaults that fail rules are not reported until the user edits something.
                if ((IsDirty || !IsNew) &&
                    BrokenRulesCollection.Count > 0)
                {
                    return this;
                }

                try
                {
                    _CheckingBrokenRules = true;

                    IVEHasBrokenRules result = null;

                    return result;
                }
                finally
                {
                    _CheckingBrokenRules = false;
                }
            }
        }

        public BrokenRulesCollection BrokenRules
        {
            get
            {
                IVEHasBrokenRules checkBrokenRules = this.HasBrokenRules;
                // When HasBrokenRules reports this object, its own collection is returned. A null
                // report gives null rather than an empty collection.
                if (this.Equals(checkBrokenRules))
                    return BrokenRulesCollection;
                else
                    return (checkBrokenRules == null) ? null : checkBrokenRules.BrokenRules;
            }
        }

        #endregion

        #region Validation Rules

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // FileName must be non-empty and at most 255 characters. UserID must be non-empty and
            // at most 100 characters. Config has only the upper bound stated below.
            ValidationRules.AddRule(CommonRules.StringRequired, "FileName");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FileName", 255));
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
            ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
            // Lets the extension class append its own rules after the built-in ones. With the
            // empty ImageExtension shown here, it adds none.
            _ImageExtension.AddValidationRules(ValidationRules);
        }

        /// <summary>
        /// Adds the instance validation rules.
        /// </summary>
        protected override void AddInstanceBusinessRules()
        {
            _ImageExtension.AddInstanceValidationRules(ValidationRules);
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Adds the authorization rules.
        /// </summary>
        protected override void AddAuthorizationRules()
        {
            _ImageExtension.AddAuthorizationRules(AuthorizationRules);
        }

        /// <summary>
        /// Adds the instance authorization rules.
        /// </summary>
        protected override void AddInstanceAuthorizationRules()
        {
            _ImageExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Checks if the current user can create a new Image object.
        /// </summary>
        /// <returns>A value indicating whether the user can create the object.</returns>
        public static bool CanAddObject()
        {
            // All four permission checks return true as written, so the SecurityException branches
            // in New, Get, Delete and Save are never taken with these bodies.
            return true;
        }

        /// <summary>
        /// Checks if the current user can retrieve Image's properties.
        /// </summary>
        /// <returns>A value indicating whether the user can retrieve the properties.</returns>
        public static bool CanGetObject()
        {
            return true;
        }

        /// <summary>
        /// Checks if the current user can delete a Image object.
        /// </summary>
        /// <returns>A value indicating whether the user can delete the object.</returns>
        public static bool CanDeleteObject()
        {
            return true;
        }

        /// <summary>
        /// Checks if the current user can change Image's properties.
        /// </summary>
        /// <returns>A value indicating whether the user can change the properties.</returns>
        public static bool CanEditObject()
        {
            return true;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Exposes the base undo depth.
        /// </summary>
        public int CurrentEditLevel   // need to dispose when drop to 0
        {
            get { return EditLevel; }
        }

        /// <summary>
        /// A shared counter used to give every instance a distinct number, starting from 1.
        /// </summary>
        private static int _ImageUnique = 0;

        protected static int ImageUnique
        {
            // Pre-increments, so each read returns a new value. The first instance gets 1, the
            // next 2, and so on. Reading this property for anything else would skip a number.
            get { return ++_ImageUnique; }
        }

        public int MyImageUnique
        {
            get { return this._MyImageUnique; }
        }

        // Keep track of these to make sure they're all disposed
        private int _MyImageUnique = ImageUnique;

        /// <summary>
        /// Makes Dispose idempotent, so the counters and cache removal run at most once per
        /// instance.
        /// </summary>
        private bool _Disposed = false;
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;
        private static int IncrementCountCreated { get { return ++_CountCreated; } }
        private int _CountWhenCreated = IncrementCountCreated;
        public static int CountCreated { get { return _CountCreated; } }
        /// <summary>
        /// Created minus disposed. For example, 5 instances created and 3 disposed gives 2. The
        /// finalized count below is derived the same way.
        /// </summary>
        public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
        public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
        /// <summary>
        /// Only counts finalization; it does not call Dispose or touch the cache.
        /// </summary>
        ~Image()
        {
            _CountFinalized++;
        }

        public void Dispose()
        {
            // A second call returns at once, so _CountDisposed is never incremented twice for one
            // object.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;

            RemoveFromDictionaries();
        }

        /// <summary>
        /// Removes this instance from both cache stores. The dictionary key is built from the
        /// current ContentID, so the entry is found only if the id has not changed since the
        /// instance was filed.
        /// </summary>
        void RemoveFromDictionaries()
        {
            // Remove this item from the Cache List if it is present
            RemoveFromCache(this);

            if (_CacheByPrimaryKey.ContainsKey(this.ContentID.ToString()))
            {
                List<Image> list = _CacheByPrimaryKey[this.ContentID.ToString()];
                while (list.Contains(this)) list.Remove(this);
                // Drops the key once its list is empty, so a later GetCachedByPrimaryKey for that
                // id reports a miss.
                if (list.Count == 0) _CacheByPrimaryKey.Remove(this.ContentID.ToString());
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Image"/> class.
        /// </summary>
        /// <remarks> 
        /// Use factory methods instead.
        /// </remarks>
        protected Image()
        {
            // Every instance enters the cache at construction, including objects created by
            // DataPortal and those that end up with no record. Field initializers have already
            // assigned the unique number and counters by this point.
            AddToCache(this);
        }
        #endregion

        #region Load methods
        /// <summary>
        /// Runs DataPortal_Create, which runs locally and fills in the defaults. Any failure is
        /// wrapped in a DbCslaException.
        /// </summary>
        public static Image New()
        {
            if (!CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Image");

            try
            {
                return DataPortal.Create<Image>();
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Image.New", ex);
            }
        }

        public static Image New(Content myContent, string fileName, byte[] data)
        {
            Image newImage = Image.New();
            // Sets the field directly, so linking the content does not mark the object dirty.
            // FileName and Data go through their setters and do.
            newImage._MyContent = myContent;
            newImage.FileName = fileName;
            newImage.Data = data;

            return newImage;
        }
         
        public static Image New(Content myContent, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID)
        {
            Image newImage = Image.New();
            newImage._MyContent = myContent;
            newImage.ImageType = imageType;
            newImage.FileName = fileName;
            newImage.Data = data;
            newImage.Config = config;
            newImage.DTS = dts;
            newImage.UserID = userID;

            return newImage;
        }

        /// <summary>
        /// Builds the object and saves it only if IsSavable. Otherwise the unsaved object is
        /// returned with ErrorMessage listing each broken rule, for example "Failed Validation:"
        /// followed by one "Failure: " line per rule name.
        /// </summary>
        public static Image MakeImage(Content myContent, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID)
        {
            Image newImage = Image.New(myContent, imageType, fileName, data, config, dts, userID);

            // Save returns a new instance, so the reference is replaced and callers must use the
            // returned object.
            if (newImage.IsSavable)
                newImage = newImage.Save();
            else
            {
                // Re-reads the broken rules from ValidationRules, not through BrokenRules, so the
                // list is filled even for a new object.
                BrokenRulesCollection newobjBrkRules = newImage.ValidationRules.GetBrokenRules();
                newImage._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule br in newobjBrkRules)
                {
                    newImage._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }
            return newImage;
        }

        public static Image New(Content myContent, string fileName, byte[] data, string config)
        {
            Image newImage = Image.New();
            newImage._MyContent = myContent;
            newImage.FileName = fileName;
            newImage.Data = data;
            newImage.Config = config;

            return newImage;
        }

        public static Image MakeImage(Content myContent, string fileName, byte[] data, string config)
        {
            Image newImage = Image.New(myContent, fileName, data, config);

            if (newImage.IsSavable)
                newImage = newImage.Save();
            else
            {
                BrokenRulesCollection newobjBrkRules = newImage.ValidationRules.GetBrokenRules();
                newImage._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule br in newobjBrkRules)
                {
                    newImage._ErrorMessage += "\r\n\tFailure: " + br.RuleName;
                }
            }
            return newImage;
        }
        
        /// <summary>
        /// Builds an object linked to a parent Content, marked clean and as a child, so it is
        /// neither dirty nor directly savable until its properties are edited.
        /// </summary>
        public static Image New(Content myContent)
        {
            Image newImage = Image.New();
            newImage._MyContent = myContent;
            // Clearing the dirty flag also makes IsValid return true through the IsNew && !IsDirty
            // shortcut.
            newImage.MarkClean();
            newImage.MarkAsChild();
            return newImage;
        }

        /// <summary>
        /// Factory Method used to retrieve an existing Image business object by its Primary Key
        /// </summary>
        /// <param name="ContentID">Pass in a valid value for Primary Key defined=ContentID</param>
        /// <returns>An instance of Image</returns>
        /// 
        public static Image Get(int contentID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Image");
            try
            {
                // The cache is searched first, so repeated Get calls for one id return the same
                // instance until it is saved or disposed.
                Image cachedObject = GetCachedByPrimaryKey(contentID);
                if (cachedObject == null)
                {
                    cachedObject = DataPortal.Fetch<Image>(new PKCriteria(contentID));
                    // Instances created by the data portal were already added by their
                    // constructor; the Contains check in AddToCache stops a second entry.
                    AddToCache(cachedObject);
                }

                // DataPortal_Fetch sets this text when getImage returns no row. The empty object
                // is disposed, which also drops it from the cache, and null is returned to the
                // caller.
                if (cachedObject.ErrorMessage == "No Record Found")
                {
                    cachedObject.Dispose();
                    return null;
                }

                return cachedObject;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Image.Get", ex);
            }
        }
        public static Image Get(SafeDataReader dr)
        {
            // Advances the reader itself. If no row is left it returns null; otherwise it builds
            // one Image from the current row.
            if (dr.Read()) return new Image(dr);
            return null;
        }

        /// <summary>
        /// Constructs from an open reader, bypassing the data portal. The object still enters the
        /// cache because the field initializers and caching in the protected constructor path apply
        /// to every instance.
        /// </summary>
        internal Image(SafeDataReader dr)
        {
            ReadData(dr);
        }
        #endregion

        #region Delete Methods
        /// <summary>
        /// Factory Method used to Delete an existing Image business object by its Primary Key
        /// </summary>
        /// <param name="ContentID">Pass in a valid value for Primary Key defined=ContentID</param>
        public static void Delete(int contentID)
        {
            // Deletes by key through DataPortal_Delete without loading the object; cached
            // instances for that id stay in the cache.
            if (!CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Image");
            try
            {
                DataPortal.Delete(new PKCriteria(contentID));
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Image.Delete", ex);
            }
        }
        #endregion

        #region Save Override
        /// <summary>
        /// Factory method. Saves an instance of the <see cref="Image"/> class.
        /// </summary>
        /// <returns>A reference to the created <see cref="Image"/> object.</returns>
        public override Image Save()
        {
            // Permission is checked by state: deleted objects need delete rights, new ones add
            // rights, and all others edit rights.
            if (IsDeleted && !CanDeleteObject())
                throw new System.Security.SecurityException("User not authorized to remove a Image");
            else if (IsNew && !CanAddObject())
                throw new System.Security.SecurityException("User not authorized to add a Image");
            else if (!CanEditObject())
                throw new System.Security.SecurityException("User not authorized to update a Image");
            try
            {
                // The refresh list is built before base.Save because the saved result comes back
                // clean.
                BuildRefreshList();
                // base.Save returns a different instance. The old one is then removed from the
                // cache, and the returned one is added in its place.
                Image result = (Image)base.Save();

                // Remove this item from the dictionary list if it is present.
                RemoveFromDictionaries();

                // Add this updated object to cache
                AddToCache(result);
                // Refresh runs after the cache is updated, on the pre-save instance captured by
                // BuildRefreshList.
                ProcessRefreshList();
                return result;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on CSLA Save", ex);
            }
        }
        #endregion

        /// <summary>
        /// Factory method. Creates a new <see cref="Image"/> object.
        /// </summary>
        [RunLocal]
        private void DataPortal_Create()
        {
            // Defaults come from the extension. DTS is the local time at creation and UserID comes
            // from ObvolorSettings.
            _ImageType = _ImageExtension.DefaultImageType;
            // Fields are assigned directly, so the defaults do not mark the object dirty.
            _DTS = _ImageExtension.DefaultDTS;
            _UserID = _ImageExtension.DefaultUserID;

            // Records broken rules for the defaults, such as the empty FileName, so they are known
            // before any edit.
            ValidationRules.CheckRules();
        }

        #region Read Section
        /// <summary>
        /// Copies one reader row into the fields and marks the object old, meaning not new and not
        /// dirty. Any read error is logged, stored in ErrorMessage and rethrown wrapped.
        /// </summary>
        private void ReadData(SafeDataReader dr)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Image.ReadData", this.GetHashCode());

			// Value properties
			try
			{
				_ContentID = dr.GetInt32("ContentID");
				_ImageType = dr.GetInt32("ImageType");
				_FileName = dr.GetString("FileName");
				_Data = (byte[])dr.GetValue("Data");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies at most 8 bytes into the existing buffer rather than replacing it.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);

				// Must come after all fields are set, because MarkOld clears the dirty flag that
				// the loads would otherwise leave.
				MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.ReadData", ex);
				_ErrorMessage = ex.Message;
                throw new DbCslaException("Image.ReadData", ex);
			}
		}

		/// <summary>
		/// Runs getImage for the criteria key. On no row it sets the "No Record Found" message and
		/// returns without throwing, leaving every field at its default.
		/// </summary>
		private void DataPortal_Fetch(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Image.DataPortal_Fetch", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					// Stores the open connection where SQLInsert, SQLUpdate and Update(Content)
					// expect to find it.
					ApplicationContext.LocalContext["cn"] = cn;

					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.CommandText = "getImage";
						cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);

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
					// The LocalContext entry is removed only when running on the client. Elsewhere
					// it is left in place after the connection is disposed.
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.DataPortal_Fetch", ex);
				_ErrorMessage = ex.Message;
                throw new DbCslaException("Image.DataPortal_Fetch", ex);
			}
		}
		#endregion

        #region Insert Section

        /// <summary>
		/// Factory method. Inserts a <see cref="Image"/> object in the database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			// Opens a connection, publishes it in LocalContext and delegates the insert to
			// SQLInsert, wrapping any error in a DbCslaException.
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;

					SQLInsert();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.DataPortal_Insert", ex);
				_ErrorMessage=ex.Message;
                throw new DbCslaException("Image.DataPortal_Insert", ex);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Image.DataPortal_Insert", this.GetHashCode());
			}
		}

		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLInsert()
		{
			// An unchanged object is not inserted. The New(Content) overload produces such an
			// object, so saving it writes nothing.
			if (!this.IsDirty)
			{
				return;
			}
			try
			{
				// Assumes a caller has already placed an open SqlConnection under "cn", as
				// DataPortal_Insert does.
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = System.Data.CommandType.StoredProcedure;
					cm.CommandText = "addImage";
					// Uses the ContentID property, so the key comes from the linked Content when
					// one is set.
					cm.Parameters.AddWithValue("@ContentID", ContentID);
					cm.Parameters.AddWithValue("@ImageType", _ImageType);
					cm.Parameters.AddWithValue("@FileName", _FileName);
					cm.Parameters.AddWithValue("@Data", _Data);
					cm.Parameters.AddWithValue("@Config", _Config);
					// SQL Server's datetime type cannot hold years before 1753. For example, an
					// unset DTS of year 1 leaves the @DTS parameter out entirely.
					if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
					cm.Parameters.AddWithValue("@UserID", _UserID);
					// addImage returns the new row version through this output parameter; it is
					// stored so the next update can pass it back.
					SqlParameter par = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
					par.Direction = System.Data.ParameterDirection.Output;
					cm.Parameters.Add(par);
					cm.ExecuteNonQuery();
					_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
				}
				// After the insert the object is no longer new, so its next save goes through
				// DataPortal_Update.
				this.MarkOld();

				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Image.SQLInsert", this.GetHashCode());
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.SQLInsert", ex);
				_ErrorMessage=ex.Message;
                throw new DbCslaException("Image.SQLInsert", ex);
			}
		}

		/// <summary>
		/// Inserts a row on the caller's connection without building an Image, and returns the new
		/// row version. The key comes from myContent.ContentID.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static byte[] Add(SqlConnection cn, Content myContent, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Image.Add", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = System.Data.CommandType.StoredProcedure;
					cm.CommandText = "addImage";
					cm.Parameters.AddWithValue("@ContentID", myContent.ContentID);
					cm.Parameters.AddWithValue("@ImageType", imageType);
					cm.Parameters.AddWithValue("@FileName", fileName);
					cm.Parameters.AddWithValue("@Data", data);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					SqlParameter par = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
					par.Direction = System.Data.ParameterDirection.Output;
					cm.Parameters.Add(par);
					cm.ExecuteNonQuery();
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.Add", ex);
                throw new DbCslaException("Image.Add", ex);
			}
		}
        #endregion

        #region Update Section
        /// <summary>
		/// Factory method. Updates a <see cref="Image"/> object in the database.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			// A clean object skips the database call and the connection setup entirely.
			if (!this.IsDirty) return;	// nothing to do

			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Image.DataPortal_Update", this.GetHashCode());
			try
			{
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					ApplicationContext.LocalContext["cn"] = cn;

					SQLUpdate();
					if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
						ApplicationContext.LocalContext.Remove("cn");
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.DataPortal_Update", ex);
				_ErrorMessage = ex.Message;
				// A message ending in "has been edited by another user." is kept in ErrorMessage
				// and not rethrown, so the save returns normally. Any other error is rethrown as
				// is.
				if (!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}

		/// <summary>
		/// Sends every field plus the stored row version to updateImage, then stores the returned
		/// version and marks the object old.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		internal void SQLUpdate()
		{
			if (!this.IsDirty) return;
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] Image.SQLUpdate", this.GetHashCode());
			try
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// IsDirty was already checked at the top, so this test is always true here.
				if (this.IsDirty)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = System.Data.CommandType.StoredProcedure;
						cm.CommandText = "updateImage";
						cm.Parameters.AddWithValue("@ContentID", ContentID);
						cm.Parameters.AddWithValue("@ImageType", _ImageType);
						cm.Parameters.AddWithValue("@FileName", _FileName);
						cm.Parameters.AddWithValue("@Data", _Data);
						cm.Parameters.AddWithValue("@Config", _Config);
						if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
						cm.Parameters.AddWithValue("@UserID", _UserID);
						// The stored row version is sent so the procedure can compare it against
						// the row's current version.
						cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
						SqlParameter par = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
						par.Direction = System.Data.ParameterDirection.Output;
						cm.Parameters.Add(par);
						cm.ExecuteNonQuery();
						// Replaces the stored version so the next update sends the one the
						// database just issued.
						_LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
					}
				}
				this.MarkOld();
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.SQLUpdate", ex);
				_ErrorMessage=ex.Message;
				// Let edit in the other user's changes
				if(!ex.Message.EndsWith("has been edited by another user."))
					throw ex;
			}
		}

		/// <summary>
		/// Saves this object on a connection already placed in LocalContext, inserting it when new
		/// and updating it otherwise, with the key taken from the given content.
		/// </summary>
		internal void Update(Content content)
		{
			if (!this.IsDirty) return;

			if (this.IsDirty)
			{
				SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
				// Both branches write to the database with the key from content. The result of
				// either call replaces _LastChanged, and the update branch also receives the field
				// by ref.
				if (this.IsNew)
					_LastChanged = Image.Add(cn, content, _ImageType, _FileName, _Data, _Config, _DTS, _UserID);
				else
					_LastChanged = Image.Update(cn, content.ContentID, _ImageType, _FileName, _Data, _Config, _DTS, _UserID, ref _LastChanged);
                
                // Marking old turns later saves of this object into updates.
                this.MarkOld();
			}
		}
		/// <summary>
		/// Static form of the update that works on a caller's connection. The lastChanged argument
		/// is passed by ref but is only read here; the new version is the return value.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]

		public static byte[] Update(SqlConnection cn, int contentID, int imageType, string fileName, byte[] data, string config, DateTime dts, string userID, ref byte[] lastChanged)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Image.Update", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = System.Data.CommandType.StoredProcedure;
					cm.CommandText = "updateImage";
					cm.Parameters.AddWithValue("@ContentID", contentID);
					cm.Parameters.AddWithValue("@ImageType", imageType);
					cm.Parameters.AddWithValue("@FileName", fileName);
					cm.Parameters.AddWithValue("@Data", data);
					cm.Parameters.AddWithValue("@Config", config);
					if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
					cm.Parameters.AddWithValue("@UserID", userID);
					cm.Parameters.AddWithValue("@LastChanged", lastChanged);
					SqlParameter par = new SqlParameter("@newLastChanged", System.Data.SqlDbType.Timestamp);
					par.Direction = System.Data.ParameterDirection.Output;
					cm.Parameters.Add(par);
					cm.ExecuteNonQuery();
					// The cast assumes the procedure filled the output parameter.
					return (byte[])cm.Parameters["@newLastChanged"].Value;
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.Update", ex);
                throw new DbCslaException("Image.Update", ex);
			}
        }
        #endregion

        #region Delete Section
        /// <summary>
		/// Factory method. Deletes a <see cref="Image"/> object from the database based on primary key.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_DeleteSelf()
		{
            // Deletes using the stored _ContentID field, not the ContentID property.
            DataPortal_Delete(new PKCriteria(_ContentID));
		}

        /// <summary>
        /// Opens its own connection and runs deleteImage for the key. Unlike insert and update, it
        /// does not publish the connection in LocalContext.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        private void DataPortal_Delete(PKCriteria criteria)
        {
            if (_MyLog.IsDebugEnabled)
                _MyLog.DebugFormat("[{0}] Image.DataPortal_Delete", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = System.Data.CommandType.StoredProcedure;
                        cm.CommandText = "deleteImage";
                        // Only the key is sent; no row version is checked on delete.
                        cm.Parameters.AddWithValue("@ContentID", criteria.ContentID);
                        cm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.DataPortal_Delete", ex);
                _ErrorMessage = ex.Message;
                throw new DbCslaException("Image.DataPortal_Delete", ex);
            }
        }

        /// <summary>
        /// Deletes by key on a connection the caller owns and has opened. Errors are logged and
        /// wrapped, and ErrorMessage is not set because the method is static.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static void Remove(SqlConnection cn, int contentID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Image.Remove", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = System.Data.CommandType.StoredProcedure;
                    cm.CommandText = "deleteImage";
                    cm.Parameters.AddWithValue("@ContentID", contentID);
                    cm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.Remove", ex);
                throw new DbCslaException("Image.Remove", ex);
            }
        }

        #endregion

        #region Exists Command
        /// <summary>
        /// Checks whether an <see cref="Image"/> with the given key exists.
        /// </summary>
        /// <param name="contentID">A <see cref="System.Int32"/> object.</param>
        /// <returns>A value indicating whether the record exists.</returns>
        public static bool Exists(int contentID)
        {
            // Runs ExistsCommand through the data portal and returns its flag. Any failure,
            // including a null scalar result, surfaces as a DbCslaException.
            try
            {
                ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(contentID));
                return result.Exists;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Image.Exists", ex);
            }
        }

		/// <summary>
		/// This <see cref="CommandBase" />-derived type implements a read-only object 
		/// that returns only a Success/Failure result from the database, and encapsulates 
		/// a server-side (DataPortal) call to a stored procedure.
		/// </summary>
        [Serializable()]
        private class ExistsCommand : CommandBase
		{
			/// <summary>
			/// Carries the key to the server side; it is set once in the constructor.
			/// </summary>
			private int _ContentID;
			private bool _exists;

			/// <summary>
			/// Gets whether the object exists or not.  
			/// </summary>
			public bool Exists
			{
				get { return _exists; }
			}

			/// <summary>
			/// Creates an instance of the <see cref="ExistsCommand"/> type.
			/// </summary>
			/// <param name="contentID">The ContentID.</param>
			public ExistsCommand(int contentID)
			{
				_ContentID = contentID;
			}

			/// <summary>
			/// Executed server-side to determine whether a record exists in the database.
			/// </summary>
			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled)
					_MyLog.DebugFormat("[{0}] Image.DataPortal_Execute", this.GetHashCode());
				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = System.Data.CommandType.StoredProcedure;
							cm.CommandText = "existsImage";
							cm.Parameters.AddWithValue("@ContentID", _ContentID);

							// The scalar result is cast straight to int, so the procedure must
							// return an integer. Any count above zero counts as existing, for
							// example 2 gives true and 0 gives false.
							int result = (int)cm.ExecuteScalar();
							_exists = result > 0;
						}
					}
				}
				catch (Exception ex)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Image.DataPortal_Execute", ex);
                    throw new DbCslaException("Image.DataPortal_Execute", ex);
				}
			}
		}
        #endregion

        #region Criteria
        /// <summary>
        /// Serializable Primary Key Criteria helper class.
        /// </summary>
        [Serializable()]
        protected class PKCriteria
        {
            /// <summary>
            /// Serializable so the key can travel through the data portal to the fetch and delete
            /// methods.
            /// </summary>
            private int _ContentID;

            /// <summary>
            /// Gets the ContentID value.
            /// </summary>
            public int ContentID
            {
                get { return _ContentID;}
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="PKCriteria"/> class, based on given parameters.
            /// </summary>
            /// <param name="contentID">A <see cref="System.Int32"/> object.</param>
            public PKCriteria(int contentID)   // constructor
            {
                _ContentID = contentID;
            }
        }
        #endregion

        #region Instance Variables
		/// <summary>
		/// A single static logger shared by all instances and by the nested command. Every data
		/// method checks the enabled level before formatting a message.
		/// </summary>
		private static readonly ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Extensibility Hooks

		/// <summary>
		/// Supplies the defaults used by DataPortal_Create and no-op rule hooks. Subclassing and
		/// overriding these members changes new-object defaults and rules without editing Image.
		/// </summary>
		[Serializable]
		class extensionBase
		{	// base class to extension class allows CustomNew default values
			/// <summary>
			/// New objects start with ImageType 1, the local time at creation as DTS, and the
			/// UserID from the settings class.
			/// </summary>
			public virtual int DefaultImageType { get { return 1; } }
			public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
			public virtual string DefaultUserID { get { return ObvolorSettings.UserID; } }
			public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddValidationRules(ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(ValidationRules rules) { }
		}

		/// <summary>
		/// Empty subclass, so every default and hook comes from extensionBase unchanged.
		/// </summary>
		[Serializable]
		class ImageExtension : extensionBase
		{
		}
		/// <summary>
		/// Created per instance by a field initializer, so it already exists when the base class
		/// asks for rules during construction.
		/// </summary>
		private ImageExtension _ImageExtension = new ImageExtension();

		#endregion

    }
}

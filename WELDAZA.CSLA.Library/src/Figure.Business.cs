/*
 * A CSLA business object that stores one link between an ROFst and an ROImage by their IDs, along
 * with Config, DTS and UserID, and reads and writes it through stored procedures. Every instance
 * made by the protected constructor is placed in a static staging list. Lookups move that list
 * into two dictionaries, one keyed by FigureID and one by "ROFstID_ImageID". The Get methods look
 * in these caches before fetching, and turn a fetch that found no row into null. Save and the SQL
 * helpers save loaded children first, sharing one connection through
 * ApplicationContext.LocalContext["cn"]. Whoever calls SQLInsert, SQLUpdate or Update must put
 * that connection there first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Csla;
using Csla.Data;
using Csla.Validation;
using log4net;
using System.Reflection;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Links an RO image to an RO FST
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(FigureConverter))]
	public class Figure : BusinessBase<Figure>, IDisposable, IVEHasBrokenRules
    {
        /// <summary>
        /// One logger for the class, named after the Figure type. The nested ExistsCommand uses it
        /// too.
        /// </summary>
        readonly static private ILog _MyLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); // log4net logging

        private int _FigureID;
        private int _ROFstID;
        private ROFst _MyROFst;
        private int _ImageID;
        private ROImage _MyROImage;
        private string _ErrorMessage = string.Empty;
        private string _Config = string.Empty;
        private DateTime _DTS = new DateTime();
        private string _UserID = string.Empty;

        /// <summary>
        /// Source of temporary IDs for unsaved figures. NextFigureID hands out -1, then -2, and so
        /// on. SQLInsert replaces the temporary ID with the one the database returns.
        /// </summary>
        private static int _nextFigureID = -1;
        /// <summary>
        /// Running counter behind MyFigureUnique. It gives each instance in the process its own
        /// identity value, whatever its FigureID.
        /// </summary>
        private static int _FigureUnique = 0;
        /// <summary>
        /// Diagnostic counters. They are compared by CountNotDisposed and CountNotFinalized to show
        /// how many instances are still alive.
        /// </summary>
        private static int _CountCreated = 0;
        private static int _CountDisposed = 0;
        private static int _CountFinalized = 0;

        #region Object Refreshing ClassWide Variables

        /// <summary>
        /// Figures whose read-only Info views must be refreshed after a Save. BuildRefreshList
        /// fills it before base.Save, and ProcessRefreshList drains it afterwards.
        /// </summary>
        private List<Figure> _RefreshFigures = new List<Figure>();

        #endregion Object Refreshing ClassWide Variables

        #region Object Refreshing Local Methods

        /// <summary>
        /// Uses the overridden IsDirty, which also looks at children. A figure that is unchanged
        /// but has a dirty ROFst or ROImage is still listed.
        /// </summary>
        private void AddToRefreshList(List<Figure> refreshFigures)
        {
            if (IsDirty) refreshFigures.Add(this);
        }

        private void ClearRefreshList()
        {
            _RefreshFigures = new List<Figure>();
        }

        /// <summary>
        /// This must run before base.Save. Saving marks the object clean, so afterwards IsDirty
        /// would be false and nothing would be listed.
        /// </summary>
        private void BuildRefreshList()
        {
            ClearRefreshList();
            AddToRefreshList(_RefreshFigures);
        }

        /// <summary>
        /// Refreshes the FigureInfo for each listed figure, plus the ROFst and ROImage infos, but
        /// only if those objects were loaded. It then empties the list so a later Save does not
        /// refresh them again.
        /// </summary>
        private void ProcessRefreshList()
        {
            foreach (Figure myFigure in _RefreshFigures)
            {
                FigureInfo.Refresh(myFigure);
                if (myFigure._MyROFst != null) ROFstInfo.Refresh(myFigure._MyROFst);
                if (myFigure._MyROImage != null) ROImageInfo.Refresh(myFigure._MyROImage);
            }
            ClearRefreshList();
        }

        #endregion Object Refreshing Local Methods

        #region Caching

        /// <summary>
        /// Staging list of instances not yet keyed. Keys are computed only when
        /// ConvertListToDictionary drains it, so IDs assigned between construction and the first
        /// lookup are the ones used.
        /// </summary>
        static private List<Figure> _CacheList = new List<Figure>();
        /// <summary>
        /// Keyed by FigureID as text. Each key holds a list because more than one instance can
        /// carry the same ID, for example the old object and the copy returned by Save.
        /// </summary>
        static private Dictionary<String, List<Figure>> _CacheByPrimaryKey = 
                new Dictionary<String, List<Figure>>();
        /// <summary>
        /// Keyed by ROFstID and ImageID joined with an underscore. ROFstID 12 with ImageID 7 gives
        /// "12_7".
        /// </summary>
        static private Dictionary<String, List<Figure>> _CacheByROFstID_ImageID = 
                new Dictionary<String, List<Figure>>();

        /// <summary>
        /// The Contains check keeps an instance in the staging list at most once. This makes
        /// repeated calls, such as the constructor's and Get's, harmless.
        /// </summary>
        static protected void AddToCache(Figure figure)
        {
            // Just putting it in a cache anticipates that it would eventually be put into a dictionary,
            //  but all we want to do now is cache it, not put it immediately into the dictionary.
            if (!_CacheList.Contains(figure)) _CacheList.Add(figure);
        }

        /// <summary>
        /// Loops until Contains is false, so every copy of the instance leaves the staging list.
        /// </summary>
        static protected void RemoveFromCache(Figure figure)
        {
            while (_CacheList.Contains(figure)) _CacheList.Remove(figure);
            // Don't use ConvertListToDictionary here because it will just put it right back in the dictionary
        }

        /// <summary>
        /// Drains the staging list from the front. Each item is added to its FigureID list and its
        /// "ROFstID_ImageID" list. The lists for both keys are created together, the first time
        /// that FigureID key is seen.
        /// </summary>
        static private void ConvertListToDictionary()
        {
            while (_CacheList.Count > 0)
            {
                Figure item = _CacheList[0];
                String key1 = item.FigureID.ToString();
                if (!_CacheByPrimaryKey.ContainsKey(key1))
                {
                    _CacheByPrimaryKey[key1] = new List<Figure>();
                    _CacheByROFstID_ImageID[item.ROFstID.ToString() + "_" + item.ImageID.ToString()] = new List<Figure>();
                }
                _CacheByPrimaryKey[key1].Add(item);
                _CacheByROFstID_ImageID[item.ROFstID.ToString() + "_" + item.ImageID.ToString()].Add(item);
                _CacheList.RemoveAt(0);
            }
        }

        /// <summary>
        /// Drains pending instances first, so objects staged since the last lookup can be found.
        /// Returns the first instance stored under the ID, or null if there is none.
        /// </summary>
        static protected Figure GetCachedByPrimaryKey(int figureID)
        {
            ConvertListToDictionary();
            String key = figureID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(key))
                return _CacheByPrimaryKey[key][0];
            return null;
        }

        /// <summary>
        /// Builds the same "ROFstID_ImageID" text key used when filing. ROFst 3 with image 9 is
        /// looked up as "3_9".
        /// </summary>
        static protected Figure GetCachedByROFstID_ImageID(int rOFstID, int imageID)
        {
            ConvertListToDictionary();
            String key = rOFstID.ToString() + "_" + imageID.ToString();
            if (_CacheByROFstID_ImageID.ContainsKey(key))
                return _CacheByROFstID_ImageID[key][0];
            return null;
        }
        #endregion Caching

        #region Business Methods

        /// <summary>
        /// Holds "No Record Found" after a fetch that matched no row. It also holds the message of
        /// a data-access exception, or the broken-rule summary that MakeFigure builds.
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
        }
        /// <summary>
        /// Post-decrement: each read returns the current value and then lowers the counter. The
        /// first new figure gets -1 and the second gets -2.
        /// </summary>
        public static int NextFigureID
        {
            get { return (_nextFigureID--); }
        }

        #region Data Access Portal Properties

		[System.ComponentModel.DataObjectField(true, true)]
		public int FigureID
		{
			get 
			{
				CanReadProperty("FigureID", true);
				return _FigureID;
			}
		}

		/// <summary>
		/// When the ROFst object is loaded, its ID wins and is copied back. This way the figure
		/// reports the real ID an ROFst receives when it is saved.
		/// </summary>
		public int ROFstID
		{
			get
			{
				CanReadProperty("ROFstID", true);
				if (_MyROFst != null)
					_ROFstID = _MyROFst.ROFstID;
				return _ROFstID;
			}
		}

		/// <summary>
		/// The getter loads the ROFst lazily when only an ID is known; an ID of 0 means none. The
		/// setter compares by reference, keeps _ROFstID in step, and calls PropertyHasChanged. That
		/// marks the figure dirty and reruns the rules attached to MyROFst.
		/// </summary>
		public ROFst MyROFst
		{
			get
			{
				CanReadProperty("MyROFst", true);
				if (_MyROFst == null && _ROFstID!=0)
					_MyROFst = ROFst.Get(_ROFstID);
				return _MyROFst;
			}
            set
            {
                CanWriteProperty("MyROFst", true);
                if (!ReferenceEquals(_MyROFst, value))
                {
                    _MyROFst = value;
                    _ROFstID = value.ROFstID;
                    PropertyHasChanged();
                }
            }
		}

		/// <summary>
		/// Same pattern as ROFstID: a loaded ROImage supplies the ID and refreshes the stored copy.
		/// </summary>
		public int ImageID
		{
			get
			{
				CanReadProperty("ImageID", true);
				if (_MyROImage != null)
					_ImageID = _MyROImage.ImageID;
				return _ImageID;
			}
		}

		/// <summary>
		/// Lazily loads the image from a nonzero _ImageID. Setting a different object updates
		/// _ImageID and marks the figure changed.
		/// </summary>
		public ROImage MyROImage
		{
			get
			{
				CanReadProperty("MyROImage", true);
				if (_MyROImage == null && _ImageID!=0)
					_MyROImage = ROImage.Get(_ImageID);
				return _MyROImage;
			}
            set
            {
                CanWriteProperty("MyROImage", true);
                if (!ReferenceEquals(_MyROImage, value))
                {
                    _MyROImage = value;
                    _ImageID = value.ImageID;
                    PropertyHasChanged();
                }
            }
		}

		public string Config
		{
			get 
			{
				CanReadProperty("Config", true);
				return _Config;
			}
			set 
			{
				CanWriteProperty("Config", true);
                if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}

		public DateTime DTS
		{
			get 
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			set 
			{
				CanWriteProperty("DTS", true);
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
			}
		}

		/// <summary>
		/// Null becomes an empty string here, which the StringRequired rule on UserID then reports
		/// as missing.
		/// </summary>
		public string UserID
		{
			get 
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			set 
			{
				CanWriteProperty("UserID", true);
                if (value == null) value = string.Empty;
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}

        /// <summary>
        /// The quick base check covers an edited figure. Otherwise a new visited list is started
        /// and the children are walked.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                if (base.IsDirty) return true; // handle most of them without checking lists
                return IsDirtyList(new List<object>());
            }
        }

        /// <summary>
        /// Determine whether or not to save including itself and children (use this in HasBrokenRules)
        /// </summary>
        /// <param name="list">list of objects to check, so we don't have a infinite recursion loop</param>
        /// <returns></returns>
        public bool IsDirtyList(List<object> list)
        {
            // Returns true at once if this object is dirty. Returns false if it was already
            // visited, so cycles between related objects end. The object adds itself before
            // recursing, so a child that refers back is treated as visited.
            if (base.IsDirty || list.Contains(this)) return base.IsDirty; // avoid checking myself again or checking objects we already checked (infinite loop)
            list.Add(this);
            return (base.IsDirty ||
                    (_MyROFst != null && _MyROFst.IsDirtyList(list)) ||
                    (_MyROImage != null && _MyROImage.IsDirtyList(list))
            );
        }

        public override bool IsValid
        {
            get
            {
                return IsValidList(new List<object>());
            }
        }
        /// <summary>
        /// Determine whether or not to save including itself and children (use this in HasBrokenRules)
        /// </summary>
        /// <param name="list">list of objects to check, so we don't have a infinite recursion loop</param>
        /// <returns></returns>
        public bool IsValidList(List<object> list)
        {
            // A new figure that was never edited counts as valid even with broken rules.
            // DataPortal_Create runs CheckRules before the links are set, so the Required rules
            // fail at first. Visited objects report only their own state, which breaks cycles.
            if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid; //avoid checking myself again or checking objects we already checked (infinite loop)
            list.Add(this);
            return ((IsNew && !IsDirty) || base.IsValid) &&
                    ((_MyROFst == null || _MyROFst.IsValidList(list)) &&
                     (_MyROImage == null || _MyROImage.IsValidList(list))
            );
        }
    /// <summary>
    /// Returns the per-instance counter rather than FigureID. Two instances with the same FigureID,
    /// such as temporary -1 copies, therefore keep separate identities.
    /// </summary>
    protected override object GetIdValue()
		{
			return MyFigureUnique;
		}

		public IVEHasBrokenRules HasBrokenRules
		{
			// My BrokenRules if my Dirty Property indicates my BrokenRules needs to be processed because:
			// 1. I have altered my dirty property since I was created; or
			// 2. I'm no longer new because saving a new object does not reset the broken rules on the object. 
			//    This ensures that newly saved objects are processed and don't save ever again without validation; and
			// 3. My BrokenRulesCollection is not empty.
			// Otherwise, try to apply the BrokenRules of my children.
			// If no children objects, then there are no Broken Rules.
			get
			{
				// The guard is set while the children are being searched. Re-entry through a child
				// that points back returns null instead of recursing forever.
				if (_CheckingBrokenRules) return null;
				if ((IsDirty || !IsNew) && BrokenRulesCollection.Count > 0) return this;

				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules HasBrokenRules = null;
						// Search order is this object, then the ROFst subtree, then the ROImage
						// subtree. The first one that reports broken rules is returned.
						if (_MyROFst != null
							&& (HasBrokenRules = _MyROFst.HasBrokenRules) != null
						) return HasBrokenRules;
						if (_MyROImage != null
							&& (HasBrokenRules = _MyROImage.HasBrokenRules) != null
						) return HasBrokenRules;
					return HasBrokenRules;
				}
				finally
				{
					// Reset in finally so an exception in a child cannot leave the guard stuck on.
					_CheckingBrokenRules = false;
				}
			}
		}

		/// <summary>
		/// Returns this object's own collection when it holds the broken rules. Otherwise it
		/// returns the collection of the child HasBrokenRules found, or null when nothing is
		/// broken.
		/// </summary>
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules CurrentObj = HasBrokenRules;
				return this.Equals(CurrentObj) ? BrokenRulesCollection : 
					(CurrentObj != null) ? CurrentObj.BrokenRules : null;
			}

		}

		/// <summary>
		/// Both links are required. Config is limited to 1073741823 characters. UserID is required
		/// and limited to 100 characters. The extension can add more rules last.
		/// </summary>
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule<Figure>(MyROFstRequired, "MyROFst");
			ValidationRules.AddRule<Figure>(MyROImageRequired, "MyROImage");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config",1073741823));
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID",100));
            _FigureExtension.AddValidationRules(ValidationRules);
        }

        // Rules that use secondary parameters or are attached to local variables should call the delegate method
        //      through this overridded method.
        protected override void AddInstanceBusinessRules()
        {
            _FigureExtension.AddInstanceValidationRules(ValidationRules);
        }

        /// <summary>
        /// Satisfied by either a nonzero stored ID or a loaded object. It fails only when both are
        /// missing, as right after New() and before MyROFst is set.
        /// </summary>
        private static bool MyROFstRequired(Figure target, RuleArgs e)
        {
            if (target._ROFstID == 0 && target._MyROFst == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same test for the image: ImageID 0 together with no loaded ROImage reports "Required".
        /// </summary>
        private static bool MyROImageRequired(Figure target, RuleArgs e)
        {
            if (target._ImageID == 0 && target._MyROImage == null)
            {
                e.Description = "Required";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marked NonSerialized, so the re-entry guard is not carried when the object is copied
        /// through the data portal.
        /// </summary>
        [NonSerialized]
        private bool _CheckingBrokenRules = false;

        private byte[] _LastChanged = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

        #endregion // Business Methods Rules

        #region Business Authorization Methods
        protected override void AddAuthorizationRules()
        {
            _FigureExtension.AddAuthorizationRules(AuthorizationRules);
        }

        protected override void AddInstanceAuthorizationRules()
        {
            _FigureExtension.AddInstanceAuthorizationRules(AuthorizationRules);
        }

		/// <summary>
		/// These checks are called by New, Get, Delete and Save. Each one returns true here, so the
		/// SecurityException branches are not reached.
		/// </summary>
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
        #endregion

		#region Factory Methods
		/// <summary>
		/// Exposes CSLA's undo depth, which is the number of BeginEdit snapshots currently open.
		/// </summary>
		public int CurrentEditLevel => EditLevel;
        /// <summary>
        /// Pre-increment: the first instance gets 1 and the next gets 2.
        /// </summary>
        static protected int FigureUnique
        {
            get { return _FigureUnique += 1; }//incriment then return value
        }
        public int MyFigureUnique
        {
            get
            {
                return _MyFigureUnique;
            }
        }
		/// <summary>
		/// Stages every instance made through this constructor. The SafeDataReader constructor does
		/// not chain to it, so reader-built figures are not staged.
		/// </summary>
		protected Figure()
		{
            AddToCache(this);
		}
        /// <summary>
        /// Field initializers run for every constructor, including the reader one, so each instance
        /// takes the next unique value.
        /// </summary>
        int _MyFigureUnique = FigureUnique;
        bool _Disposed = false;
        static int IncrementCountCreated
        {
            get { return _CountCreated += 1; }//incriment then return value
        }
        static public int CountCreated
        {
            get
            {
                return _CountCreated;
            }
        }
        /// <summary>
        /// Created minus disposed. A growing value shows instances that were never released from
        /// the caches.
        /// </summary>
        static public int CountNotDisposed
        {
            get
            {
                return _CountCreated - _CountDisposed;
            }
        }
        static public int CountNotFinalized
        {
            get
            {
                return _CountCreated - _CountFinalized;
            }
        }
        /// <summary>
        /// This initializer counts each construction and keeps the creation sequence number for the
        /// instance.
        /// </summary>
        private int _CountWhenCreated = IncrementCountCreated;
        /// <summary>
        /// Dispose does not suppress finalization, so disposed instances are also counted here when
        /// collected.
        /// </summary>
        ~Figure()
        {
            _CountFinalized++;
        }
        /// <summary>
        /// Call do dispose an object, sets CountDisposed and removes from all dictionaries (Caches)
        /// </summary>
        public void Dispose()
        {
            // A second Dispose returns at once, so the disposed count rises only once per object.
            if (_Disposed) return; // done once per object
            _CountDisposed++;
            _Disposed = true;
            RemoveFromDictionaries();
        }
        /// <summary>
        /// Removes the instance from the staging list and from its FigureID list, dropping the key
        /// once its list is empty. The composite list is found by scanning all keys for this
        /// instance instead of rebuilding the key from the current IDs.
        /// </summary>
        void RemoveFromDictionaries()
        {
            RemoveFromCache(this);
            if (_CacheByPrimaryKey.ContainsKey(FigureID.ToString()))
            {
                List<Figure> myList = _CacheByPrimaryKey[FigureID.ToString()];
                while (myList.Contains(this)) myList.Remove(this);
                if (myList.Count == 0) _CacheByPrimaryKey.Remove(FigureID.ToString());
            }
            String foundMatch = null;
            foreach (String findit in _CacheByROFstID_ImageID.Keys)
                if (_CacheByROFstID_ImageID[findit].Contains(this)) foundMatch = findit;
            if (foundMatch != null)
            {
                List<Figure> myList = _CacheByROFstID_ImageID[foundMatch];
                myList.Remove(this);
                if (myList.Count == 0) _CacheByROFstID_ImageID.Remove(foundMatch);
            }
        }
		/// <summary>
		/// Factory method. Creates a new <see cref="Figure"/> object.
		/// </summary>
		/// <returns>A reference to the created <see cref="Figure"/> object.</returns>
		public static Figure New()
		{
			// Create goes through DataPortal, which runs DataPortal_Create. Any failure there
			// comes back wrapped in DbCslaException.
			if (!CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Figure");

			try
			{
				return DataPortal.Create<Figure>();
 			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Figure.New", e);
			}
		}

        /// <summary>
        /// Setting the two links through the properties copies their IDs and reruns the Required
        /// rules. The figure still has its temporary negative ID and is not saved.
        /// </summary>
        public static Figure New(ROFst myROFst, ROImage myROImage)
        {
            Figure figure = New();
            figure.MyROFst = myROFst;
            figure.MyROImage = myROImage;
            return figure;
        }

        public static Figure New(ROFst myROFst, ROImage myROImage, string config, DateTime dts, string userID)
        {
            Figure figure = New();
            figure.MyROFst = myROFst;
            figure.MyROImage = myROImage;
            figure.Config = config;
            figure.DTS = dts;
            figure.UserID = userID;
            return figure;
        }

        /// <summary>
        /// Saves only when CSLA reports the figure savable. Otherwise it returns the unsaved figure
        /// with ErrorMessage set to "Failed Validation:" followed by one tab-indented line per
        /// broken rule name. Callers should check ErrorMessage or IsNew.
        /// </summary>
        public static Figure MakeFigure(ROFst myROFst, ROImage myROImage, string config, DateTime dts, string userID)
        {
            Figure figure = New(myROFst, myROImage, config, dts, userID);
            if (figure.IsSavable)
                figure = figure.Save();
            else
            {
                BrokenRulesCollection myCollection = figure.ValidationRules.GetBrokenRules();
                figure._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule myBrokenRule in myCollection)
                {
                    figure._ErrorMessage += "\r\n\tFailure: " + myBrokenRule.RuleName;
                }
            }
            return figure;
        }

        /// <summary>
        /// DTS and UserID keep the defaults set in DataPortal_Create.
        /// </summary>
        public static Figure New(ROFst myROFst, ROImage myROImage, string config)
        {
            Figure figure = New();
            figure.MyROFst = myROFst;
            figure.MyROImage = myROImage;
            figure.Config = config;
            return figure;
        }

        public static Figure MakeFigure(ROFst myROFst, ROImage myROImage, string config)
        {
            Figure figure = New(myROFst, myROImage, config);
            if (figure.IsSavable)
                figure = figure.Save();
            else
            {
                BrokenRulesCollection myCollection = figure.ValidationRules.GetBrokenRules();
                figure._ErrorMessage = "Failed Validation:";
                foreach (BrokenRule myBrokenRule in myCollection)
                {
                    figure._ErrorMessage += "\r\n\tFailure: " + myBrokenRule.RuleName;
                }
            }
            return figure;
        }

        /// <summary>
		/// Factory method. Loads a <see cref="Figure"/> object, based on given parameters.
		/// </summary>
		/// <param name="figureID">The FigureID parameter of the Figure to fetch.</param>
		/// <returns>A reference to the fetched <see cref="Figure"/> object.</returns>
		public static Figure Get(int figureID)
		{
			if (!CanGetObject())
				throw new System.Security.SecurityException("User not authorized to view a Figure");

			try
			{
                Figure returnthis = GetCachedByPrimaryKey(figureID);
                if (returnthis == null)
                {
                    returnthis = DataPortal.Fetch<Figure>(new PKCriteria(figureID));
                    // ALWAYS cache what was read
                    AddToCache(returnthis);
                }
                if (returnthis.ErrorMessage == "No Record Found")
                {
                    returnthis.Dispose();
                    returnthis = null;
                }
                return returnthis;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Figure.Get", e);
			}
		}

        /// <summary>
        /// Same flow as Get(int), but keyed and fetched by the ROFst and image pair.
        /// </summary>
        public static Figure GetByROFstID_ImageID(int rOFstID, int imageID)
        {
            if (!CanGetObject())
                throw new System.Security.SecurityException("User not authorized to view a Figure");

            try
            {
                Figure returnthis = GetCachedByROFstID_ImageID(rOFstID, imageID);
                if (returnthis == null)
                {
                    returnthis = DataPortal.Fetch<Figure>(new ROFstID_ImageIDCriteria(rOFstID, imageID));
                    // ALWAYS cache what was read
                    AddToCache(returnthis);
                }
                if (returnthis.ErrorMessage == "No Record Found")
                {
                    returnthis.Dispose();
                    returnthis = null;
                }
                return returnthis;
            }
            catch (Exception e)
            {
                throw new DbCslaException("Error on Figure.GetByROFstID_ImageID", e);
            }
        }

        /// <summary>
        /// Factory method. Loads a <see cref="Figure"/> object from the given SafeDataReader.
        /// </summary>
        /// <returns>A reference to the fetched <see cref="Figure"/> object.</returns>
        /// <usage>use when performing a .NETCsLA.Fetch call that returns more than one Figure (otherwise just use Figure(SafeDataReader)</usage>
        public static Figure Get(SafeDataReader dr)
        {
            if (dr.Read())
                return new Figure(dr);
            return null;
        }

		/// <summary>
		/// Factory method. Loads a <see cref="Figure"/> object from the given SafeDataReader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		internal Figure(SafeDataReader dr)
		{
			ReadData(dr);
		}
		#endregion

		#region Factory Methods

		/// <summary>
		/// Factory method. Deletes a <see cref="Figure"/> object, based on given parameters.
		/// </summary>
		/// <param name="figureID">The FigureID of the Figure to delete.</param>
		public static void Delete(int figureID)
		{
			if (!CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Figure");

			try
			{
				DataPortal.Delete(new PKCriteria(figureID));
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Figure.Delete", e);
			}
		}
		#endregion
		/// <summary>
		/// Factory method. Saves a <see cref="Figure"/> object.
		/// </summary>
		public override Figure Save()
		{
			// Authorization is checked in order: delete for deleted objects, add for new ones, and
			// edit otherwise.
			if (IsDeleted && !CanDeleteObject())
				throw new System.Security.SecurityException("User not authorized to remove a Figure");
			else if (IsNew && !CanAddObject())
				throw new System.Security.SecurityException("User not authorized to add a Figure");
			else if (!CanEditObject())
				throw new System.Security.SecurityException("User not authorized to update a Figure");

			try
			{
                // The refresh list is built before saving, while dirty flags are still set.
                // base.Save returns the saved object. This instance is removed from the caches and
                // the returned one is staged, so later lookups find the saved version.
                BuildRefreshList();
                Figure figure = base.Save();
                RemoveFromDictionaries();
                AddToCache(figure);
                ProcessRefreshList();
                return figure;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on CSLA Save", e);
			}
		}

        [Csla.RunLocal]
		private void DataPortal_Create()
		{
			// RunLocal keeps creation on the calling side. The figure gets a temporary negative ID
			// and defaults from the extension, and CheckRules fills the broken rules at once.
			_FigureID = NextFigureID;
			_DTS = _FigureExtension.DefaultDTS;
			_UserID = _FigureExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}


		private void ReadData(SafeDataReader dr)
		{
				// Columns are read by name. GetBytes copies eight bytes into the existing
				// _LastChanged buffer. MarkOld then clears the new and dirty flags so a loaded
				// figure is not saved again without edits.
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.ReadData", this.GetHashCode());

				try
				{
					_FigureID = dr.GetInt32("FigureID");
					_ROFstID = dr.GetInt32("ROFstID");
					_ImageID = dr.GetInt32("ImageID");
					_Config = dr.GetString("Config");
					_DTS = dr.GetDateTime("DTS");
					_UserID = dr.GetString("UserID");
					dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
					// We are reading this data after the fact, so it is old, not new
					MarkOld();
				}
				catch (Exception e)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.ReadData", e);
                    _ErrorMessage = e.Message;
                    throw new DbCslaException("Figure.ReadData", e);
				}
		}

		private void DataPortal_Fetch(PKCriteria criteria)
		{
				// The connection is placed in LocalContext["cn"] so nested code can reuse it. It
				// is removed only when this runs on the client. A missing row sets "No Record
				// Found" and returns without throwing.
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Fetch", this.GetHashCode());
				try
				{
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        ApplicationContext.LocalContext["cn"] = cn;
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "getFigure";
                            cm.Parameters.AddWithValue("@FigureID", criteria.FigureID);
                            cm.CommandTimeout = Database.DefaultTimeout;
                            using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                            {
                                if (!dr.Read()) { _ErrorMessage = "No Record Found"; return; }
                                ReadData(dr);
                            }
                        }
                        if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                            ApplicationContext.LocalContext.Remove("cn");
                    }
				}
				catch (Exception e)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Fetch", e);
                    _ErrorMessage = e.Message;
                    throw new DbCslaException("Figure.DataPortal_Fetch", e);
				}
		}
        private void DataPortal_Fetch(ROFstID_ImageIDCriteria criteria)
        {
            // Same as the primary-key fetch, but calls getFigureByROFstID_ImageID with both IDs.
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Fetch", this.GetHashCode());
            try
            {
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "getFigureByROFstID_ImageID";
                        cm.Parameters.AddWithValue("@ROFstID", criteria.ROFstID);
                        cm.Parameters.AddWithValue("@ImageID", criteria.ImageID);
                        cm.CommandTimeout = Database.DefaultTimeout;
                        using (SafeDataReader dr = new SafeDataReader(cm.ExecuteReader()))
                        {
                            if (!dr.Read()) { _ErrorMessage = "No Record Found"; return; }
                            ReadData(dr);
                        }
                    }
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Fetch", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("Figure.DataPortal_Fetch", e);
            }
        }

		/// <summary>
		/// Runs inside a TransactionScope. It publishes the connection so SQLInsert and the
		/// children's Update calls use the same connection and transaction.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Insert()
		{
			try
			{
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLInsert();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
                return;
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Insert", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("Figure.DataPortal_Insert", e);
			}
			finally
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Insert", this.GetHashCode());
			}
		}

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLInsert()
        {
            if (!IsDirty) return;
            try
            {
                if (_MyROFst != null) _MyROFst.Update();
                if (_MyROImage != null) _MyROImage.Update();
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addFigure";
                    cm.Parameters.AddWithValue("@ROFstID", ROFstID);
                    cm.Parameters.AddWithValue("@ImageID", ImageID);
                    cm.Parameters.AddWithValue("@Config", _Config);
                    if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                    cm.Parameters.AddWithValue("@UserID", _UserID);
                    {
                        SqlParameter returnparm = new SqlParameter("@newFigureID", SqlDbType.Int);
                        returnparm.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(returnparm);
                    }
                    {
                        SqlParameter returnparm = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        returnparm.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(returnparm);
                    }
                    cm.ExecuteNonQuery();
                    _FigureID = (int)cm.Parameters["@newFigureID"].Value;
                    _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                }
                MarkOld();
                if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.SQLInsert", this.GetHashCode());
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.SQLInsert", e);
                _ErrorMessage = e.Message;
                throw new DbCslaException("Figure.SQLInsert", e);
            }
        }

        /// <summary>
        /// Inserts with the caller's connection and no business object. It returns the new row
        /// version and writes the new ID back through figureID.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Add(SqlConnection cn, ref int figureID, ROFst myROFst, ROImage myROImage, string config, DateTime dts, string userID)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.Add", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "addFigure";
                    cm.Parameters.AddWithValue("@ROFstID", myROFst.ROFstID);
                    cm.Parameters.AddWithValue("@ImageID", myROImage.ImageID);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UserID", userID);
                    {
                        SqlParameter returnparm = new SqlParameter("@newFigureID", SqlDbType.Int);
                        returnparm.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(returnparm);
                    }
                    {
                        SqlParameter returnparm = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        returnparm.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(returnparm);
                    }
                    cm.ExecuteNonQuery();
                    figureID = (int)cm.Parameters["@newFigureID"].Value;
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.Add", e);
                throw new DbCslaException("Figure.Add", e);
            }
        }

		/// <summary>
		/// Errors whose message ends with "has been edited by another user." are kept in
		/// ErrorMessage and not rethrown, so Save returns normally. Any other error is rethrown.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		protected override void DataPortal_Update()
		{
			if (!IsDirty) return;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Update", this.GetHashCode());
				try
				{
                using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                {
                    ApplicationContext.LocalContext["cn"] = cn;
                    SQLUpdate();
                    if (ApplicationContext.ExecutionLocation == ApplicationContext.ExecutionLocations.Client)
                        ApplicationContext.LocalContext.Remove("cn");
                }
                return;
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Update", e);
                _ErrorMessage = e.Message;
                if (!e.Message.EndsWith("has been edited by another user.")) throw e;
			}
		}

        [Transactional(TransactionalTypes.TransactionScope)]
        internal void SQLUpdate()
        {
            if (!IsDirty) return;
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.SQLUpdate", this.GetHashCode());
            try
            {
                if (_MyROFst != null) _MyROFst.Update();
                if (_MyROImage != null) _MyROImage.Update();
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (IsDirty)
                {
                    using (SqlCommand cm = cn.CreateCommand())
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "updateFigure";
                        cm.Parameters.AddWithValue("@FigureID", _FigureID);
                        cm.Parameters.AddWithValue("@ROFstID", ROFstID);
                        cm.Parameters.AddWithValue("@ImageID", ImageID);
                        cm.Parameters.AddWithValue("@Config", _Config);
                        if (_DTS.Year >= 1753 && _DTS.Year <= 9999) cm.Parameters.AddWithValue("@DTS", _DTS);
                        cm.Parameters.AddWithValue("@UserID", _UserID);
                        cm.Parameters.AddWithValue("@LastChanged", _LastChanged);
                        {
                            SqlParameter returnparm = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                            returnparm.Direction = ParameterDirection.Output;
                            cm.Parameters.Add(returnparm);
                        }
                        cm.ExecuteNonQuery();
                        _LastChanged = (byte[])cm.Parameters["@newLastChanged"].Value;
                    }
                }
                MarkOld();
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.SQLUpdate", e);
                _ErrorMessage = e.Message;
                if (!e.Message.EndsWith("has been edited by another user.")) throw e;
            }
        }

        /// <summary>
        /// Saves this figure as part of another object's save, using the connection that caller put
        /// in LocalContext. A new figure is inserted and its ID set through ref; an existing one is
        /// updated with the stored IDs. This path does not call the children's Update.
        /// </summary>
        internal void Update()
        {
            if (!IsDirty) return;
            if (IsDirty)
            {
                SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
                if (IsNew)
                    _LastChanged = Add(cn, ref _FigureID, _MyROFst, _MyROImage, _Config, _DTS, _UserID);
                else
                    _LastChanged = Update(cn, ref _FigureID, _ROFstID, _ImageID, _Config, _DTS, _UserID, ref _LastChanged);
                MarkOld();
            }
        }

        /// <summary>
        /// lastChanged is passed by reference but only read. The new row version is the return
        /// value.
        /// </summary>
        [Transactional(TransactionalTypes.TransactionScope)]
        public static byte[] Update(SqlConnection cn, ref int figureID, int rOFstID, int imageID, string config, DateTime dts, string userID, ref byte[] lastChanged)
        {
            if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.Update", 0);
            try
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "updateFigure";
                    cm.Parameters.AddWithValue("@FigureID", figureID);
                    cm.Parameters.AddWithValue("@ROFstID", rOFstID);
                    cm.Parameters.AddWithValue("@ImageID", imageID);
                    cm.Parameters.AddWithValue("@Config", config);
                    if (dts.Year >= 1753 && dts.Year <= 9999) cm.Parameters.AddWithValue("@DTS", dts);
                    cm.Parameters.AddWithValue("@UserID", userID);
                    cm.Parameters.AddWithValue("@LastChanged", lastChanged);
                    {
                        SqlParameter returnparm = new SqlParameter("@newLastChanged", SqlDbType.Timestamp);
                        returnparm.Direction = ParameterDirection.Output;
                        cm.Parameters.Add(returnparm);
                    }
                    cm.ExecuteNonQuery();
                    return (byte[])cm.Parameters["@newLastChanged"].Value;
                }
            }
            catch (Exception e)
            {
                if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.Update", e);
                throw new DbCslaException("Figure.Update", e);
            }
        }
		/// <summary>
		/// CSLA calls this when saving a figure marked deleted. It deletes by the figure's own ID.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
        protected override void DataPortal_DeleteSelf()
        {
            DataPortal_Delete(new PKCriteria(_FigureID));
        }
		/// <summary>
		/// Opens its own connection and does not publish it to LocalContext. It leaves the caches
		/// unchanged.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		private void DataPortal_Delete(PKCriteria criteria)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Delete", this.GetHashCode());

				try
				{
					using (SqlConnection cn = Database.WELDAZA_SqlConnection)
					{
						using (SqlCommand cm = cn.CreateCommand())
						{
							cm.CommandType = CommandType.StoredProcedure;
							cm.CommandText = "deleteFigure";
							cm.Parameters.AddWithValue("@FigureID", criteria.FigureID);
							cm.ExecuteNonQuery();
						}
					}
				}
				catch (Exception e)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Delete", e);
                    _ErrorMessage = e.Message;
                    throw new DbCslaException("Figure.DataPortal_Delete", e);
				}

		}

		/// <summary>
		/// Deletes by ID with the caller's connection, so it joins whatever transaction that
		/// connection is in.
		/// </summary>
		[Transactional(TransactionalTypes.TransactionScope)]
		public static void Remove(SqlConnection cn, int figureID)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.Remove", 0);
			try
			{
				using (SqlCommand cm = cn.CreateCommand())
				{
					cm.CommandType = CommandType.StoredProcedure;
					cm.CommandText = "deleteFigure";
					cm.Parameters.AddWithValue("@FigureID", figureID);
					cm.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.Remove", e);
                throw new DbCslaException("Figure.Remove", e);
			}

		}

		/// <summary>
		/// Runs ExistsCommand through DataPortal, so the check happens wherever the portal
		/// executes. Failures come back as DbCslaException.
		/// </summary>
		public static bool Exists(int figureID)
		{
			try
			{
				ExistsCommand result = DataPortal.Execute<ExistsCommand>(new ExistsCommand(figureID));
				return result.Exists;
			}
			catch (Exception e)
			{
				throw new DbCslaException("Error on Figure.Exists", e);
			}
		}


		/// <summary>
		/// Serializable so it can cross the data portal. Its type picks the primary-key
		/// DataPortal_Fetch and DataPortal_Delete overloads.
		/// </summary>
		[Serializable]
		protected class PKCriteria
		{
			private int _FigureID;

			public int FigureID
			{
				get { return _FigureID; }
			}

			public PKCriteria(int figureID)
			{
				_FigureID = figureID;
			}
		}


		/// <summary>
		/// Its type selects the DataPortal_Fetch overload that calls getFigureByROFstID_ImageID.
		/// </summary>
		[Serializable]
		private class ROFstID_ImageIDCriteria
		{
			private int _ROFstID;
			private int _ImageID;

			public int ROFstID
			{
				get { return _ROFstID; }
			}
			public int ImageID
			{
				get { return _ImageID; }
			}

			public ROFstID_ImageIDCriteria(int rOFstID, int imageID)
			{
				_ROFstID = rOFstID;
				_ImageID = imageID;
			}
		}


		/// <summary>
		/// Runs existsFigure and reports true when the returned count is greater than zero.
		/// </summary>
		[Serializable()]
		private class ExistsCommand : CommandBase
		{
			private int _FigureID;
			private bool _exists;

			public bool Exists
			{
				get { return _exists; }
			}

			public ExistsCommand(int figureID)
			{
				_FigureID = figureID;
			}

			protected override void DataPortal_Execute()
			{
				if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] Figure.DataPortal_Execute", this.GetHashCode());
				try
				{
                    using (SqlConnection cn = Database.WELDAZA_SqlConnection)
                    {
                        using (SqlCommand cm = cn.CreateCommand())
                        {
                            cm.CommandType = CommandType.StoredProcedure;
                            cm.CommandText = "existsFigure";
                            cm.Parameters.AddWithValue("@FigureID", _FigureID);
                            int returncode = (int)cm.ExecuteScalar();
                            _exists = returncode > 0 ? true : false;
                        }
                    }
                }
                catch (Exception e)
				{
					if (_MyLog.IsErrorEnabled) _MyLog.Error("Figure.DataPortal_Execute", e);
                    throw new DbCslaException("Figure.DataPortal_Execute", e);
				}
			}
		}
		#region extensionBase
		/// <summary>
		/// Default hooks. DefaultDTS is the current local time and DefaultUserID comes from
		/// ObvolorSettings. The rule and authorization methods add nothing.
		/// </summary>
		[Serializable()]
		class extensionBase
		{
#pragma warning disable 109
			public new virtual DateTime DefaultDTS
			{
				get { return DateTime.Now; }
			}
#pragma warning restore 109
#pragma warning disable 109
			public new virtual string DefaultUserID
			{
				get { return ObvolorSettings.UserID; }
			}
#pragma warning restore 109

            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
            public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules)
            {
            }
		}
		#endregion
		#region FigureExtension
		/// <summary>
		/// Adds nothing of its own, so every hook uses the extensionBase defaults.
		/// </summary>
		[Serializable()]
		class FigureExtension : extensionBase
		{
		}
		#endregion
		/// <summary>
		/// Field initializers run before any base-class constructor, so this is already set when
		/// base-class code calls the rule-adding hooks.
		/// </summary>
		FigureExtension _FigureExtension = new FigureExtension();
	}
}

/*
 * Models the figures attached to an image as a CSLA child collection, where each item links a
 * Figure record to an ROFst record and carries read-only ROFst columns from the same query row. An
 * ROImageFigures list is filled from a reader supplied by its parent, or through the data portal
 * by image ID, which runs the getFiguresByImageID stored procedure and builds one child per row.
 * Saving is driven by the parent ROImage calling Update on the list, which deletes removed
 * children and then inserts new ones or updates existing ones, each using the SqlConnection the
 * caller stored in ApplicationContext.LocalContext under "cn". Dirty, valid and broken-rule checks
 * walk from the list into each child and on into its ROFst, passing a visited list to stop cycles.
 * Type converters and a custom type descriptor let a property grid show the list as one expandable
 * entry per figure.
 */
using System;
using System.Security;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Csla;
using ApplicationContext = Csla.ApplicationContext;
using Csla.Data;
using Csla.Validation;
using Microsoft.Win32.SafeHandles;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;
using System.Collections.Generic;
using System.Reflection;
namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Shows an ROImage as its own ToString text when a designer asks for a string; every other
	/// conversion falls back to the expandable converter.
	/// </summary>
	class ROImageConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ROImage)
			{
				return ((ROImage)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}

	/// <summary>
	/// One figure row holds the FigureID and ROFstID keys plus Config, DTS and UserID, with the
	/// ROFst_ fields copied from the fetched row and exposed read-only; each related object is
	/// loaded from its ID on first read.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ROImageFigureConverter))]
	public class ROImageFigure : BusinessBase<ROImageFigure>,IVEHasBrokenRules, IDisposable
	{
		private int _FigureID = 0; 
		private Figure _MyFigure;
		private int _ROFstID = 0; 
		private ROFst _MyROFst;
		private string _ErrorMessage = String.Empty;
		private string _Config = string.Empty; 
		private DateTime _DTS = new DateTime();
		private string _UserID = string.Empty; 
		/// <summary>
		/// Row version bytes: eight bytes are read into this preset buffer on fetch, and Insert and
		/// Update replace it with what Figure.Add or Figure.Update returns.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		private int _ROFst_RODbID = 0;
		private byte[] _ROFst_ROLookup; 
		private string _ROFst_Config = string.Empty; 
		private DateTime _ROFst_DTS = new DateTime();
		private string _ROFst_UserID = string.Empty; 
		
	public string ErrorMessage
	        {
	            get {return _ErrorMessage;}
	        }

		#region Pseudo Parent Property
		[DataObjectField(true, true)]
		public int FigureID
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("FigureID", true); 
                        // Once the Figure object is loaded its ID wins, so a change to that
                        // object's ID is reflected here.
                        if (_MyFigure != null) _FigureID = _MyFigure.FigureID; 
				return _FigureID; 
			}
		}

      [DataObjectField(true, true)]
      public Figure MyFigure
      {
         [System.Runtime.CompilerServices.MethodImplAttribute (
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get 
         { 
            CanReadProperty ("MyFigure", true); 
            // Loads the Figure on first read only when an ID is known; with an ID of zero the
            // property stays null.
            if (_MyFigure == null && _FigureID != 0) 
               _MyFigure = Figure.Get (_FigureID);

            return _MyFigure;
         }
      }
		#endregion 

		#region Parent Properties
		public int ROFstID
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFstID", true); 
                        if (_MyROFst != null) _ROFstID = _MyROFst.ROFstID; 
				return _ROFstID; 
			}
		}

      public ROFst MyROFst
      {
         [System.Runtime.CompilerServices.MethodImplAttribute (
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get 
         { 
            CanReadProperty ("MyROFst", true); 
            // Loads the ROFst lazily the same way; with ROFstID zero and no object set it returns
            // null.
            if (_MyROFst == null && _ROFstID != 0) 
               _MyROFst = ROFst.Get (_ROFstID);

            return _MyROFst;
         }
         [System.Runtime.CompilerServices.MethodImplAttribute (
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         set
         { 
            CanWriteProperty ("MyROFst", true); 
            if (_MyROFst != value)
            {
               _MyROFst = value; 
               // Keeps the ID in step with the object so ROFstID and MyROFstRequired agree;
               // PropertyHasChanged then marks the item dirty and reruns its rules.
               _ROFstID = value.ROFstID;
               PropertyHasChanged();
            }
         }
      }
		#endregion

		#region Properties

		public string Config 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("Config", true); 
				return _Config; 
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { 
				CanWriteProperty("Config", true);
	                        // Null is stored as an empty string, so the equality check and the
	                        // length rule never see null.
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
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("DTS", true); 
				return _DTS; 
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { 
				CanWriteProperty("DTS", true);
		              if (_DTS != value)
			      { 
					_DTS = value;
					PropertyHasChanged();
				}
			}
		}

		public string UserID 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("UserID", true); 
				return _UserID; 
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { 
				CanWriteProperty("UserID", true);
	                        if (value == null) value = string.Empty;
		              if (_UserID != value)
			      { 
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}

		public int ROFst_RODbID 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFst_RODbID", true); 
				return _ROFst_RODbID; 
			}
		}
		public byte[] ROFst_ROLookup
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFst_ROLookup", true); 
				return _ROFst_ROLookup; 
			}
		}
		public string ROFst_Config
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFst_Config", true); 
				return _ROFst_Config; 
			}
		}
		public DateTime ROFst_DTS
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFst_DTS", true); 
				return _ROFst_DTS; 
			}
		}
		public string ROFst_UserID
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { 
				CanReadProperty("ROFst_UserID", true); 
				return _ROFst_UserID; 
			}
		}
	#endregion

      // Any non-null value that uniquely IDentifies an instance
      // for tracking business object instances in memory
      protected override object GetIdValue ()
      {
         // Each instance gets its own number from the static counter, so two items with the same
         // FigureID are still tracked as different objects.
         return MyROImageFigureUnique;
      }

      #region IsDirty, IsValid, Brokenrules
		public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				// Beyond its own fields, the item counts as dirty when its loaded ROFst reports
				// dirty through IsDirtyList.
				return IsDirtyList(new List<object>());
			}
		}

		public bool IsDirtyList (List<object> list)
		{
			// The list records objects already visited; meeting this item again returns only its
			// own state, which stops an endless loop if the ROFst graph leads back here.
			if (base.IsDirty || list.Contains(this)) return base.IsDirty;
			list.Add(this);
        		return (base.IsDirty || (_MyROFst != null && _MyROFst.IsDirtyList(list)));
		}

		public override bool IsValid
		{
			get
			{
				return IsValidList(new List<object>());
			}
		}

		public bool IsValidList (List<object> list)
		{
			// A new item that has not been edited counts as valid even while rules are broken; on
			// a revisit only this item is checked.
			if (list.Contains(this)) return (base.IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			// Otherwise a loaded ROFst must also be valid under the same visited list.
			return ((base.IsNew && !IsDirty) || base.IsValid) &&
				(_MyROFst == null || _MyROFst.IsValidList(list));
		}

		[NonSerialized]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				// The flag blocks re-entry while the ROFst is being asked, so a chain that comes
				// back to this item yields null instead of recursing.
				if (_CheckingBrokenRules) return null;
				// This item's own broken rules take priority over those of the related ROFst.
				if (this.BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules b = null;

		                  // Only a loaded ROFst is checked; one known just by its ID is not
		                  // fetched for this.
		                  if (_MyROFst != null && (b = _MyROFst.HasBrokenRules) != null) return b;
					return b;
				}
				finally
				{
					// Cleared in finally so an exception from the ROFst check cannot leave the
					// item stuck returning null.
					_CheckingBrokenRules = false;
				}
			}
		}

		public BrokenRulesCollection BrokenRules
		{
         	get 
			{
				IVEHasBrokenRules b = HasBrokenRules;
				// Returns this item's collection when it is the holder, the ROFst's collection
				// when that is the holder, or null when no rules are broken.
				return Equals(b) ? BrokenRulesCollection : (b != null ? b.BrokenRules : null);
			}
		}
		
		/// <summary>
		/// Registers the ROFst requirement, a Config length limit, and a required UserID of at most
		/// 100 characters; the constructors call CheckRules, so these rules apply from creation.
		/// </summary>
		protected override void AddBusinessRules ()
		{           		ValidationRules.AddRule<ROImageFigure>(MyROFstRequired, "MyROFst");
		ValidationRules.AddRule (CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs ("Config", 1073741823));
		ValidationRules.AddRule (CommonRules.StringRequired, "UserID");
		ValidationRules.AddRule (CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs ("UserID", 100));

		}

		private static bool MyROFstRequired(ROImageFigure target, RuleArgs e)
		{
			// Passes when either the ID or the object is set, so a fetched row holding only
			// ROFstID and a new item holding only an ROFst both satisfy it.
			if (target._ROFstID == 0 && target._MyROFst == null)
			{ 
				e.Description = "Required";
				return false;
			}
			return true;
		}

		#endregion

		#region AuthorizationRules
      protected override void AddAuthorizationRules ()
      {
      }
      /// <summary>
      /// All four static permission checks return true, so no caller is refused add, get, delete or
      /// edit.
      /// </summary>
      public static bool CanAddObject ()
      {
      	return true;
      }

      public static bool CanGetObject ()
      {
      	return true;
      }

      public static bool CanDeleteObject ()
      {
      	return true;
      }

      public static bool CanEditObject ()
      {
      	return true;
      }
		#endregion 

		#region EditLevel
		public int CurrentEditLevel
		{
			get { return base.EditLevel; }
		}
		#endregion

		#region DebugSupport
		/// <summary>
		/// Taken from the static counter when the instance is built: the first item gets 1, the
		/// second 2, and so on.
		/// </summary>
		private int _MyROImageFigureUnique = ROImageFigureUnique;
		private static int _ROImageFigureUnique = 0;
		private static int ROImageFigureUnique
		{
			// The += in the getter means every read returns a new value, so reading it is what
			// advances the counter.
			get { return _ROImageFigureUnique += 1; }
		}
		public int MyROImageFigureUnique
		{
			get { return _MyROImageFigureUnique; }
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Used by ROImageFigures.Add to build a new child already linked to the given ROFst.
		/// </summary>
		internal static ROImageFigure New(ROFst myROFst)
		{
            return new ROImageFigure(myROFst);
		}

		internal static ROImageFigure Get(SafeDataReader dr)
		{
			return new ROImageFigure(dr);
		}

	      private bool _Disposed = false;
	      /// <summary>
	      /// Records the running creation count at construction; the first instance stores 1.
	      /// </summary>
	      private int _CountWhenCreated = IncrementCountCreated;
	      private ROImageFigureExtension _ROImageFigureExtension = new ROImageFigureExtension();

		/// <summary>
		/// Builds a new child with no ROFst; because CheckRules runs here, MyROFstRequired fails
		/// until MyROFst is set.
		/// </summary>
		public ROImageFigure() 
		{
			MarkAsChild();
			// Takes an ID from Figure.NextFigureID; Insert passes _FigureID by reference, so the
			// value Figure.Add writes back replaces it.
			_FigureID = Figure.NextFigureID;
			// Defaults come from the extension: the current local time and the user ID held in
			// ObvolorSettings.
			_DTS = _ROImageFigureExtension.DefaultDTS;
			_UserID = _ROImageFigureExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}

      private ROImageFigure(ROFst myROFst)
      {
         MarkAsChild();
			_FigureID = Figure.NextFigureID;
			_DTS = _ROImageFigureExtension.DefaultDTS;
			_UserID = _ROImageFigureExtension.DefaultUserID;
         _MyROFst = myROFst;
		ValidationRules.CheckRules();
      }

		/// <summary>
		/// Builds an existing child from the reader's current row; Fetch marks it old, so it starts
		/// clean and not new.
		/// </summary>
		internal ROImageFigure(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}

      #region SupportMethods
      private static int IncrementCountCreated
      {
      	get { return ++_CountCreated; }
      }

      public static int CountCreated
      {
      	get { return _CountCreated; }
      }

      public static int CountNotDisposed
      {
      	// Instances not yet disposed; for example, 5 created and 3 disposed gives 2.
      	get { return _CountCreated - _CountDisposed; }
      }

      public static int CountNotFinalized
      {
      	get { return _CountCreated - _CountFinalized; }
      }

      private static int _CountCreated = 0;
      private static int _CountDisposed = 0;
      private static int _CountFinalized = 0;

      ~ROImageFigure()
      {
      	// The finalizer only counts, and Dispose does not suppress finalization, so disposed items
      	// are counted here too.
      	_CountFinalized++;
      }

      public void Dispose()
      {
            // A repeated Dispose call returns early, so the disposed count rises once per
            // instance.
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
      }
      #endregion

		#endregion // Factory Methods

		#region Extensibility Method Calls

        /// <summary>
        /// Supplies the default DTS and UserID, plus empty authorization and validation hooks that
        /// a subclass could override.
        /// </summary>
        [Serializable()]
        private class extensionBase
        {
            public virtual DateTime DefaultDTS
            {
                get { return DateTime.Now; }
            }
            public virtual string DefaultUserID
            {
                get { return ObvolorSettings.UserID; }
            }
            #region AuthorizationRules
            public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules)
            {
            }
            #endregion
            #region ValidationRules
            public virtual void AddValidationRules(ValidationRules rules)
            {
            }
            public virtual void AddInstanceValidationRules(ValidationRules rules)
            {
            }
            #endregion
        }
        /// <summary>
        /// Adds nothing, so the defaults of extensionBase apply.
        /// </summary>
        [Serializable()]
        private class ROImageFigureExtension : extensionBase
        {
        }

		#endregion

		#region Data Access

		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImageFigure.FetchDR", this.GetHashCode());
			// Value properties
			try
			{
				_FigureID = dr.GetInt32("FigureID");
				_ROFstID = dr.GetInt32("ROFstID");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies at most eight bytes from the LastChanged column into the existing buffer.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_ROFst_RODbID = dr.GetInt32("ROFst_RODbID");
				_ROFst_ROLookup = (byte[])dr.GetValue("ROFst_ROLookup");
				_ROFst_Config = dr.GetString("ROFst_Config");
				_ROFst_DTS = dr.GetDateTime("ROFst_DTS");
				_ROFst_UserID = dr.GetString("ROFst_UserID");
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImageFigure.FetchDR", ex);
				// Any read failure is logged and rethrown wrapped in a DbCslaException, and
				// MarkOld is then never reached.
				throw new DbCslaException("ROImageFigure.Fetch", ex);
			}
			// MarkOld flags the item as existing and clean, so the next save goes to Update rather
			// than Insert.
			MarkOld();
		}

		// called from ROImage
		internal void Insert(ROImage myROImage)
		{
			// Clean items are skipped, so no database call is made for them.
			if (!IsDirty) return;
			// The caller must have stored a SqlConnection in LocalContext under "cn"; this method
			// neither creates nor disposes it.
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// Figure.Add receives the ROFst object and the parent image, writes the new ID back
			// into _FigureID, and returns the row version kept in _LastChanged.
			_LastChanged = Figure.Add(cn, ref _FigureID, _MyROFst, myROImage, _Config, _DTS, _UserID);
			MarkOld();
		}
      private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		// called from ROImage
		internal void Update(ROImage myROImage)
		{
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// Unlike Insert, this passes plain IDs (ROFstID and the parent's ImageID) together
			// with the current row version.
			_LastChanged = Figure.Update(cn, ref _FigureID, ROFstID, myROImage.ImageID, _Config, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}

		// called from ROImage
		internal void DeleteSelf(ROImage myROImage)
		{
			if (!IsDirty) return;
			// An item that was added and removed before any save has no row, so nothing is
			// deleted.
			if (IsNew) return; // was added/removed without updating
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Figure.Remove(cn, _FigureID );
			// After its row is removed the item is treated as unsaved again.
			MarkNew();
		}

		#endregion

	}

	/// <summary>
	/// Shows an ROImageFigure as its ToString text in designers.
	/// </summary>
	class ROImageFigureConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ROImageFigure)
			{
				return ((ROImageFigure)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}

	[Serializable()]
	[TypeConverter(typeof(ROImageFiguresConverter))]
	public class ROImageFigures : BusinessListBase<ROImageFigures, ROImageFigure>,ICustomTypeDescriptor, IVEHasBrokenRules, IDisposable
	{
		private string _ErrorMessage = String.Empty;
		
		#region Basic Properties
	public string ErrorMessage
	{
            get {return _ErrorMessage;}
	}
		#endregion
		#region Child Access

		/// <summary>
		/// A linear search by FigureID that returns the first match, or null when the figure is not
		/// in the list.
		/// </summary>
		public ROImageFigure this[Figure myFigure]
		{
			get 
			{
				foreach (ROImageFigure item in this) 
					if (item.FigureID == myFigure.FigureID)return item;
				return null;
			}
		}

		#endregion

		#region Parent Access

      public IList<ROImageFigure> Items
      {
         // Exposes the underlying child list directly, so callers can reach items without going
         // through Add or Remove.
         get { return base.Items; }
      }

		#endregion // ParentAccess

		#region Collection Lookup Methods

		public ROImageFigure GetItem(Figure myFigure)
		{
			foreach (ROImageFigure item in this) 
				if (item.FigureID == myFigure.FigureID)
					return item;
			return null;
		}

		#endregion

		#region Collection Support Methods

		/// <summary>
		/// Adds a new object to the collection and creates it in the database.
		/// </summary>
		public ROImageFigure Add(ROFst myROFst)
		{
			// Duplicates are judged by ROFstID, so one list cannot hold two figures for the same
			// ROFst; a repeat throws InvalidOperationException.
			if (!Contains(myROFst))
			{
				ROImageFigure item = ROImageFigure.New(myROFst);
		            base.Add(item);
		            return item;
			}
			throw new InvalidOperationException("figure already exists");
		}

		public void Remove(Figure myFigure)
		{
			foreach (ROImageFigure item in this) 
            {
               if (item.FigureID == myFigure.FigureID)
               {
                  // The loop breaks right after Remove because changing the list while enumerating
                  // it would invalidate the enumerator; only the first match is removed.
                  Remove(item);
                  break;
               }
            }
		}

		public bool Contains(Figure myFigure)
		{
			foreach (ROImageFigure item in this) 
				if (item.FigureID == myFigure.FigureID)
                        return true;
			return false;
		}

		/// <summary>
		/// Searches items that were removed and are waiting in DeletedList to be deleted on the
		/// next save.
		/// </summary>
		public bool ContainsDeleted(Figure myFigure)
		{
			foreach (ROImageFigure item in DeletedList)
				if (item.FigureID == myFigure.FigureID)
					return true;
			return false;
		}
		public bool IsDirtyList (List<object> list)
		{
			// A removed child that exists in the database makes the list dirty, since saving must
			// delete its row; removed new children do not count.
			foreach (ROImageFigure item in DeletedList)
			{
				if(!item.IsNew) return true;
			}
			foreach (ROImageFigure item in this)
			{
				// Otherwise the list is dirty as soon as one child, or that child's ROFst, reports
				// dirty.
				if (item.IsDirtyList(list)) return true;
			}
			return false; 
		}

		public override bool IsValid
		{
			get
			{
				return IsValidList(new List<object>());
			}
		}

		public bool IsValidList (List<object> list)
		{
			// Stops at the first invalid child; an empty list is valid.
			foreach (ROImageFigure item in this)
			{
				if (!item.IsValidList(list))
				{
					return false;
				}
			}
			return true; 
		}
		public bool Contains(ROFst myROFst)
		{
			foreach (ROImageFigure item in this) 
				if (item.ROFstID == myROFst.ROFstID)
                        return true;
			return false;
		}

		public bool ContainsDeleted(ROFst myROFst)
		{
			foreach (ROImageFigure item in DeletedList)
				if (item.ROFstID == myROFst.ROFstID)
					return true;
			return false;
		}
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				IVEHasBrokenRules b = null;
				// Returns the holder from the first child with broken rules, in list order, or
				// null when none has any.
				foreach (ROImageFigure item in this) 
					if ((b = item.HasBrokenRules) != null) return b;
				return b;
			}
		}

		public BrokenRulesCollection BrokenRules
		{
         		get
			{
				IVEHasBrokenRules b = HasBrokenRules;
				return b != null ? b.BrokenRules : null;
			}
		}
		
		#endregion

		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
      private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      private bool _Disposed = false;
      private int _CountWhenCreated = IncrementCountCreated;

		#region DataPortal Suport
		/// <summary>
		/// Carries the image ID through DataPortal.Fetch so the data portal runs
		/// DataPortal_Fetch(ImageIDCriteria).
		/// </summary>
		[Serializable()]
		private class ImageIDCriteria
		{
			private int _ImageID;
			public ImageIDCriteria(int imageID)
			{
				_ImageID = imageID;
			}
			public int ImageID
			{
				set { _ImageID = value; }
				get { return _ImageID; }
			}
		}

		#endregion

		#region Factory Methods
		/// <summary>
		/// Private, so lists are made only through New, Get or GetByImageID, and each is marked as
		/// a child of its parent.
		/// </summary>
		private ROImageFigures() 
		{
			MarkAsChild();
		}


		internal static ROImageFigures New()
		{
			return new ROImageFigures();
		}

		internal static ROImageFigures Get(SafeDataReader dr)
		{
			return new ROImageFigures(dr);
		}

		public static ROImageFigures GetByImageID(int imageID)
		{
			try
			{
				// Runs DataPortal_Fetch below; any failure comes back wrapped in a
				// DbCslaException.
				return DataPortal.Fetch<ROImageFigures>(new ImageIDCriteria(imageID));
			}
			catch (Exception ex)
			{
				throw new DbCslaException("Error on ROImageFigures.GetByImageID", ex);
			}
		}

      internal ROImageFigures(SafeDataReader dr)
      {
         MarkAsChild();
         Fetch(dr);
      }
      #region SupportMethods
      private static int IncrementCountCreated
      {
      	get { return ++_CountCreated; }
      }

      public static int CountCreated
      {
      	get { return _CountCreated; }
      }

      public static int CountNotDisposed
      {
      	get { return _CountCreated - _CountDisposed; }
      }

      public static int CountNotFinalized
      {
      	get { return _CountCreated - _CountFinalized; }
      }

      ~ROImageFigures()
      {
      	_CountFinalized++;
      }

      public void Dispose()
      {
            if (_Disposed) return;
            _CountDisposed++;
            _Disposed = true;
      }
      #endregion

		#endregion // Factory Methods

		#region Data Access

		private void Fetch(SafeDataReader dr)
		{
			 // List-changed events are off while rows are added, so bound controls are not
			 // notified once per row; they are turned back on after the last row.
			 RaiseListChangedEvents = false;
			while (dr.Read())
			{
				// Reads until the reader is exhausted, and each row becomes an existing, clean
				// child.
				Add(ROImageFigure.Get(dr));
			}
			RaiseListChangedEvents = true;
		}

		private void DataPortal_Fetch(ImageIDCriteria criteria)
		{
			RaiseListChangedEvents = false;
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ROImageFigures.DataPortal_FetchImageID", this.GetHashCode());
				try
				{
				// The connection comes from Database.WELDAZA_SqlConnection and is disposed by the
				// using block when the fetch ends.
				using (SqlConnection cn = Database.WELDAZA_SqlConnection)
				{
					using (SqlCommand cm = cn.CreateCommand())
					{
						cm.CommandType = CommandType.StoredProcedure;
						cm.CommandText = "getFiguresByImageID";
						// The stored procedure receives the criteria's image ID as @ImageID and
						// runs under Database.DefaultTimeout.
						cm.Parameters.AddWithValue("@ImageID", criteria.ImageID);
						cm.CommandTimeout = Database.DefaultTimeout;

						using (SafeDataReader dr =
							new SafeDataReader(cm.ExecuteReader()))
						{
							while (dr.Read())
							{
								Add(new ROImageFigure(dr));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ROImageFigures.DataPortal_FetchImageID", ex);
				throw new DbCslaException("ROImageFigures.DataPortal_Fetch", ex);
			}
			RaiseListChangedEvents = true;
		}

		// called from ROImage
		internal void Update(ROImage rOImage)
		{
			RaiseListChangedEvents = false;
         try {
		    ROImageFigure item;
			// Deleted children are handled first, and each removes its row only if it is dirty and
			// not new.
			foreach (ROImageFigure ftrItem in DeletedList)
			{
		          item = ftrItem;
				item.DeleteSelf(rOImage);
			}
			// Clearing afterwards keeps the same rows from being removed again on a later save.
			DeletedList.Clear();

			foreach (ROImageFigure ftrItem in this)
			{
					item = ftrItem;
				// New children are inserted and existing ones updated; both calls skip clean
				// items.
				if (item.IsNew)
					item.Insert(rOImage);
				else
					item.Update(rOImage);
			}
		}
		finally
		{
			// Events are restored in finally, even when a database call throws.
			RaiseListChangedEvents = true;
		}
			}

		#endregion

	/// <summary>
	/// These ICustomTypeDescriptor members hand off to TypeDescriptor with noCustomTypeDesc set to
	/// true, which stops the call from coming back into this descriptor; the property methods are
	/// the exception.
	/// </summary>
	public string GetClassName()
	{
	    return TypeDescriptor.GetClassName(this, true);
	}
	
	public AttributeCollection GetAttributes()
	{
	    return TypeDescriptor.GetAttributes(this, true);
	}
	
	public string GetComponentName()
	{
	    return TypeDescriptor.GetComponentName(this, true);
	}
	
	public TypeConverter GetConverter()
	{
	    return TypeDescriptor.GetConverter(this, true);
	}
	
	public EventDescriptor GetDefaultEvent()
	{
	    return TypeDescriptor.GetDefaultEvent(this, true);
	}
	
	public PropertyDescriptor GetDefaultProperty()
	{
	    return TypeDescriptor.GetDefaultProperty(this, true);
	}
	
	public object GetEditor(Type editorBaseType)
	{
	    return TypeDescriptor.GetEditor(this, editorBaseType, true);
	}
	
	public EventDescriptorCollection GetEvents(Attribute[] attributes)
	{
	    return TypeDescriptor.GetEvents(this, attributes, true);
	}
	
	public EventDescriptorCollection GetEvents()
	{
	    return TypeDescriptor.GetEvents(this, true);
	}
      public object GetPropertyOwner(PropertyDescriptor pd)
      {
          return this;
      }
	/// <summary>
	/// The attribute filter is ignored, and the same per-item descriptors are returned.
	/// </summary>
	public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
	{
	    	return this.GetProperties();
	}
	
	/// <summary>
	/// Builds one descriptor per item index, so a property grid shows each figure as its own row;
	/// three items give descriptors for indexes 0, 1 and 2.
	/// </summary>
	public PropertyDescriptorCollection GetProperties()
	{
	    // create a collection object to hold property descriptors
	    PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);
	    // iterate the items list
	    for (int i = 0; i < Items.Count ; i++)
	    {
	        // create a property descriptor for the item and add to the property descriptor collection
	      ROImageFiguresPropertyDescriptor pd = new ROImageFiguresPropertyDescriptor(this, i);
	      pds.Add(pd);
	    }
	    // return the property descriptor collection
	    return pds;
	}   }


	/// <summary>
	/// Describes one list slot; the base keeps the collection and index, and Item casts the base's
	/// _Item to ROImageFigure.
	/// </summary>
	public class ROImageFiguresPropertyDescriptor : obvolorListPropertyDescriptor
	{
	    private ROImageFigure Item
	    {
	        get { return (ROImageFigure)_Item; }
	    }

	    public ROImageFiguresPropertyDescriptor(ROImageFigures collection, int index) : base(collection, index) { }
	}

	class ROImageFiguresConverter : ExpandableObjectConverter
	{
	    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
	    {
	        if (destType == typeof(string) && value is ROImageFigures)
	        {
	            // Displays the list by its count, so three items show as "3 Figures".
	            return ((ROImageFigures)value).Items.Count.ToString() + " Figures";
	        }
	        return base.ConvertTo(context, culture, value, destType);
	    }
	}
}

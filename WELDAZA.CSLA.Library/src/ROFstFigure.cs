/*
 * Defines a CSLA child business object for one figure row of an ROFst, with its image details
 * copied from the same row. It is either loaded from a data-reader row by Fetch or created by New
 * around an ROImage. The parent list later calls Insert, Update or DeleteSelf, each of which reads
 * the open SqlConnection stored under "cn" in Csla.ApplicationContext.LocalContext. The dirty,
 * valid and broken-rule checks also look into the attached ROImage, and static counters track how
 * many instances are created, disposed and finalized.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using log4net;
using log4net.Config;
using System.Reflection;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	///ROFstFigure Business Object.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ROFstFigureConverter))]
	public class ROFstFigure : BusinessBase<ROFstFigure>, IVEHasBrokenRules,IDisposable
	{
		#region Business Properties and Methods
		#region vIsDirty
		private string _ErrorMessage = string.Empty;
	    public string ErrorMessage
		{
			get
			{
				return _ErrorMessage;
			}
		}
		private int _FigureID;
		[System.ComponentModel.DataObjectField(true, true)]
        public int FigureID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// AddAuthorizationRules registers nothing, so this check passes; the true argument
				// makes CSLA throw on a denied read instead of returning false.
				CanReadProperty("FigureID", true);
				// Once the Figure is loaded, its FigureID takes precedence and is copied into
				// _FigureID, so the two cannot drift apart.
				if (_MyFigure!= null)
					_FigureID = _MyFigure.FigureID;
				return _FigureID;
			}
		}
		#region MyFigure
		private Figure _MyFigure;
		[System.ComponentModel.DataObjectField(true, true)]
		public Figure MyFigure
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyFigure", true);
				// Lazy load: Figure.Get runs only on first access and only when an ID is known;
				// with a zero ID this returns null.
				if (_MyFigure == null && _FigureID != 0)
					_MyFigure = Figure.Get(_FigureID);
				return _MyFigure;
			}
		}
		#endregion
		
		private int _ImageID;
		public int ImageID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ImageID", true);
				// A loaded image's ID wins over the stored one, so after the MyROImage setter this
				// always matches the image object.
				if (_MyROImage != null)
					_ImageID = _MyROImage.ImageID;
				return _ImageID;
			}
		}
		#region MyROImage
		private ROImage _MyROImage;
		public ROImage MyROImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyROImage", true);
				// Same lazy pattern as MyFigure: ROImage.Get is called once, and only for a
				// nonzero _ImageID.
				if (_MyROImage == null && _ImageID != 0)
					_MyROImage = ROImage.Get(_ImageID);
				return _MyROImage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyROImage", true);
				// This compares references, so assigning the same instance again raises no change.
				// A new image also overwrites _ImageID, which keeps MyROImageRequired and the
				// ImageID getter consistent.
				if (_MyROImage != value)
				{
					_MyROImage = value;
					_ImageID = value.ImageID;
					PropertyHasChanged();
				}
			}
		}
		#endregion
		
		private string _Config = string.Empty;
		public string Config
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Config", true);
				return _Config;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("Config", true);
				// Null is normalized to empty, so Config is never null and switching between null
				// and "" does not mark the object dirty.
				if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}
		
		/// <summary>
		/// Until a constructor or Fetch sets it, this holds DateTime.MinValue, the value of new
		/// DateTime().
		/// </summary>
		private DateTime _DTS = new DateTime();
		public DateTime DTS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("DTS", true);
				return _DTS;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
		public string UserID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("UserID", true);
				return _UserID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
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
		
		/// <summary>
		/// The 8-byte row value is filled by Fetch, passed by ref to Figure.Update, and replaced by
		/// whatever Figure.Add or Figure.Update returns.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		
		/// <summary>
		/// These ROImage_ fields are read-only snapshots filled only by Fetch. They are not
		/// refreshed when MyROImage changes, so they show the row as it was loaded.
		/// </summary>
		private int _ROImage_RODbID = 0;
		public int ROImage_RODbID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_RODbID", true);
				return _ROImage_RODbID;
			}
		}
		
		private string _ROImage_FileName = string.Empty;
		public string ROImage_FileName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_FileName", true);
				return _ROImage_FileName;
			}
		}
		
		/// <summary>
		/// This stays null for objects built by a constructor rather than fetched.
		/// </summary>
		private byte[] _ROImage_Content = null;
		public byte[] ROImage_Content
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_Content", true);
				return _ROImage_Content;
			}
		}
		
		private string _ROImage_Config = string.Empty;
		public string ROImage_Config
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_Config", true);
				return _ROImage_Config;
			}
		}
		
		private DateTime _ROImage_DTS = new DateTime();
		public DateTime ROImage_DTS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_DTS", true);
				return _ROImage_DTS;
			}
		}
		
		private string _ROImage_UserID = string.Empty;
		public string ROImage_UserID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ROImage_UserID", true);
				return _ROImage_UserID;
			}
		}
		
		
		/// <summary>
		/// CSLA identity is the per-instance counter, not FigureID, so two objects for the same
		/// figure are still distinct in lists and equality checks.
		/// </summary>
		protected override object GetIdValue()
		{
			return MyROFstFigureUnique;
		}
		/// <summary>
		/// This is a re-entrancy guard for HasBrokenRules. It is excluded from serialization, so a
		/// copied object always starts with false.
		/// </summary>
		[NonSerialized()]
		private bool _CheckingBrokenRules = false;
		
		
		
        public override bool IsDirty
		{
			get
			{
				if (base.IsDirty) return true;
				else return IsDirtyList(new System.Collections.Generic.List<object>());
			}
		}
		
		/// <summary>
		/// The list records objects already visited. If this object is dirty, or has already been
		/// visited, it returns its own flag without recursing, which stops endless loops when the
		/// image's graph leads back here. Otherwise it adds itself and then asks the image.
		/// </summary>
		public bool IsDirtyList(System.Collections.Generic.List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			else
			{
				list.Add(this);
				return base.IsDirty ||
					(_MyROImage != null && _MyROImage.IsDirtyList(list));
			}
		}
		#endregion
		#region vIsValid
		public override bool IsValid
		{
			get
			{
				return IsValidList(list: new System.Collections.Generic.List<object>());
			}
		}
		
		/// <summary>
		/// &amp;&amp; binds tighter than ||, so a new object that is not dirty counts as valid
		/// whatever its own rules say. A revisited object answers for itself only, and otherwise
		/// the image must be valid too.
		/// </summary>
		public bool IsValidList(System.Collections.Generic.List<object> list)
		{
			if (list.Contains(this))
				return IsNew && !IsDirty || base.IsValid;
			else
			{
				list.Add(this);
				return (IsNew && !IsDirty || base.IsValid) && 
					(_MyROImage == null || _MyROImage.IsValidList(list));
			}
		}
		#endregion
		#region Infrastructure
		/// <summary>
		/// This returns the first object with broken rules: this object first, then the image.
		/// While the image is being checked the flag makes a recursive call back into this object
		/// return null, and finally clears the flag even if the image throws.
		/// </summary>
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if (BrokenRulesCollection.Count > 0) return this;
				if (_MyROImage != null)
				{
					IVEHasBrokenRules brokenRuleschild = null;
					try
					{
						_CheckingBrokenRules = true;
						if ((brokenRuleschild = _MyROImage.HasBrokenRules) != null)
							return brokenRuleschild;
					}
					finally
					{
						_CheckingBrokenRules = false;
					}
				}
				return null;
			}
		}

		public Csla.Validation.BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules brokenRuleschild = this.HasBrokenRules;
				// If this object owns the broken rules it returns its own collection, otherwise
				// the child's; it returns null when nothing is broken.
				return ((Object)this).Equals(brokenRuleschild) ? this.BrokenRulesCollection : brokenRuleschild == null ? null : brokenRuleschild.BrokenRules;
			}
		}
		protected override void AddBusinessRules()
		{
			// UserID is required and limited to 100 characters. Config only gets a length cap.
			ValidationRules.AddRule<ROFstFigure>(MyROImageRequired, "MyROImage");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(Csla.Validation.CommonRules.StringMaxLength, new Csla.Validation.CommonRules.MaxLengthRuleArgs("UserID", 100));
		}
		/// <summary>
		/// The rule passes when either an image ID or an image object is present, so fetched rows
		/// with a nonzero ImageID pass without loading the image.
		/// </summary>
		private static bool MyROImageRequired(ROFstFigure target, Csla.Validation.RuleArgs e)
		{
			if (target._ImageID == 0 && target._MyROImage == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		
		
		
		protected override void AddAuthorizationRules()
		{
			
		}
		
		/// <summary>
		/// These static permission checks return true unconditionally.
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

		/// <summary>
		/// This exposes CSLA's protected EditLevel, the depth of nested BeginEdit calls.
		/// </summary>
		public int CurrentEditLevel { get
		{
			return EditLevel;
		}}
		
		private static int _ROFstFigureUnique = 0;
		private static int ROFstFigureUnique
		{
		    get
		    {
		        // Pre-increment, so the first instance receives 1.
		        return ++_ROFstFigureUnique;
		    }
		}
		
		/// <summary>
		/// A field initializer runs on every construction path before the constructor body, so each
		/// instance, fetched ones included, takes the next number.
		/// </summary>
		private int _MyROFstFigureUnique = ROFstFigureUnique;
		public int MyROFstFigureUnique
		{
			get
			{
				return _MyROFstFigureUnique;
			}
		}
		#endregion

		#region Factory Methods
		/// <summary>
        /// Creates a new ROFstFigure object.
		/// </summary>
		/// <returns>A reference to the created <see cref="ROFstFigure"/> object.</returns>
		internal static ROFstFigure New(ROImage myROImage)
		{
			return new ROFstFigure(myROImage);
		}
		
		/// <summary>
        /// Gets a ROFstFigure object from the data portal,
        /// based on a DataReader. This is a server-side call.
		/// </summary>
		/// <param name="dr">The datareader used to load the object's data.</param>
		/// <returns>A reference to the fetched <see cref="ROFstFigure"/> object.</returns>
		internal static ROFstFigure Get(SafeDataReader dr)
		{
			return new ROFstFigure(dr);
		}
		#endregion

		#region Constructor
		/// <summary>
		/// The field initializer for _ROFstFigureExtension has already run, so its defaults are
		/// available here. CheckRules runs last, so a figure created without an image starts with
		/// the "Required" rule broken.
		/// </summary>
		public ROFstFigure()
		{
				MarkAsChild();
				_FigureID = Figure.NextFigureID;
				
				
				
				_DTS = _ROFstFigureExtension.DefaultDTS;
				_UserID = _ROFstFigureExtension.DefaultUserID;
				
				ValidationRules.CheckRules();
		}
		/// <summary>
		/// The image is assigned before CheckRules, so MyROImageRequired passes for a non-null
		/// image. _ImageID is left at 0, but the ImageID getter reads it from the image.
		/// </summary>
		private ROFstFigure(ROImage myROImage)
		{
				MarkAsChild();
				_FigureID = Figure.NextFigureID;
				
				_DTS = _ROFstFigureExtension.DefaultDTS;
				_UserID = _ROFstFigureExtension.DefaultUserID;
				
				_MyROImage = myROImage;
				
				ValidationRules.CheckRules();
		}
		
		/// <summary>
		/// Used by Child Factory Methods to load an existing object.
		/// </summary>
		/// <param name="dr"></param>
		internal ROFstFigure(SafeDataReader dr)
		{
				// No CheckRules here: rules for fetched objects are evaluated only when properties
				// change.
				MarkAsChild();
				Fetch(dr);
		}
		#endregion
		#region Instrumentation
		private static int _CountCreated = 0;
		private static int IncrementCountCreated
		{
			get {
				return ++_CountCreated; }
		}

		/// <summary>
		/// The number of instances of this object that have been created.
		/// </summary>
		public static int CountCreated
		{
			get { return _CountCreated; }
		}


		private bool _Disposed = false;
		/// <summary>
		/// Every construction increments _CountCreated through this initializer, which is what
		/// CountNotDisposed and CountNotFinalized subtract from.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated;

		private static int _CountDisposed = 0;

		/// <summary>
		/// The number of instances of this object that have been disposed but not finalized.
		/// </summary>
		public static int CountNotDisposed
		{
			// Example: 10 created and 7 disposed gives 3.
			get { return CountCreated - _CountDisposed; }
		}

		private static int _CountFinalized = 0;

		/// <summary>
		/// The number of instances of this object that have been finalized.
		/// </summary>
		public static int CountNotFinalized
		{
			get { return CountCreated - _CountFinalized; }
		}

		/// <summary>
		/// The finalizer only counts; it releases nothing.
		/// </summary>
		~ROFstFigure()
		{
			_CountFinalized++;
		}
		/// <summary>
		/// Defaults come from virtual members. The nested subclass overrides none of them, so the
		/// base values are used: the current local time and the shared settings' UserID.
		/// </summary>
		private ROFstFigureExtension _ROFstFigureExtension = new ROFstFigureExtension();
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS
			{
				get { return DateTime.Now; }
			}
			public virtual string DefaultUserID
			{
				get { return Jaldalin.Base.Library.ObvolorSettings.UserID; }
			}
			public virtual void AddAuthorizationRules(AuthorizationRules rules)
			{
				
			}
			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules)
			{
				
			}
			public virtual void AddValidationRules(ValidationRules rules)
			{
				
			}
			public virtual void AddInstanceValidationRules(ValidationRules rules)
			{
				
			}
		}
		[Serializable()]
		private class ROFstFigureExtension : extensionBase
		{
		}
		/// <summary>
		/// Repeated calls are ignored, so each instance is counted once. Nothing else is released.
		/// </summary>
		public void Dispose()
		{
			if (_Disposed == true) return;
			_CountDisposed++;
			_Disposed = true;
		}
		
		#endregion
		#region Data Access
		
		/// <summary>
		/// Column names must match the result set. Any read or cast failure is logged and rethrown
		/// as DbCslaException, so MarkOld is reached only after a complete row.
		/// </summary>
		private void Fetch (SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled)
				_MyLog.DebugFormat("[{0}] ROFstFigure.FetchDR", this.GetHashCode());
				try {
			_FigureID = dr.GetInt32("FigureID");
			_ImageID = dr.GetInt32("ImageID");
			_Config = dr.GetString("Config");
			_DTS = dr.GetDateTime("DTS");
			_UserID = dr.GetString("UserID");
			// This copies exactly 8 bytes into the existing buffer.
			dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8); // 8 == arraysize uint64/timestamp
			_ROImage_RODbID = dr.GetInt32("ROImage_RODbID");
			_ROImage_FileName = dr.GetString("ROImage_FileName");
			_ROImage_Content = (byte[])dr.GetValue("ROImage_Content");
			_ROImage_Config = dr.GetString("ROImage_Config");
			_ROImage_DTS = dr.GetDateTime("ROImage_DTS");
			_ROImage_UserID = dr.GetString("ROImage_UserID");
					}
					catch (Exception ex)
					{
						if (_MyLog.IsErrorEnabled)
							_MyLog.Error("ROFstFigure.FetchDR", ex);
						throw new DbCslaException("ROFstFigure.Fetch", ex);
					}
			// MarkOld clears the new and dirty flags, so a fetched row is later saved through
			// Update instead of being inserted again.
			MarkOld();
		}

       
		/// <summary>
		/// Inserts a new ROFstFigure object in the database.
		/// </summary>
		internal void Insert(ROFst myROFst) // Called from ROFstFigures.Update
		{
			// A clean object is skipped. The caller must have stored an open SqlConnection under
			// "cn" before this runs. _FigureID goes by ref, so Figure.Add may replace the ID
			// assigned in the constructor.
			if (!this.IsDirty) return;
				SqlConnection myConnection = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
				
				_LastChanged = Figure.Add(myConnection, ref _FigureID, myROFst, _MyROImage, _Config, _DTS, _UserID);

				// The object is no longer new, so the next save takes the Update path.
				MarkOld();
		}
		
		/// <summary>
		/// Updates in the database all changes made to the ROFstFigure object.
		/// </summary>
		internal void Update(ROFst myROFst) // Called from ROFstFigures.Update
		{
			if (!this.IsDirty) return;
				SqlConnection myConnection = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
				
				// This passes the ImageID property rather than the field, so a loaded image's
				// current ID is used.
				_LastChanged = Figure.Update(myConnection, ref _FigureID, myROFst.ROFstID, ImageID, _Config, _DTS, _UserID, ref _LastChanged);

				MarkOld();
		}
		
		/// <summary>
		/// Self deletes the ROFstFigure object from database.
		/// </summary>
		internal void DeleteSelf(ROFst myROFst) // Called from ROFstFigures.Update
		{
			if (!this.IsDirty) return;
			// A new object has no database row to remove, so there is nothing to delete.
			if (IsNew) return;
			
				SqlConnection myConnection = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
				
				Figure.Remove(myConnection, _FigureID);

				// flag the object as deleted
				MarkNew();
		}
		#endregion

        #region Log4NET Logging
        /// <summary>
        /// The logger is keyed to the declaring type, resolved once per type.
        /// </summary>
        private static readonly ILog _MyLog = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
		#endregion
    }
	#region ROFstFigureConverter
	/// <summary>
	/// String conversion uses ROFstFigure.ToString; every other conversion goes to
	/// ExpandableObjectConverter, which lets property grids expand the object.
	/// </summary>
	internal class ROFstFigureConverter : System.ComponentModel.ExpandableObjectConverter 
	{ 
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			if (destType == typeof(string) && value is ROFstFigure) 
			{ 
				return ((ROFstFigure)value).ToString(); 
			} 
			return base.ConvertTo(context, culture, value, destType);
		}
	}
	#endregion
}

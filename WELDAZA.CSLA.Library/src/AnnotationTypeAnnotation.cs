/*
 * Represents one annotation as an editable child row of an annotation type. It holds the
 * annotation's item link, its text fields, a timestamp and a user, and loads them from one
 * data-reader row. It writes itself back through Annotation's static Add, Update and Remove, using
 * a connection the caller has put into the local context. The owning list calls Insert, Update or
 * DeleteSelf during its save. Dirtiness, validity and broken rules also follow the linked Item,
 * with a visited list or a flag that stops loops. Static counters track how many instances were
 * created, disposed and finalized.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Csla.Validation;
using Jaldalin.Base.Library;
namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Every constructor calls MarkAsChild, so in CSLA this object is saved through its parent list
	/// rather than on its own.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(AnnotationTypeAnnotationConverter))]
	public class AnnotationTypeAnnotation: BusinessBase<AnnotationTypeAnnotation>, IVEHasBrokenRules, IDisposable
	{
		#region	Errors
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		#endregion
		#region	Foreign Links
		/// <summary>
		/// The annotation link is kept in two forms: the ID comes from a row or from
		/// NextAnnotationID, and the object is loaded only when first asked for.
		/// </summary>
		private int _AnnotationID = 0;
		private Annotation _MyAnnotation = null;
		[DataObjectField(true, true)]
		public int AnnotationID
		{
			// The parameterless PropertyHasChanged used by the setters finds the property name
			// from the call stack, and NoInlining keeps these accessors as their own stack frames.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Passing true makes a denied read throw instead of returning false.
				CanReadProperty("AnnotationID", true);
				// Once the Annotation object is loaded, its ID takes precedence over the stored
				// field and is copied back into it.
				if (null!=_MyAnnotation) _AnnotationID = _MyAnnotation.AnnotationID;
				return _AnnotationID;
			}
		}
		[DataObjectField(true, true)]
		public Annotation MyAnnotation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyAnnotation", true);
				// Zero means no link, so no fetch is attempted, and null is returned.
				if (null==_MyAnnotation && 0!=_AnnotationID) _MyAnnotation = Annotation.Get(_AnnotationID);
				return _MyAnnotation;
			}
		}
		private int _ItemID = 0;
		private Item _MyItem = null;
		public int ItemID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("ItemID", true);
				// As with AnnotationID, a loaded Item supplies the ID and refreshes the field.
				if (null!=_MyItem) _ItemID = _MyItem.ItemID;
				return _ItemID;
			}
		}
		public Item MyItem
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItem", true);
				// The item is fetched by ID on first read and cached, so later reads make no
				// further calls.
				if (null==_MyItem && 0!=_ItemID) _MyItem = Item.Get(_ItemID);
				return _MyItem;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItem", true);
				// This is a reference comparison, so assigning the same object again neither marks
				// the object dirty nor reruns its rules.
				if (_MyItem != value)
				{
					_MyItem = value;
					// Keeps _ItemID in step with the object; assigning null sets it to 0, which
					// MyItemRequired then reports as Required.
					_ItemID = (null == value ? 0 : value.ItemID);
					// In CSLA this marks the object dirty, rechecks the rules for this property
					// and raises the change notification.
					PropertyHasChanged();
				}
			}
		}
		#endregion
		#region	Property Declarations
		private string _RtfText = string.Empty;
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
				// Null is stored as empty, so the field is never null, and setting null on an
				// empty value does not mark the object dirty.
				if (null == value) value = string.Empty;
				if (_RtfText != value)
				{
					_RtfText = value;
					PropertyHasChanged();
				}
			}
		}
		private string _SearchText = string.Empty;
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
				if (null == value) value = string.Empty;
				if (_SearchText != value)
				{
					_SearchText = value;
					PropertyHasChanged();
				}
			}
		}
		private string _Config = string.Empty;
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
				if (null == value) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}
		/// <summary>
		/// Holds the default DateTime until a constructor assigns DefaultDTS or Fetch reads the
		/// column.
		/// </summary>
		private DateTime _DTS = new DateTime();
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
				// DateTime is a value type, so there is no null to normalize and only a real
				// change marks the object dirty.
				if (_DTS != value)
				{
					_DTS = value;
					PropertyHasChanged();
				}
			}
		}
		private string _UserID = string.Empty;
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
				if (null == value) value = string.Empty;
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		/// <summary>
		/// An eight-byte buffer for the row's LastChanged column, filled by Fetch and replaced by
		/// the values that Annotation.Add and Annotation.Update return.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		#endregion
		#region	ReadOnly Properties
		/// <summary>
		/// These read-only copies of the linked item's columns are set only by Fetch, so objects
		/// built by a constructor keep the defaults shown.
		/// </summary>
		private int? _Item_PreviousID = null;
		public int? Item_PreviousID {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Item_PreviousID", true);
				return _Item_PreviousID;
			}
		}
		private int _Item_ContentID = 0;
		public int Item_ContentID {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Item_ContentID", true);
				return _Item_ContentID;
			}
		}
		private DateTime _Item_DTS = new DateTime();
		public DateTime Item_DTS {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Item_DTS", true);
				return _Item_DTS;
			}
		}
		private string _Item_UserID = string.Empty;
		public string Item_UserID {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("Item_UserID", true);
				return _Item_UserID;
			}
		}
		#endregion
		#region	Factory Methods

		/// <summary>
		/// Factory Method
		/// </summary>
		internal static AnnotationTypeAnnotation New(Item myItem)
		{
			// Used by the list's Add(Item) to create a new child linked to that item.
			return new AnnotationTypeAnnotation(myItem);
		}

		/// <summary>
		/// Factory Method
		/// </summary>
		internal static AnnotationTypeAnnotation Get(SafeDataReader dr)
		{
			// Builds a child from the reader's current row; the caller advances the reader.
			return new AnnotationTypeAnnotation(dr);
		}
		#endregion
		#region	Unique Key Management
		/// <summary>
		/// CSLA identity and equality rest on this per-instance number rather than on AnnotationID.
		/// </summary>
		protected override object GetIdValue()
		{
			return MyAnnotationTypeAnnotationUnique;
		}
		private static int _AnnotationTypeAnnotationUnique = 0;
		private static int AnnotationTypeAnnotationUnique
		{
			// Each read bumps the shared counter, so the first instance gets 1 and the second gets
			// 2.
			get { return _AnnotationTypeAnnotationUnique = _AnnotationTypeAnnotationUnique + 1; }
		}
		/// <summary>
		/// This field initializer runs once per instance before any constructor body.
		/// </summary>
		private int _MyAnnotationTypeAnnotationUnique = AnnotationTypeAnnotationUnique;
		public int MyAnnotationTypeAnnotationUnique
		{
			get { return _MyAnnotationTypeAnnotationUnique; }
		}
		#endregion
		#region	Dirty/Valid
		public override bool IsDirty
		{
			get
			{
				// The object's own edits are checked first, and the linked item is checked only
				// when there are none.
				if (base.IsDirty) return true;
				return IsDirtyList(new List<object>());
			}
		}
		public bool IsDirtyList(List<object> list)
		{
			// If this object is already in the visited list, it answers with its own flag and does
			// not descend, which ends loops through Item; otherwise it adds itself to the list.
			if (base.IsDirty || list.Contains(this)) return base.IsDirty; else list.Add(this);
			// Here base.IsDirty is already false, so the result depends on the Item; _MyItem is
			// read directly, so an item that was never loaded is not fetched just to check it.
			return base.IsDirty || (null != _MyItem && _MyItem.IsDirtyList(list));
		}
		public override bool IsValid
		{
			// Each top-level check starts a fresh visited list.
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			// A new object that was never edited counts as valid even though its constructor left
			// rules broken; for example, one made by the public constructor has Required broken on
			// MyItem, and once it is edited base.IsValid decides.
			if (list.Contains(this)) return ((IsNew&&!IsDirty)||base.IsValid); else list.Add(this);
			// The loaded Item must also be valid; an item that was never loaded counts as valid.
			return ((IsNew&&!IsDirty)||base.IsValid)&&(null == _MyItem||_MyItem.IsValidList(list));
		}
		#endregion
		#region	HasBrokenRules
		/// <summary>
		/// This is a re-entry guard marked NonSerialized, so it is not carried through
		/// serialization and starts false again.
		/// </summary>
		[NonSerialized()]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				// A call that comes back in through the Item's chain returns null, so the loop
				// ends.
				if (_CheckingBrokenRules) return null;
				// The object's own broken rules take precedence over the Item's.
				if (BrokenRulesCollection.Count > 0) return this as IVEHasBrokenRules;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules hbr = null;
					if (null != _MyItem && null != (hbr = _MyItem.HasBrokenRules)) return hbr;
					return hbr;
				}
				finally
				{
					// The finally block clears the guard even when the Item throws; otherwise
					// every later call would return null.
					_CheckingBrokenRules = false;
				}
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules hbr = HasBrokenRules;
				// Returns this object's collection when it is the one with broken rules, the
				// Item's collection when the Item is, and null when there are none.
				return this.Equals(hbr) ? this.BrokenRulesCollection : (null != hbr ? hbr.BrokenRules : null);
			}
		}
		#endregion
		#region	Constructor(s)
		public AnnotationTypeAnnotation()
		{
			MarkAsChild();
			// The ID is taken from Annotation.NextAnnotationID before any row exists; Insert
			// passes it by ref, so Annotation.Add can write the stored ID back.
			_AnnotationID = Annotation.NextAnnotationID;
			_DTS = _AnnotationTypeAnnotationExtension.DefaultDTS;
			_UserID = _AnnotationTypeAnnotationExtension.DefaultUserID;
			// Runs every rule at once, so the broken rules match the default values straight away.
			ValidationRules.CheckRules();
		}
		private AnnotationTypeAnnotation(Item myItem)
		{
			/* Force use of Factory Methods */
			MarkAsChild();
			_AnnotationID = Annotation.NextAnnotationID;
			_DTS = _AnnotationTypeAnnotationExtension.DefaultDTS;
			_UserID = _AnnotationTypeAnnotationExtension.DefaultUserID;
			// Only the object is stored; _ItemID stays 0 until the ItemID getter copies it from
			// _MyItem, and MyItemRequired accepts either one.
			_MyItem = myItem;
			ValidationRules.CheckRules();
		}
		internal AnnotationTypeAnnotation(SafeDataReader dr)
		{
			/* Force use of Factory Methods */
			MarkAsChild();
			// Fetch ends with MarkOld, so a loaded object starts out as neither new nor dirty.
			Fetch(dr);
		}
		#endregion
		#region	Counters

		/// <summary>
		/// Count of CountCreated objects.
		/// </summary>
		private static int _CountCreated = 0;
		private static int IncrementCountCreated
		{
			get { return _CountCreated = _CountCreated + 1; }
		}
		public static int CountCreated
		{
			get { return _CountCreated; }
		}

		/// <summary>
		/// Count of CountNotDisposed objects.
		/// </summary>
		private static int _CountDisposed = 0;
		public static int CountNotDisposed
		{
			get { return _CountCreated - _CountDisposed; }
		}

		/// <summary>
		/// Count of CountNotFinalized objects.
		/// </summary>
		private static int _CountFinalized = 0;
		public static int CountNotFinalized
		{
			get { return _CountCreated - _CountFinalized; }
		}
		/// <summary>
		/// Each new instance increments the shared count; for example, with 5 created and 2
		/// disposed, CountNotDisposed is 3.
		/// </summary>
		private int _CountWhenCreated = IncrementCountCreated; /* AutoIncrement on CountCreated, Report on CountWhenCreated */
		#endregion
		#region	Destructor
		~AnnotationTypeAnnotation()
		{
			// Runs when the garbage collector finalizes the instance.
			_CountFinalized++;
		}
		#endregion
		#region	IDisposable
		private bool _Disposed = false;
		public void Dispose()
		{
			// Repeated calls are ignored, so each instance is counted as disposed at most once.
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		#endregion
		#region	Override Common Methods

		public int CurrentEditLevel
		{
			// Exposes CSLA's EditLevel, the number of BeginEdit calls not yet applied or
			// cancelled.
			get { return EditLevel; }
		}
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] AnnotationTypeAnnotation.FetchDR", GetHashCode());
			try
			{
				_AnnotationID = dr.GetInt32("AnnotationID");
				_ItemID = dr.GetInt32("ItemID");
				_RtfText = dr.GetString("RtfText");
				_SearchText = dr.GetString("SearchText");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies up to 8 bytes into the buffer that already exists, rather than allocating
				// a new one.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_Item_PreviousID = (int?)dr.GetValue("Item_PreviousID");
				_Item_ContentID = dr.GetInt32("Item_ContentID");
				_Item_DTS = dr.GetDateTime("Item_DTS");
				_Item_UserID = dr.GetString("Item_UserID");
			}
			catch(System.Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("AnnotationTypeAnnotation.FetchDR",e);
				// Callers receive a DbCslaException with the original error as its inner
				// exception.
				throw new DbCslaException("AnnotationTypeAnnotation.Fetch", e);
			}
			// Reached only when every column was read, and it marks the object as existing and
			// clean.
			MarkOld();
		}
		internal void Insert(AnnotationType myAnnotationType)
		{
			// A clean object makes no database call.
			if (!IsDirty) return;
			// The caller must have stored an open SqlConnection under "cn" in the local context
			// before saving.
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// The item and type are passed as objects, and the returned LastChanged bytes replace
			// the buffer.
			_LastChanged = Annotation.Add(cn, ref _AnnotationID, _MyItem, myAnnotationType, _RtfText, _SearchText, _Config, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(AnnotationType myAnnotationType)
		{
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			// Unlike Insert, this passes _ItemID and the type's TypeID; _LastChanged is sent by
			// ref and then replaced by the returned value.
			_LastChanged = Annotation.Update(cn, ref _AnnotationID, _ItemID, myAnnotationType.TypeID, _RtfText, _SearchText, _Config, _DTS, _UserID, ref _LastChanged);
			// Marks the object clean, so the next save skips it unless it is edited again.
			MarkOld();
		}
		internal void DeleteSelf(AnnotationType myAnnotationType)
		{
			if (!IsDirty) return;
			// A new object never reached the database, so there is no row to remove.
			if (IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Annotation.Remove(cn, _AnnotationID);
			// The row is gone, so the object is marked new again, which in CSLA also marks it
			// dirty.
			MarkNew();
		}
		protected override void AddBusinessRules()
		{
				// MyItem has a custom rule because the link can be held either as an ID or as an
				// object.
				ValidationRules.AddRule<AnnotationTypeAnnotation>(MyItemRequired, "MyItem");
			// The three text fields may each hold up to 1073741823 characters.
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("RtfText", 1073741823));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("SearchText", 1073741823));
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Config", 1073741823));
			// UserID must be non-empty and at most 100 characters long.
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
		}
		static bool MyItemRequired(AnnotationTypeAnnotation target, RuleArgs e)
		{
			// The rule fails only when both forms of the link are missing.
			if (0 == target._ItemID && null == target._MyItem)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}
		protected override void AddAuthorizationRules()
		{
		}
		#endregion
		#region	Authorization Rules
		/// <summary>
		/// Every one of these permission checks returns true without any conditions.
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
		#region	Common Extension Regions
		#region	Extended Properties and Methods
		/// <summary>
		/// Each instance has its own extension object, which supplies the default DTS and UserID
		/// through virtual members of extensionBase.
		/// </summary>
		private AnnotationTypeAnnotationExtension _AnnotationTypeAnnotationExtension = new AnnotationTypeAnnotationExtension();
		[Serializable()]
		private class AnnotationTypeAnnotationExtension : extensionBase
		{
		}
		[Serializable()]
		private class extensionBase
		{
			public virtual DateTime DefaultDTS
			{
				// The local time at the moment the object is constructed.
				get { return DateTime.Now; }
			}
			public virtual string DefaultUserID
			{
				// The default user comes from ObvolorSettings.UserID.
				get { return ObvolorSettings.UserID; }
			}
			/// <summary>
			/// These four hooks have empty bodies here.
			/// </summary>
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
		#endregion
	}
}

/*
 * Represents one child record that joins a content to an item under a FromType, plus read-only
 * columns of that item read alongside it. Objects come from New, given a type and an Item, or from
 * Get, which reads one data-reader row through Fetch. Both mark the object as a child, so a parent
 * that owns a Content drives Insert, Update and DeleteSelf and passes that Content in. The dirty,
 * valid and broken-rule checks descend into the linked Item, and a visited list stops the walk
 * when objects loop back. Static counters track how many instances were created, disposed and
 * finalized.
 */
namespace WELDAZA.CSLA.Library
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Csla;
	using Csla.Validation;
	using Csla.Security;
	using Csla.Config;
	using System.Data.SqlClient;
	using Csla.Data;
	using System.Reflection;
	using log4net;
	using WELDAZA.CSLA.Library;
	using Jaldalin.Base.Library;

	/// <summary>
	/// ContentPart_NET (business object).<br/>
	/// </summary>
	[TypeConverter(typeof(ContentPartConverter))]
	[Serializable()]
	public class ContentPart : Csla.BusinessBase<ContentPart>, IVEHasBrokenRules, IDisposable
	{
		#region Business Properties and Methods
		#region override ToString()
		/// <summary>
		/// Overrides ToString() to provide custom display as desired.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Reads through MyItem, so an unloaded item is first fetched by its ID; the result is
			// the item's content Number and Text, separated by a space.
			return string.Format("{0} {1}", this.MyItem.MyContent.Number, this.MyItem.MyContent.Text);
		}
		#endregion

		#region ErrorMessage
		private string _ErrorMessage = string.Empty;

		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		#endregion

		#region Properties
		/// <summary>
		/// Eight-byte row version: Fetch fills it from the LastChanged column, and the value
		/// returned by Part.Add or Part.Update replaces it.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		#region FromType
		private int _FromType;

		/// <summary>
		/// Has no setter, so the value changes only through New or Fetch; DeleteSelf pairs it with
		/// the parent's ContentID when calling Part.Remove.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int FromType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("FromType", true); return _FromType; }
		}
		#endregion
		#region ItemID
		private int _ItemID;

		public int ItemID
		{
			// Whenever the Item object is loaded, its ItemID overwrites the stored ID on each
			// read, so the object's value wins over the one read from the row.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ItemID", true); if (_MyItem != null)_ItemID = _MyItem.ItemID; return _ItemID; }
		}
		#endregion
		#region MyItem
		private Item _MyItem;
		/// <summary>
		/// Gets or sets the related Item object.
		/// </summary>
		/// <value>A 'Item' object.</value>
		public Item MyItem
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItem", true);
				// Lazy load: a nonzero stored ID with no object fetches the Item through Item.Get
				// on the first read, while an ID of 0 leaves it null.
				if (_MyItem == null && _ItemID != 0)
					_MyItem = Item.Get(_ItemID);
				return _MyItem;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItem", true);
				// The test compares references, so assigning the same instance raises no change,
				// while a different instance with the same ItemID still counts as a change.
				if (!Object.ReferenceEquals(_MyItem, value))
				{
					_MyItem = value;
					// Copies the ID at once, so MyItemRequired and ItemID agree with the newly
					// assigned object.
					_ItemID = value.ItemID;
					PropertyHasChanged();
				}
			}
		}

		#endregion
		#region DTS
		private DateTime _DTS = new DateTime();

		/// <summary>
		/// Datetime stamp used for concurrency checking
		/// </summary>
		public DateTime DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("DTS", true); return _DTS; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
		#endregion

		#region UserID
		private string _UserID = string.Empty;

		/// <summary>
		/// Person changing the record
		/// </summary>
		public string UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("UserID", true); return _UserID; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("UserID", true);
				// A null value is stored as empty, which the StringRequired rule then reports as
				// broken instead of the setter throwing.
				if (value == null) value = string.Empty;
				if (!_UserID.Equals(value))
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		#endregion
		#region Item_PreviousID
		/// <summary>
		/// These Item_ values are copies of the item's columns taken from the fetch row; they have
		/// no setters and are not refreshed when MyItem changes.
		/// </summary>
		private int? _Item_PreviousID;

		/// <summary>
		/// Identifier of immediate older version of the Item
		/// </summary>
		public int? Item_PreviousID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Item_PreviousID", true); return _Item_PreviousID; }
		}
		#endregion
		#region Item_ContentID
		private int _Item_ContentID;

		/// <summary>
		/// Identifier of the content this Item represents
		/// </summary>
		public int Item_ContentID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Item_ContentID", true); return _Item_ContentID; }
		}
		#endregion
		#region Item_DTS
		private DateTime _Item_DTS = new DateTime();

		/// <summary>
		/// Datetime stamp used for concurrency checking
		/// </summary>
		public DateTime Item_DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Item_DTS", true); return _Item_DTS; }
		}
		#endregion
		#region Item_UserID
		private string _Item_UserID = string.Empty;

		/// <summary>
		/// Person changing the record
		/// </summary>
		public string Item_UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Item_UserID", true); return _Item_UserID; }
		}
		#endregion
		#endregion

		#region Code for Identity Property
		/// <summary>
		/// If the object uses an identity column
		/// replace the CSLA identity property with
		/// a custom identity property that returns
		/// MyContentPartUnique.
		/// </summary>
		protected override object GetIdValue()
		{
			// CSLA takes this as the object's identity, so two instances loaded from the same row
			// still differ; the value comes from a per-instance counter, not from FromType or
			// ItemID.
			return MyContentPartUnique;
		}
		#endregion

		#region HasBrokenRules
		/// <summary>
		/// Walks this object and its loaded Item and records each visited object in list, so a
		/// cycle back here ends the walk. If this object is dirty itself, or was already visited,
		/// its own flag is the answer; otherwise it adds itself and asks the Item with the same
		/// list.
		/// </summary>
		public bool IsDirtyList(List<Object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty || (_MyItem != null && _MyItem.IsDirtyList(list));
		}
		public override bool IsDirty
		{
			get
			{
				// Fast path: the walk starts, with an empty visited list, only when this object's
				// own flag is clear.
				if (base.IsDirty) return true;
				return IsDirtyList(new List<Object>());
			}
		}
		public bool IsValidList(List<Object> list)
		{
			// A repeat visit checks only this object. A new object that has not been edited counts
			// as valid, so a freshly created part is not reported as invalid before anyone fills
			// it in.
			if (list.Contains(this)) return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid) &&
				(_MyItem == null || _MyItem.IsValidList(list));
		}
		public override bool IsValid
		{
			get
			{
				return IsValidList(new List<Object>());
			}
		}

		/// <summary>
		/// Re-entry guard for HasBrokenRules; NonSerialized keeps it out of a serialized copy.
		/// </summary>
		[NonSerialized]
		bool _CheckingBrokenRules = false;

		
		#region IVEHasBrokenRules Members

		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				// A nested call that reaches this object while its own check is still running
				// returns null instead of recursing.
				if (_CheckingBrokenRules) return null;
				// This object's own broken rules take priority over the Item's.
				if (BrokenRulesCollection.Count > 0) return (IVEHasBrokenRules)this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules childBroken = null;
					// Only a loaded Item is asked, and the finally block clears the guard whether
					// the child returns or throws.
					if (_MyItem != null && (childBroken = _MyItem.HasBrokenRules) != null)
						return childBroken;
					return childBroken;
				}
				finally { _CheckingBrokenRules = false; }
			}
		}
		public BrokenRulesCollection BrokenRules
		{
			get
			{
				IVEHasBrokenRules bad = HasBrokenRules;
				// When this object is the broken one, its own collection is returned; otherwise
				// the collection of the child found by HasBrokenRules, or null when none is found.
				if (Equals(bad)) return base.BrokenRulesCollection;
				return bad == null ? null : bad.BrokenRules;
			}
		}
		#endregion
		#endregion
		#endregion

		#region Data Access
		#region Register Business Properties and Rules
		/// <summary>
		/// Override to add business rules.
		/// </summary>
		protected override void AddBusinessRules()
		{
			// MyItem counts as present when either the ID or the object is set; UserID must be
			// non-empty and no longer than 100 characters.
			ValidationRules.AddRule<ContentPart>(MyItemRequired, "MyItem");
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
		}

		static bool MyItemRequired(ContentPart target, RuleArgs e)
		{
			// Example: New(2, null) leaves both the ID and the object at their defaults, so the
			// rule fails with "Required"; a fetched row with ItemID 5 passes even though MyItem
			// was never loaded.
			if (target._ItemID == 0 && target._MyItem == null)
			{
				e.Description = "Required";
				return false;
			}
			return true;
		}

		#region Extenstion Class

		// (D) Declaring and instantiating an extension class for manual code
		[Serializable()]
		class extensionBase
		{
			/// <summary>
			/// The constructors take their defaults from here: the local current time for DTS and
			/// ObvolorSettings.UserID for UserID.
			/// </summary>
			public virtual DateTime DefaultDTS
			{
				get { return DateTime.Now; }
			}

			public virtual string DefaultUserID
			{
				get { return ObvolorSettings.UserID; }
			}

			public virtual void AddAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddInstanceAuthorizationRules(AuthorizationRules rules) { }
			public virtual void AddValidationRules(ValidationRules rules) { }
			public virtual void AddInstanceValidationRules(ValidationRules rules) { }
			public extensionBase() { }
		}

		[Serializable()]
		class ContentPartExtension : extensionBase
		{ public ContentPartExtension() { } };

		#endregion
		#endregion
		#region Object Authorization
		/// <summary>
		/// Override to add authorization rules.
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

		public int CurrentEditLevel { get { return EditLevel; } }

		#endregion

		#endregion

		#region ContentPartUnique
		/// <summary>
		/// Shared by all instances of this type; each new instance takes the next value, so the
		/// first gets 1, the second 2, and so on for the life of the process.
		/// </summary>
		private static int _ContentPartUnique = 0;
		private static int ContentPartUnique { get { return ++_ContentPartUnique; } }
		private int _MyContentPartUnique = ContentPartUnique;

		public int MyContentPartUnique { get { return _MyContentPartUnique; } }
		#endregion

		#region Factory Methods

		/// <summary>
		/// Creates an unsaved child tied to myItem; the ID is not copied here, so the ItemID getter
		/// reads it from the object.
		/// </summary>
		internal static ContentPart New(int fromType, Item myItem)
		{
			return new ContentPart(fromType, myItem);
		}

		internal static ContentPart Get(SafeDataReader dr)
		{
			return new ContentPart(dr);
		}
		
		#endregion

		#region Constructor/Destructor
		// (E) Declaring and instantiating an extension class for manual code
		ContentPartExtension _ContentPartExtension = new ContentPartExtension();

		#region Constructors

		/// <summary>
		/// The parameterless form links no Item, so MyItemRequired stays broken until MyItem is
		/// set.
		/// </summary>
		public ContentPart()
		{
			// As a CSLA child, it is saved through its parent's data access and not on its own.
			MarkAsChild();
			_DTS = _ContentPartExtension.DefaultDTS;
			_UserID = _ContentPartExtension.DefaultUserID;
			// Runs the rules on the initial values so that broken rules are known before any edit.
			ValidationRules.CheckRules();
		}
		ContentPart(int fromType, Item myItem)
		{
			MarkAsChild();
			_DTS = _ContentPartExtension.DefaultDTS;
			_UserID = _ContentPartExtension.DefaultUserID;
			_FromType = fromType;
			_MyItem = myItem;
			ValidationRules.CheckRules();
		}
		#endregion
		#region DataPortal Hooks

		/// <summary>
		/// Builds an existing object from the reader's current row; any read error surfaces as the
		/// DbCslaException raised in Fetch.
		/// </summary>
		internal ContentPart(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}

		#endregion

		#region Garbage Collection Support

		/// <summary>
		/// The counters are static and shared by all instances: for example, 5 created and 3
		/// disposed gives CountNotDisposed 2.
		/// </summary>
		private static int _CountCreated = 0;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private int _CountWhenCreated = IncrementCountCreated;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~ContentPart()
		{
			_CountFinalized++;
		}
		bool _Disposed = false;
		public void Dispose()
		{
			// A repeat call returns early, so each instance counts as disposed at most once.
			if (_Disposed) return;
			++_CountDisposed;
			_Disposed = true;
			//Don't actually Save it no matter the state it is in.
			if (_MyItem != null)
			{
				// Disposes the linked Item too and drops it; a later MyItem read with a nonzero
				// ItemID would fetch a fresh one.
				_MyItem.Dispose();
				_MyItem = null;
			}
		}
		#endregion

		#endregion



		#region Data Access

		#region Fetch
		private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private void Fetch(SafeDataReader dr)
		{
			// Logs the instance hash code so that a fetch can be matched up in the debug log.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ContentPart.FetchDR", this.GetHashCode());
			try
			{
				// Value properties
				_FromType = dr.GetInt32("FromType");
				_ItemID = dr.GetInt32("ItemID");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies exactly 8 bytes of the row version into the existing buffer.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_Item_PreviousID = (int?)dr.GetValue("Item_PreviousID");
				_Item_ContentID = dr.GetInt32("Item_ContentID");
				_Item_DTS = dr.GetDateTime("Item_DTS");
				_Item_UserID = dr.GetString("Item_UserID");
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ContentPart.FetchDR", e);
				// Logs any column error and rethrows it wrapped, so MarkOld below does not run
				// after a failed read.
				throw new DbCslaException("ContentPart.Fetch", e);
			}
			// Marks the object as existing and unchanged, so the next save chooses Update over
			// Insert.
			MarkOld();
		}

		#endregion

		#region Insert
		/// <summary>
		/// Runs only when something changed. It uses the SqlConnection that the caller stored under
		/// "cn" in CSLA's LocalContext, passes the parent Content and the Item object to Part.Add,
		/// and keeps the returned row version.
		/// </summary>
		internal void Insert(Content myContent)
		{
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			_LastChanged = Part.Add(cn, myContent, _FromType, _MyItem, _DTS, _UserID);
			// Clearing new and dirty here means a second save of the same parent skips this part.
			MarkOld();
		}
		#endregion

		#region Update
		internal void Update(Content myContent)
		{
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			// ItemID is read through the property, so a loaded Item's ID is sent; the current row
			// version goes in by reference and the returned one replaces it.
			_LastChanged = Part.Update(cn, myContent.ContentID, _FromType, ItemID, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		#endregion

		#region DeleteSelf
		internal void DeleteSelf(Content myContent)
		{
			// Only a dirty part that was saved before reaches Part.Remove, which is keyed by the
			// parent's ContentID and FromType.
			if (!IsDirty) return;
			// if we're not dirty then don't update the database
			if (this.IsNew) return;
			// if we're new then don't update the database
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			Part.Remove(cn, myContent.ContentID, _FromType);
			// After removal the object is marked new, so saving it again would go through Insert.
			MarkNew();
		}

		#endregion

		#endregion
	}
}

/*
 * Represents the content-to-item part record from the item's side: each object is a child of an
 * Item and names its linked Content by ContentID, with read-only copies of that content's columns
 * read alongside it. Objects come from New, given a Content and a FromType, or from Get, which
 * reads one data-reader row through Fetch. The parent Item then drives Insert, Update and
 * DeleteSelf and passes itself in. Dirty, valid and broken-rule checks look only at this object
 * and never descend into the linked Content, and Dispose leaves that Content alone. Static
 * counters track instances created, disposed and finalized.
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
	/// ItemPart (business object).<br/>
	/// </summary>
	[TypeConverter(typeof(ItemPartConverter))]
	[Serializable()]
	public class ItemPart : Csla.BusinessBase<ItemPart>, IVEHasBrokenRules, IDisposable
	{
		#region Business Properties and Methods
		#region override ToString()
		/// <summary>
		/// Overrides ToString() to provide custom display as desired.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Reading MyContent may fetch the Content by ID; only when none is loaded and the ID
			// is 0 does the text come from the cached Content_Number and Content_Text columns.
			Content myContent = this.MyContent;
			if (myContent == null) return string.Format("{0} {1}", _Content_Number, _Content_Text);
			return string.Format("{0} {1}", myContent.Number, myContent.Text);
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
		/// Row version: Fetch fills it from the LastChanged column, and the value returned by
		/// Part.Add or Part.Update replaces it.
		/// </summary>
		private byte[] _LastChanged = new byte[8];
		#region ContentID
		private int _ContentID;

		[System.ComponentModel.DataObjectField(true, true)]
		public int ContentID
		{
			// A loaded Content's ID replaces the stored one on each read, so after New the ID
			// comes from the Content that was passed in.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("ContentID", true); if (_MyContent != null)_ContentID = _MyContent.ContentID; return _ContentID; }
		}
		#endregion
		#region MyContent
		private Content _MyContent;

		[System.ComponentModel.DataObjectField(true, true)]
		public Content MyContent
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				// Lazy load: a nonzero stored ID with no object fetches the Content through
				// Content.Get on the first read; with no setter, the link changes only through New
				// or Fetch.
				if (_MyContent == null && _ContentID != 0)
					_MyContent = Content.Get(_ContentID);
				return _MyContent;
			}
		}
		#endregion
		#region FromType
		private int _FromType;

		/// <summary>
		/// Has no setter; DeleteSelf combines it with the stored ContentID to pick the record for
		/// Part.Remove.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int FromType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("FromType", true); return _FromType; }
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
				// An equal value raises no change, so IsDirty stays as it was.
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
				// A null value becomes empty, which the StringRequired rule then reports as
				// broken.
				if (value == null) value = string.Empty;
				if (!_UserID.Equals(value))
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		#endregion
		#region Content_Number
		/// <summary>
		/// Filled only by Fetch and never refreshed from MyContent, so after New it stays empty.
		/// </summary>
		private string _Content_Number = string.Empty;

		/// <summary>
		/// number of this item.
		/// </summary>
		public string Content_Number
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_Number", true); return _Content_Number; }
		}
		#endregion
		#region Content_Text
		private string _Content_Text = string.Empty;

		/// <summary>
		/// Text under this headers number
		/// </summary>
		public string Content_Text
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_Text", true); return _Content_Text; }
		}
		#endregion
		#region Content_Type
		private int? _Content_Type;

		/// <summary>
		/// 0 for header, 1 for step, and 2 for note, 3 for reference data.
		/// </summary>
		public int? Content_Type
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_Type", true); return _Content_Type; }
		}
		#endregion
		#region Content_FormatID
		private int? _Content_FormatID;

		/// <summary>
		/// custom format overrides standard style formatting
		/// </summary>
		public int? Content_FormatID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_FormatID", true); return _Content_FormatID; }
		}
		#endregion
		#region Content_Config
		private string _Content_Config = string.Empty;

		/// <summary>
		/// Configuration of step, note, picture
		/// </summary>
		public string Content_Config
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_Config", true); return _Content_Config; }
		}
		#endregion
		#region Content_DTS
		private DateTime _Content_DTS = new DateTime();

		/// <summary>
		/// Datetime stamp used for concurrency checking
		/// </summary>
		public DateTime Content_DTS
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_DTS", true); return _Content_DTS; }
		}
		#endregion
		#region Content_UserID
		private string _Content_UserID = string.Empty;

		/// <summary>
		/// Person changing the record
		/// </summary>
		public string Content_UserID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { CanReadProperty("Content_UserID", true); return _Content_UserID; }
		}
		#endregion
		#endregion

		#region Code for Identity Property
		/// <summary>
		/// If the object uses an identity column
		/// replace the CSLA identity property with
		/// a custom identity property that returns
		/// MyItemPartUnique.
		/// </summary>
		protected override object GetIdValue()
		{
			// CSLA takes this as the object's identity; it comes from a per-instance counter, so
			// two objects fetched from the same row do not share an ID.
			return MyItemPartUnique;
		}
		#endregion

		#region HasBrokenRules
		/// <summary>
		/// The list argument is not used and only this object's own flag is returned, so a changed
		/// Content does not make this part dirty.
		/// </summary>
		public bool IsDirtyList(List<Object> list)
		{
			return base.IsDirty;
		}
		public override bool IsDirty
		{
			get
			{
				return base.IsDirty;
			}
		}
		public bool IsValidList(List<Object> list)
		{
			// A new object that has not been edited counts as valid; otherwise CSLA's own rule
			// state decides, without checking the Content.
			return (IsNew && !IsDirty) || base.IsValid;
		}
		public override bool IsValid
		{
			get
			{
				return (IsNew && !IsDirty) || base.IsValid;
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
				// A nested call made while a check is running returns null.
				if (_CheckingBrokenRules) return null;
				// Returns itself when its own rules are broken; with no child to ask, the try
				// block yields null.
				if (BrokenRulesCollection.Count > 0) return (IVEHasBrokenRules)this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules childBroken = null;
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
				// Returns this object's own broken-rule collection when it is the broken one, and
				// null otherwise.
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
			// Only UserID is checked, as required and no longer than 100 characters; no rule
			// demands a linked Content.
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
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
		class ItemPartExtension : extensionBase
		{ public ItemPartExtension() { } };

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

		#region ItemPartUnique
		/// <summary>
		/// Static counter shared by all instances; each construction takes the next value, starting
		/// at 1.
		/// </summary>
		private static int _ItemPartUnique = 0;
		private static int ItemPartUnique { get { return ++_ItemPartUnique; } }
		private int _MyItemPartUnique = ItemPartUnique;

		public int MyItemPartUnique { get { return _MyItemPartUnique; } }
		#endregion

		#region Factory Methods

		/// <summary>
		/// Builds an unsaved child for myContent; the Item side comes later, from the parent passed
		/// to Insert.
		/// </summary>
		internal static ItemPart New(Content myContent, int fromType)
		{
			return new ItemPart(myContent, fromType);
		}

		internal static ItemPart Get(SafeDataReader dr)
		{
			return new ItemPart(dr);
		}
		
		#endregion

		#region Constructor/Destructor
		// (E) Declaring and instantiating an extension class for manual code
		ItemPartExtension _ItemPartExtension = new ItemPartExtension();

		#region Constructors

		/// <summary>
		/// The parameterless form links no Content, so ContentID reads 0 and MyContent reads null.
		/// </summary>
		public ItemPart()
		{
			// As a CSLA child, it is saved through its parent rather than on its own.
			MarkAsChild();
			_DTS = _ItemPartExtension.DefaultDTS;
			_UserID = _ItemPartExtension.DefaultUserID;
			ValidationRules.CheckRules();
		}
		ItemPart(Content myContent, int fromType)
		{
			MarkAsChild();
			_DTS = _ItemPartExtension.DefaultDTS;
			_UserID = _ItemPartExtension.DefaultUserID;
			_MyContent = myContent;
			_FromType = fromType;
			// Checks the rules at once, so broken rules reflect the default UserID before any
			// edit.
			ValidationRules.CheckRules();
		}
		#endregion
		#region DataPortal Hooks

		/// <summary>
		/// Loads an existing part from the reader's current row; read failures arrive as the
		/// DbCslaException raised in Fetch.
		/// </summary>
		internal ItemPart(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}

		#endregion

		#region Garbage Collection Support

		/// <summary>
		/// Shared counters: for example, 10 created and 4 finalized gives CountNotFinalized 6.
		/// </summary>
		private static int _CountCreated = 0;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private int _CountWhenCreated = IncrementCountCreated;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }

		~ItemPart()
		{
			_CountFinalized++;
		}
		bool _Disposed = false;
		public void Dispose()
		{
			// A repeat call returns early, so each instance adds to the disposed count at most
			// once.
			if (_Disposed) return;
			++_CountDisposed;
			_Disposed = true;
			//Don't actually Save it no matter the state it is in. Child does not need Disposing
		}
		#endregion

		#endregion



		#region Data Access

		#region Fetch

		private static readonly ILog _MyLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private void Fetch(SafeDataReader dr)
		{
			// Logs the instance hash code so that a fetch can be matched up in the debug log.
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemPart.FetchDR", this.GetHashCode());
			try
			{
				// Value properties
				_ContentID = dr.GetInt32("ContentID");
				_FromType = dr.GetInt32("FromType");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				// Copies exactly 8 bytes of the row version into the existing buffer.
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
				_Content_Number = dr.GetString("Content_Number");
				_Content_Text = dr.GetString("Content_Text");
				_Content_Type = (int?)dr.GetValue("Content_Type");
				_Content_FormatID = (int?)dr.GetValue("Content_FormatID");
				_Content_Config = dr.GetString("Content_Config");
				_Content_DTS = dr.GetDateTime("Content_DTS");
				_Content_UserID = dr.GetString("Content_UserID");
			}
			catch (Exception e)
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemPart.FetchDR", e);
				// Logs failures and rethrows them wrapped, so MarkOld below does not run after a
				// bad read.
				throw new DbCslaException("ItemPart.Fetch", e);
			}
			// Marks the object as existing and unchanged, so the next save goes to Update.
			MarkOld();
		}

		#endregion

		#region Insert
		internal void Insert(Item myItem)
		{
			// Skips unchanged parts. It uses the SqlConnection the caller placed under "cn" in
			// CSLA's LocalContext, sends the Content taken from the field (not lazily loaded)
			// together with the parent Item, and keeps the returned row version.
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			_LastChanged = Part.Add(cn, _MyContent, _FromType, myItem, _DTS, _UserID);
			// Clears new and dirty, so a repeat save of the parent skips this part.
			MarkOld();
		}
		#endregion

		#region Update
		internal void Update(Item myItem)
		{
			if (!IsDirty) return;
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			// ContentID is read through the property and the parent's ItemID is sent; the current
			// row version goes in by reference and the returned one replaces it.
			_LastChanged = Part.Update(cn, ContentID, _FromType, myItem.ItemID, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		#endregion

		#region DeleteSelf
		internal void DeleteSelf(Item myItem)
		{
			// Only a dirty part that was saved before reaches Part.Remove, which is keyed by the
			// stored ContentID field and FromType.
			if (!IsDirty) return;
			// if we're not dirty then don't update the database
			if (this.IsNew) return;
			// if we're new then don't update the database
			SqlConnection cn = (SqlConnection)Csla.ApplicationContext.LocalContext["cn"];
			Part.Remove(cn, _ContentID, _FromType);
			// Marked new after removal, so a later save would insert it again.
			MarkNew();
		}

		#endregion

		#endregion
	}
}

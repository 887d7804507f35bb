using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// ItemTransition_ToID Generated Class
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ItemTransition_ToIDConverter))]
	public partial class ItemTransition_ToID : BusinessBase<ItemTransition_ToID>, IVEHasBrokenRules, IDisposable
	{
		#region Log4Net
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region Business Methods
		private string _ErrorMessage = string.Empty;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
		}
		private int _TransitionID;
		[System.ComponentModel.DataObjectField(true, true)]
		public int TransitionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TransitionID", true);
				if (_MyTransition != null) _TransitionID = _MyTransition.TransitionID;
				return _TransitionID;
			}
		}
		private Transition _MyTransition;
		[System.ComponentModel.DataObjectField(true, true)]
		public Transition MyTransition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyTransition", true);
				if (_MyTransition == null && _TransitionID != 0) _MyTransition = Transition.Get(_TransitionID);
				return _MyTransition;
			}
		}
		private int _FromID;
		private Content _MyContent;
		public int FromID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("FromID", true);
				if (_MyContent != null) _FromID = _MyContent.ContentID;
				return _FromID;
			}
		}
		public Content MyContent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyContent", true);
				if (_MyContent == null && _FromID != 0) _MyContent = Content.Get(_FromID);
				return _MyContent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyContent", true);
				if (_MyContent == value) return;
				_MyContent = value;
				_FromID = value.ContentID;
				PropertyHasChanged();
			}
		}
		private int _RangeID;
		private Item _MyItemRangeID;
		public int RangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("RangeID", true);
				if (_MyItemRangeID != null) _RangeID = _MyItemRangeID.ItemID;
				return _RangeID;
			}
		}
		public Item MyItemRangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("MyItemRangeID", true);
				if (_MyItemRangeID == null && _RangeID != 0) _MyItemRangeID = Item.Get(_RangeID);
				return _MyItemRangeID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("MyItemRangeID", true);
				if (_MyItemRangeID == value) return;
				_MyItemRangeID = value;
				_RangeID = value.ItemID;
				PropertyHasChanged();
			}
		}
		private int _IsRange;
		public int IsRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("IsRange", true);
				return _IsRange;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("IsRange", true);
				if (_IsRange != value)
				{
					_IsRange = value;
					PropertyHasChanged();
				}
			}
		}
		private int _TranType;
		public int TranType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CanReadProperty("TranType", true);
				return _TranType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				CanWriteProperty("TranType", true);
				if (_TranType != value)
				{
					_TranType = value;
					PropertyHasChanged();
				}
			}
		}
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
				if (value == null) value = string.Empty;
				if (_Config != value)
				{
					_Config = value;
					PropertyHasChanged();
				}
			}
		}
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
				if (_UserID != value)
				{
					_UserID = value;
					PropertyHasChanged();
				}
			}
		}
		private byte[] _LastChanged = new byte[8];
		public override bool IsDirty
		{
			get { return base.IsDirty || IsDirtyList(new List<object>()); }
		}
		public bool IsDirtyList(List<object> list)
		{
			if (base.IsDirty || list.Contains(this))
				return base.IsDirty;
			list.Add(this);
			return base.IsDirty || (_MyContent == null ? false : _MyContent.IsDirtyList(list));
		}
		public override bool IsValid
		{
			get { return IsValidList(new List<object>()); }
		}
		public bool IsValidList(List<object> list)
		{
			if (list.Contains(this))
				return (IsNew && !IsDirty) || base.IsValid;
			list.Add(this);
			return ((IsNew && !IsDirty) || base.IsValid) && (_MyContent == null ? true : _MyContent.IsValidList(list));
		}
		private static int _ItemTransition_ToIDUnique = 0;
		private static int ItemTransition_ToIDUnique { get { return ++_ItemTransition_ToIDUnique; } }
		private int _MyItemTransition_ToIDUnique = ItemTransition_ToIDUnique;
		public int MyItemTransition_ToIDUnique { get { return _MyItemTransition_ToIDUnique; } }
		protected override object GetIdValue()
		{
			return MyItemTransition_ToIDUnique;
		}
		#endregion
		#region ValidationRules
		[NonSerialized]
		private bool _CheckingBrokenRules = false;
		public IVEHasBrokenRules HasBrokenRules
		{
			get
			{
				if (_CheckingBrokenRules) return null;
				if (BrokenRulesCollection.Count > 0) return this;
				try
				{
					_CheckingBrokenRules = true;
					IVEHasBrokenRules hasBrokenRules = null;
					if (_MyContent != null && (hasBrokenRules = _MyContent.HasBrokenRules) != null) return hasBrokenRules;
					return hasBrokenRules;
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
				IVEHasBrokenRules hasBrokenRules = HasBrokenRules;
				if (this.Equals(hasBrokenRules)) return BrokenRulesCollection;
				return (hasBrokenRules != null ? hasBrokenRules.BrokenRules : null);
			}
		}
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "UserID");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("UserID", 100));
		}
		#endregion
		#region Factory Methods
		#region Code to track count of number not disposed
		private bool _Disposed = false;
		private int _CountWhenCreated = IncrementCountCreated;
		private static int IncrementCountCreated { get { return ++_CountCreated; } }
		private static int _CountCreated = 0;
		private static int _CountDisposed = 0;
		private static int _CountFinalized = 0;
		public static int CountCreated { get { return _CountCreated; } }
		public static int CountNotDisposed { get { return _CountCreated - _CountDisposed; } }
		public static int CountNotFinalized { get { return _CountCreated - _CountFinalized; } }
		~ItemTransition_ToID() { ++_CountFinalized; }
		#endregion
		public void Dispose()
		{
			if (_Disposed) return;
			_CountDisposed++;
			_Disposed = true;
		}
		internal static ItemTransition_ToID New(Content myContent, Item myItemRangeID)
		{
			return new ItemTransition_ToID(myContent, myItemRangeID);
		}
		internal static ItemTransition_ToID Get(SafeDataReader dr)
		{
			return new ItemTransition_ToID(dr);
		}
		public ItemTransition_ToID()
		{
			MarkAsChild();
			_TransitionID = Transition.NextTransitionID;
			_DTS = DateTime.Now;
			_UserID = Jaldalin.Base.Library.ObvolorSettings.UserID;
			ValidationRules.CheckRules();
		}
		private ItemTransition_ToID(Content myContent, Item myItemRangeID) : this()
		{
			_MyContent = myContent;
			_FromID = myContent.ContentID;
			_MyItemRangeID = myItemRangeID;
			_RangeID = myItemRangeID.ItemID;
			ValidationRules.CheckRules();
		}
		internal ItemTransition_ToID(SafeDataReader dr)
		{
			MarkAsChild();
			Fetch(dr);
		}
		#endregion
		#region Data Access Portal
		private void Fetch(SafeDataReader dr)
		{
			if (_MyLog.IsDebugEnabled) _MyLog.DebugFormat("[{0}] ItemTransition_ToID.FetchDR", GetHashCode());
			try
			{
				_TransitionID = dr.GetInt32("TransitionID");
				_FromID = dr.GetInt32("FromID");
				_RangeID = dr.GetInt32("RangeID");
				_IsRange = dr.GetInt32("IsRange");
				_TranType = dr.GetInt32("TranType");
				_Config = dr.GetString("Config");
				_DTS = dr.GetDateTime("DTS");
				_UserID = dr.GetString("UserID");
				dr.GetBytes("LastChanged", 0, _LastChanged, 0, 8);
			}
			catch (Exception ex) // FKItem Fetch
			{
				if (_MyLog.IsErrorEnabled) _MyLog.Error("ItemTransition_ToID.FetchDR", ex);
				throw new DbCslaException("ItemTransition_ToID.Fetch", ex);
			}
			MarkOld();
		}
		internal void Insert(Item myItem)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Transition.Add(cn, ref _TransitionID, _MyContent, myItem, _MyItemRangeID, _IsRange, _TranType, _Config, _DTS, _UserID);
			MarkOld();
		}
		internal void Update(Item myItem)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			_LastChanged = Transition.Update(cn, ref _TransitionID, _FromID, myItem.ItemID, _RangeID, _IsRange, _TranType, _Config, _DTS, _UserID, ref _LastChanged);
			MarkOld();
		}
		internal void DeleteSelf(Item myItem)
		{
			// if we're not dirty then don't update the database
			if (!this.IsDirty) return;
			// if we're new then don't update the database
			if (this.IsNew) return;
			SqlConnection cn = (SqlConnection)ApplicationContext.LocalContext["cn"];
			Transition.Remove(cn, _TransitionID);
			MarkNew();
		}
		#endregion
	}
	// ItemTransition_ToIDConverter
	[Serializable()]
	internal class ItemTransition_ToIDConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is ItemTransition_ToID)
			{
				// Return the ToString value
				return ((ItemTransition_ToID)value).ToString();
			}
			return base.ConvertTo(context, culture, value, destType);
		}
	}
}

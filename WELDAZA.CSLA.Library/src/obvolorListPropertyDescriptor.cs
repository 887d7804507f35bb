using System;
using System.Collections;
using System.ComponentModel;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Property-grid descriptor for one position in a list: the grid shows each element of the
	/// list as a property named after the element.
	/// </summary>
	public class obvolorListPropertyDescriptor : PropertyDescriptor
	{
		protected object _Item = null;
		public obvolorListPropertyDescriptor(IList collection, int index)
			: base("#" + index.ToString(), null)
		{
			_Item = collection[index];
		}
		public override bool CanResetValue(object component) { return true; }
		public override Type ComponentType { get { return _Item.GetType(); } }
		public override object GetValue(object component) { return _Item; }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType { get { return _Item.GetType(); } }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return true; }
		public override void SetValue(object component, object value) { }
		public override string DisplayName { get { return _Item.ToString(); } }
		public override string Description { get { return _Item.ToString(); } }
		public override string Name { get { return _Item.ToString(); } }
	}

	/// <summary>
	/// The same for the items of a plant-format list.
	/// </summary>
	public class obvolorPropertyDescriptor<TList, TItem> : obvolorListPropertyDescriptor
		where TList : IList
		where TItem : obvolorFormatItem
	{
		private TItem Item { get { return (TItem)_Item; } }
		public obvolorPropertyDescriptor(TList collection, int index) : base(collection, index) { }
		public override string DisplayName { get { return Item.GetPDDisplayName(); } }
		public override string Description { get { return Item.GetPDDescription(); } }
		public override string Name { get { return Item.GetPDName(); } }
		public override string Category { get { return Item.GetPDCategory(); } }
	}

	/// <summary>
	/// Shows a plant-format list in a property grid as its item count, expandable to its items.
	/// </summary>
	public class obvolorListConverter<TList, TItem> : ExpandableObjectConverter
		where TList : ICollection
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if (destType == typeof(string) && value is TList)
				return ((TList)value).Count.ToString() + " " + typeof(TItem).Name + "s";
			return base.ConvertTo(context, culture, value, destType);
		}
	}

	/// <summary>
	/// The same for lists whose items are found by their Index.
	/// </summary>
	public class obvolorIndexedListConverter<TList, TItem> : obvolorListConverter<TList, TItem>
		where TList : ICollection
	{
	}
}

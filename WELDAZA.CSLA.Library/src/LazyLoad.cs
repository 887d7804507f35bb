namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// A plant-format value read once from the format XML: a null LazyLoad means "not read yet",
	/// while a LazyLoad holding null means "read, and not there".
	/// </summary>
	public class LazyLoad<T>
	{
		private T _Value;
		public LazyLoad(T value)
		{
			_Value = value;
		}
		public T Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
	}
}

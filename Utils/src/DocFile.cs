namespace Utils
{
	/// <summary>
	/// Summary description for DocFile.
	/// </summary>
	public class DocFile
	{
		/// <summary>
		/// The class has no members beyond this empty constructor.
		/// </summary>
		public DocFile()
		{
		}
	}
}

using System.IO;
using System.Text;
using Jaldalin.Base.Library;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Reads and writes a class as XML, in a string or a file, through the base library's
	/// GenericSerializer, which does the work.
	/// </summary>
	public static class SvgSerializer<T> where T : class
	{
		public static string StringSerialize(T t)
		{
			return GenericSerializer<T>.StringSerialize(t);
		}
		/// <summary>
		/// StringSerialize declares UTF-16, so the file is written in it.
		/// </summary>
		public static void WriteFile(T t, string fileName)
		{
			File.WriteAllText(fileName, StringSerialize(t), Encoding.Unicode);
		}
		public static T ReadFile(string fileName)
		{
			return GenericSerializer<T>.StringDeserialize(File.ReadAllText(fileName));
		}
	}
}

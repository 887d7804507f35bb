using System.IO;

namespace ROEditor
{
	internal class FstTmpSTRC
	{
		public  ushort thistype;
		public  uint   thisoff;
		public  string title;

		public FstTmpSTRC(ushort type, uint offset, string tl)
		{
			thistype = type;
			thisoff  = offset;
			title    = tl;
		}
		/// <summary>
		/// Writes each character's low byte and then a terminating zero byte, so "AB" takes 3
		/// bytes.
		/// </summary>
		private void WriteString(BinaryWriter bw, string str)
        {
			int len = str.Length;
			byte[] op = new byte[len + 1];

			for (int i = 0; i < len; i++) op[i] = (byte)str[i];

			bw.Write(op, 0, len + 1);
		}
		/// <summary>
		/// Record layout: 4-byte offset, 2-byte type, then the zero-terminated title.
		/// </summary>
		public void Write(System.IO.BinaryWriter bw)
		{
			bw.Write(thisoff);
			bw.Write(thistype);

			WriteString(bw, title);
		}
	}
}

using System;
using System.IO;
using ROFST_FILE;
using Xunit;

namespace ROEditor.Tests
{
	/// <summary>Tools ▸ Create RO.FST on a fresh RO database, before any group is made.</summary>
	public class EmptyROFSTTests : IDisposable
	{
		RODatabase db = new RODatabase();

		public void Dispose() { db.Dispose(); }

		[Fact]
		public void CreatesAnROFSTWithNoDatabasesWhenThereAreNoGroups()
		{
			using (Form1 f = Editor.Open(db))
				Priv.Click(f, "menuToolsROFST_Click");
			Assert.Equal(new[] { "Create RO.FST file: New RO.FST file created successfully." }, Dialogs.Messages.ToArray());
			using (BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(db.Dir, "RO.FST"))))
			{
				FST_FileHeader hdr = new FST_FileHeader();
				hdr.Read(br);
				br.BaseStream.Seek(hdr.dboffset, SeekOrigin.Begin);
				Assert.Equal(2u, br.ReadUInt32());
				Assert.Equal(0, br.ReadUInt16());
			}
		}
	}
}

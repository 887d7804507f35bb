using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using RODBInterface;
using Xunit;

namespace ROEditor.Tests
{
	public class JobTests : IDisposable
	{
		RODatabase db = new RODatabase();

		public void Dispose() { db.Dispose(); }

		[Fact]
		public void OpensTheDatabaseAndShowsTheTopGroups()
		{
			using (Form1 f = Editor.Open(db))
				Editor.DefinedGroup(f, "Setpoints");
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				Assert.NotNull(g);
				Assert.Equal("SP-", ((XmlElement)g.Tag).GetAttribute("AccPageIDPrefix"));
			}
			Assert.Empty(Dialogs.Messages);
		}
	}
}

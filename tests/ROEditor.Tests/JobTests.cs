using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RODBInterface;
using ROFields;
using ROFST_FILE;
using Xunit;

namespace ROEditor.Tests
{
	/// <summary>
	/// The RO editor's jobs, each on a fresh RO database of the SQL Server stand-in, reached through
	/// ROAPP.INI, FreeTDS and ODBC as the editor reaches it.
	/// </summary>
	public class JobTests : IDisposable
	{
		RODatabase db = new RODatabase();

		public void Dispose() { db.Dispose(); }

		static XmlElement El(TreeNode n) { return (XmlElement)n.Tag; }

		[Fact]
		public void OpensTheDatabaseAndShowsTheTopGroups()
		{
			using (Form1 f = Editor.Open(db))
			{
				Assert.Equal("Referenced Objects", Editor.Root(f).Text);
				Assert.Equal(0, Editor.Root(f).Nodes.Count);
				Editor.NewGroup(f, "Setpoints");
				Editor.NewGroup(f, "Graphics");
			}
			using (Form1 f = Editor.Open(db))
				Assert.Equal(new[] { "Graphics", "Setpoints" }, Editor.Root(f).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void CreatesATopLevelGroupWithItsOwnTable()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Assert.Equal("RO000001", El(g).GetAttribute("Table"));
				Assert.Equal("RO000002", Editor.DB(f).RODB_GetNextGroupTable());
			}
			using (Form1 f = Editor.Open(db))
			{
				XmlElement g = El(Editor.Node(Editor.Root(f), "Setpoints"));
				Assert.Equal("SP-", g.GetAttribute("AccPageIDPrefix"));
				Assert.Equal("<Name>", g.GetAttribute("MenuItem"));
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void ExpandsAGroupAndListsItsROs()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.NewRO(f, g, "SP2", "200");
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(new[] { "SP1", "SP2" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
				Editor.Select(f, g);
				ListView list = Priv.Get<ListView>(f, "roListView");
				Assert.Equal(new[] { "Name", "Value" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
				Assert.Equal("200", list.Items.Cast<ListViewItem>().First(i => i.Text == "SP2").SubItems[1].Text);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void CreatesASubgroupFromTheSubgroupDefinition()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.SubgroupDefinition(f, g);
				Editor.Select(f, g);
				Priv.Click(f, "menuNewGroup_Click");
				Editor.Type(f, "System", "Reactor Coolant");
				Editor.Toolbar(f, "Save");
				Assert.NotNull(Editor.Node(g, "Reactor Coolant"));
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal("obvolorGroup", El(Editor.Node(g, "Reactor Coolant")).Name);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void ANewSubgroupSavesTheEditedROFirstAndLeavesNothingOnCancel()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.SubgroupDefinition(f, g);
				TreeNode ro = Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, ro);
				Editor.Type(f, "Value", "200");
				Dialogs.Answer = DialogResult.Cancel;
				Priv.Click(f, "menuNewGroup_Click");
				Assert.Empty(El(g).GetElementsByTagName("obvolorGroup"));
				Dialogs.Answer = DialogResult.Yes;
				Priv.Click(f, "menuNewGroup_Click");
				Editor.Type(f, "System", "Reactor Coolant");
				Editor.Toolbar(f, "Save");
				Assert.Equal(2, Dialogs.Messages.Count(m => m.Contains("Do you want to save your changes?")));
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(new[] { "Reactor Coolant", "SP1" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray());
				Assert.Equal("200", El(Editor.Node(g, "SP1"))["Value"].InnerText);
			}
		}

		[Fact]
		public void ANewSubgroupLeftUnsavedForAnotherIsDroppedBeforeROFST()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.SubgroupDefinition(f, g);
				Editor.Select(f, g);
				Priv.Click(f, "menuNewGroup_Click");
				Editor.Type(f, "System", "Reactor Coolant");
				Dialogs.Answer = DialogResult.No;
				Priv.Click(f, "menuNewGroup_Click");
				Editor.Toolbar(f, "Cancel");
				Assert.Empty(El(g).GetElementsByTagName("obvolorGroup"));
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Contains("Create RO.FST file: New RO.FST file created successfully.", Dialogs.Messages);
		}

		[Fact]
		public void CreatesROFSTWhileANewSubgroupIsUnsaved()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.SubgroupDefinition(f, g);
				Editor.Select(f, g);
				Priv.Click(f, "menuNewGroup_Click");
				Editor.Type(f, "System", "Reactor Coolant");
				Dialogs.Answer = DialogResult.No;
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Contains("Create RO.FST file: New RO.FST file created successfully.", Dialogs.Messages);
		}

		[Fact]
		public void CreatesAnROFromItsGroupsFields()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				TreeNode ro = Editor.NewRO(f, g, "SP1", "100");
				Assert.Equal("Setpoints", El(ro).Name);
				Assert.Equal("SP1", El(ro).GetAttribute("AccPageID"));
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal("100", El(Editor.Node(g, "SP1"))["Value"].InnerText);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void ANewROIsSavedAfterItsGroupIsDoubleClicked()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.Select(f, g);
				Priv.Click(f, "menuNewRefObj_Click");
				Priv.Click(f, "roTreeView_OnDoubleClick");
				Editor.Type(f, "Name", "SP1");
				Editor.Type(f, "Value", "100");
				Editor.Toolbar(f, "Save");
				Assert.Equal("Setpoints", g.Text);
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal("100", El(Editor.Node(g, "SP1"))["Value"].InnerText);
			}
		}

		[Fact]
		public void EditsAndSavesAnRO()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				TreeNode ro = Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, ro);
				Editor.Type(f, "Name", "SP9");
				Editor.Toolbar(f, "Save");
				Assert.Equal("SP9", ro.Text);
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal("SP9", El(Editor.Node(g, "SP9")).GetAttribute("AccPageID"));
			}
			Assert.Empty(Dialogs.Messages);
		}

		/// <summary>The stand-in's SQLite refuses every insert into and update of the table from now on.</summary>
		static void RefuseWrites(Form1 f, string table)
		{
			object dbe = Priv.Get<object>(Editor.DB(f), "DBE");
			foreach (string op in new[] { "INSERT", "UPDATE" })
			{
				Priv.Call(dbe, "Command", "CREATE TRIGGER refuse_" + op + " BEFORE " + op + " ON " + table + " BEGIN SELECT RAISE(ABORT, 'refused'); END;");
				Priv.Call(dbe, "NonQuery");
				Priv.Call(dbe, "CommandDispose");
			}
		}

		[Fact]
		public void ANewROTheDatabaseRefusesStaysUnsavedAndGoesOnCancel()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				RefuseWrites(f, El(g).GetAttribute("Table"));
				Assert.Null(Editor.NewRO(f, g, "SP1", "100"));
				Assert.True(Priv.Get<ToolBarButton>(f, "tbtnSave").Enabled);
				Editor.Toolbar(f, "Cancel");
				Assert.Empty(El(g).GetElementsByTagName("Setpoints"));
			}
			Assert.Contains(Dialogs.Messages, m => m.StartsWith("Database Write Error"));
		}

		[Fact]
		public void AnROTheDatabaseRefusesToUpdateOrCopyStaysUnsavedAndSingle()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				TreeNode ro = Editor.NewRO(f, g, "SP1", "100");
				RefuseWrites(f, El(g).GetAttribute("Table"));
				Editor.Select(f, ro);
				Editor.Type(f, "Value", "200");
				Editor.Toolbar(f, "Save");
				Assert.True(Priv.Get<ToolBarButton>(f, "tbtnSave").Enabled);
				Editor.Type(f, "Name", "SP2");
				Editor.Toolbar(f, "Save As");
				Assert.Equal(1, El(g).GetElementsByTagName("Setpoints").Count);
				Assert.Equal(new[] { "SP1", "SP1" }, new[] { El(ro)["Name"].InnerText, El(ro).GetAttribute("AccPageID") });
				Assert.True(Editor.Edit(f).DataChanged());
			}
		}

		[Fact]
		public void RefusesAnROWhoseMenuTitleIsTaken()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.AccPageID(f, g, "<Value>", "SP-");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.NewRO(f, g, "SP1", "200");
				Assert.Contains("\"Menu\" values must be unique", Dialogs.Messages.Single());
				Assert.Equal(1, g.Nodes.Count);
			}
		}

		[Fact]
		public void SaveAsDuplicateRestoreAndCancel()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				TreeNode ro = Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, ro);
				Editor.Type(f, "Value", "999");
				Editor.Toolbar(f, "Restore");
				Assert.Equal("100", ((TextBox)Priv.Get<Hashtable>(Editor.Edit(f), "myHT")["Value"]).Text);
				Editor.Toolbar(f, "Duplicate");
				Editor.Type(f, "Name", "SP2");
				Editor.Toolbar(f, "Save");
				Assert.Equal(new[] { "SP1", "SP2" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray());
				Editor.Type(f, "Name", "SP3");
				Editor.Toolbar(f, "Save As");
				Assert.Equal(3, g.Nodes.Count);
				Editor.Type(f, "Value", "1");
				Editor.Toolbar(f, "Cancel");
				Assert.Null(Editor.Edit(f));
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(new[] { "SP1", "SP2", "SP3" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t).ToArray());
				Assert.Equal("100", El(Editor.Node(g, "SP1"))["Value"].InnerText);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void DeletesAnROAndAGroup()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, Editor.NewRO(f, g, "SP2", "200"));
				Priv.Click(f, "menuRODelete_Click");
				Assert.Equal(new[] { "SP1" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
				Editor.NewGroup(f, "Graphics");
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(1, g.Nodes.Count);
				Editor.Select(f, Editor.Node(Editor.Root(f), "Graphics"));
				Priv.Click(f, "menuRODelete_Click");
			}
			using (Form1 f = Editor.Open(db))
				Assert.Equal(new[] { "Setpoints" }, Editor.Root(f).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void DeletingTheROBeingEditedClosesItsForm()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.Select(f, Editor.NewRO(f, g, "SP1", "100"));
				Assert.NotNull(Editor.Edit(f));
				Priv.Click(f, "menuRODelete_Click");
				Assert.Null(Editor.Edit(f));
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void GroupPropertiesRenameEveryROsAccessoryPageID()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.NewRO(f, g, "SP2", "200");
				Editor.AccPageID(f, g, "V<Value>", "SET-", "Set Points");
				Assert.Equal("Set Points", g.Text);
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Set Points");
				Assert.Equal("SET-", El(g).GetAttribute("AccPageIDPrefix"));
				g.Expand();
				Application.DoEvents();
				Assert.Equal("V200", El(Editor.Node(g, "SP2")).GetAttribute("AccPageID"));
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void GroupPropertiesKeepAnROOfOneFieldOutOfTheGroupsRecord()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Limits");
				Editor.Select(f, g);
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Limits", -1));
				Editor.NewField(def, "Value", "rbSingleLine", Editor.Length("10"));
				Editor.Use(def, "Value");
				Priv.Get<TextBox>(def, "tbRetVal").Text = Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Value>";
				Priv.Click(def, "btnOK_Click");
				Priv.Click(f, "menuNewRefObj_Click");
				Editor.Type(f, "Value", "150");
				Editor.Toolbar(f, "Save");
				Editor.AccPageID(f, g, "<Value>", "L-");
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Limits");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(new[] { "150" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void RODefinitionChangesTheMenuTitles()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Assert.Equal(new[] { "Name", "Value" }, Priv.Get<ListBox>(def, "lboxInUse").Items.Cast<string>().ToArray());
				Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Name,6> = <Value>";
				Priv.Click(def, "btnOK_Click");
			}
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.Node(Editor.Root(f), "Setpoints");
				g.Expand();
				Application.DoEvents();
				Assert.Equal("SP1    = 100", g.Nodes[0].Text);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void AFieldRenamedInTheGroupsPropertiesShowsItsValueUnderTheNewName()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				// RO ▸ Properties ▸ Referenced Object Definition: the Value field edited to Setting, then OK, OK.
				System.Collections.Generic.List<Form> shown = new System.Collections.Generic.List<Form>();
				Dialogs.OnDialog = dlg =>
				{
					shown.Add(dlg);
					if (dlg is GroupDefFrm)
						Priv.Click(dlg, "btnRODef_Click");
					else if (dlg is RODefFrm)
					{
						Priv.Get<ListBox>(dlg, "lboxInUse").SelectedIndex = 1;
						Priv.Click(dlg, "btnEdit_Click");
					}
					else if (dlg is FieldTypeDefFrm)
					{
						Priv.Get<TextBox>(dlg, "tbFieldName").Text = "Setting";
						Priv.Click(dlg, "btnContinue_Click");
						return;
					}
					else
						Editor.Length("10")(dlg);
					Priv.Click(dlg, "btnOK_Click");
				};
				Editor.Select(f, g);
				Priv.Click(f, "menuROProperties_Click");
				// Each dialog is disposed as it closes: left to the collector, a window it owned (a
				// message box) lays it out from Mono's finalizer, which ends the editor.
				Assert.Equal(4, shown.Count);
				Assert.All(shown, d => Assert.True(d.IsDisposed, d.Name));
				g.Expand();
				Application.DoEvents();
				Editor.Select(f, Editor.Node(g, "SP1"));
				Priv.Click(f, "menuROEdit_Click");
				Assert.Equal("100", ((TextBox)Priv.Get<Hashtable>(Editor.Edit(f), "myHT")["Setting"]).Text);
			}
		}

		[Fact]
		public void KeepsTheRODefinitionOpenForARefusedMenuValue()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				def.Show();
				Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Nope>";
				Priv.Get<Button>(def, "btnOK").PerformClick();
				Assert.Equal(DialogResult.None, def.DialogResult);
			}
			Assert.Contains("Menu Value not in In Use field list", Dialogs.Messages.Single());
		}

		[Fact]
		public void AcceptsAMenuValueWithAGreaterThanSignBetweenFields()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Name> > <Value>";
				Priv.Click(def, "btnOK_Click");
				Assert.Equal(DialogResult.OK, def.DialogResult);
			}
			Assert.Empty(Dialogs.Messages);
		}

		[Fact]
		public void DefinesEachFieldType()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Setpoints");
				ObvolorXmlElement elem = (ObvolorXmlElement)g.Tag;
				RODefFrm def = Dialogs.Keep(new RODefFrm(elem, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Editor.NewField(def, "Name", "rbSingleLine", Editor.Length("20"));
				Editor.NewField(def, "Notes", "rbVariableTxt", Editor.Length("200"));
				Editor.NewField(def, "Limits", "rbTable", Editor.Length("300"));
				Editor.NewField(def, "Curve", "rbXYPlot", Editor.Length("300"));
				Editor.NewField(def, "Drawing", "rbImage", null);
				Editor.NewField(def, "Setting", "rbCombination", dlg =>
				{
					Priv.Get<CheckBox>(dlg, "cbFixed").Checked = true;
					Priv.Get<TextBox>(dlg, "tbFixed").Text = "12";
					Priv.Get<CheckBox>(dlg, "cbTable").Checked = true;
					Priv.Get<TextBox>(dlg, "tbTable").Text = "100";
					Priv.Click(dlg, "btnOK_Click");
				});
				ArrayList flds = Editor.DB(f).RODB_GetFields(elem, 2);
				Assert.Equal(new[] { "Curve:8", "Drawing:32", "Limits:10", "Name:1", "Notes:2", "Setting:128" },
					flds.Cast<ROField>().Select(x => x.GetFieldname + ":" + x.GetFieldType).OrderBy(x => x).ToArray());
				// Editing a field's length rewrites its definition.
				ROField name = flds.Cast<ROField>().First(x => x.GetFieldname == "Name");
				Dialogs.OnDialog = Editor.Length("25");
				Priv.Click(Dialogs.Keep(new FieldTypeDefFrm(name, Editor.DB(f), elem, 2, flds, new ArrayList())), "btnContinue_Click");
				Assert.Contains("<xsd:maxLength value=\"25\"", Editor.DB(f).RODB_GetSchemaPiece(name.GetMasterRecID, "ROMaster"));
				// An RO's form has a box for each, a Find File button for the image, a choice for the combination.
				foreach (string fld in new[] { "Name", "Notes", "Limits", "Curve", "Drawing", "Setting" })
					Editor.Use(def, fld);
				Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Name>";
				Priv.Click(def, "btnOK_Click");
				Editor.Select(f, g);
				Priv.Click(f, "menuNewRefObj_Click");
				Assert.Equal(new[] { "Curve", "Image_Filename", "Image_Height", "Image_Width", "Limits", "Name", "Notes", "Settinga", "Settingc" },
					Priv.Get<Hashtable>(Editor.Edit(f), "myHT").Keys.Cast<string>().OrderBy(k => k).ToArray());
				Assert.True(Priv.Get<Button>(Editor.Edit(f), "btnFindFile").Visible);
				Assert.Equal("Setting", Editor.Edit(f).Controls.OfType<GroupBox>().Single().Text);
			}
			Assert.Equal(new[] { "Referenced Object Definition: Update Generic definition?" }, Dialogs.Messages.ToArray());
		}

		[Fact]
		public void ImageAndCombinationFieldTypeDialogsCloseAfterTheSave()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				int closed = 0;
				foreach (string type in new[] { "rbImage", "rbCombination" })
				{
					Dialogs.OnDialog = dlg =>
					{
						if (dlg is FieldTypeDefFrm)
						{
							int before = closed;
							dlg.FormClosing += delegate { closed++; };
							Priv.Get<TextBox>(dlg, "tbFieldName").Text = type;
							Priv.Get<RadioButton>(dlg, type).Checked = true;
							Priv.Click(dlg, "btnContinue_Click");
							if (closed == before) { closed--; dlg.Close(); }
						}
						else
						{
							Priv.Get<CheckBox>(dlg, "cbFixed").Checked = true;
							Priv.Get<TextBox>(dlg, "tbFixed").Text = "12";
							Priv.Click(dlg, "btnOK_Click");
						}
					};
					Priv.Click(def, "btnNew_Click");
				}
				Assert.Equal(2, closed);
			}
		}

		[Fact]
		public void ANewImageFieldWhoseSaveFailsIsNotListed()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				// The group is deleted, as by another user, while its definition is open.
				Assert.True(Editor.DB(f).RODB_DeleteGroup(El(g), null, null));
				Editor.NewField(def, "Drawing", "rbImage", null);
				Assert.Empty(Priv.Get<ListBox>(def, "lboxAvail").Items);
			}
			Assert.Contains(Dialogs.Messages, m => m.StartsWith("Database Write Error"));
		}

		[Fact]
		public void ANewFieldRefusedForNoTypeAndCancelledIsNotListed()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "GroupFieldsInUse", "Setpoints", -1));
				Dialogs.OnDialog = dlg =>
				{
					Priv.Get<TextBox>(dlg, "tbFieldName").Text = "Ghost";
					Priv.Click(dlg, "btnContinue_Click");
					dlg.Close();
				};
				Priv.Click(def, "btnNew_Click");
				Assert.Empty(Priv.Get<ListBox>(def, "lboxAvail").Items);
			}
			Assert.Contains("Must define a field type.", Dialogs.Messages.Single());
		}

		[Fact]
		public void AFieldListClickedAfterAFieldDialogOffersAdd()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.NewGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				def.Show();
				Editor.NewField(def, "Name", "rbSingleLine", Editor.Length("20"));
				ListBox avail = Priv.Get<ListBox>(def, "lboxAvail");
				avail.SelectedIndex = 0;
				avail.Select();
				Application.DoEvents();
				Assert.True(Priv.Get<Button>(def, "btnAdd").Enabled);
			}
		}

		[Fact]
		public void CreatesROFSTThatTheFileClassesReadBack()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.NewRO(f, g, "SP2", "200");
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Equal(new[] { "Create RO.FST file: New RO.FST file created successfully." }, Dialogs.Messages.ToArray());
			FstDb dbi = ReadFST().Single();
			Assert.Equal(1, dbi.Info.dbiID);
			Assert.Equal(1, dbi.Info.dbiType);
			Assert.Equal(3, dbi.Info.dbiAW);
			Assert.Equal("Setpoints", dbi.Title);
			Assert.Equal("SP-", dbi.Prefix);
			Assert.Equal(new[] { "SP1 1 100", "SP2 1 200" }, dbi.ROs);
		}

		[Fact]
		public void CreatesROFSTForAGroupWithNoReturnValue()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Priv.Get<TextBox>(def, "tbRetVal").Text = "";
				Priv.Click(def, "btnOK_Click");
				Editor.NewRO(f, g, "SP1", "100");
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Equal(new[] { "Create RO.FST file: New RO.FST file created successfully." }, Dialogs.Messages.ToArray());
			Assert.Equal(new[] { "SP1 1 " }, ReadFST().Single().ROs);
		}

		[Fact]
		public void CreatesROFSTRightAfterANewTopGroup()
		{
			using (Form1 f = Editor.Open(db))
			{
				Editor.NewGroup(f, "Graphics");
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Equal(new[] { "Create RO.FST file: New RO.FST file created successfully." }, Dialogs.Messages.ToArray());
			FstDb dbi = ReadFST().Single();
			Assert.Equal("Graphics", dbi.Title);
			Assert.Empty(dbi.ROs);
		}

		[Fact]
		public void OpensAnROFromTheGroupsListAfterROFST()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, g);
				Priv.Click(f, "menuToolsROFST_Click");
				Assert.Null(Priv.Get<ListView>(f, "roListView"));
				Editor.Select(f, Editor.Root(f));
				Editor.Select(f, g);
				Priv.Get<ListView>(f, "roListView").Items[0].Selected = true;
				Priv.Click(f, "roListView_OnDoubleClick");
				Assert.Equal("100", ((TextBox)Priv.Get<Hashtable>(Editor.Edit(f), "myHT")["Value"]).Text);
			}
		}

		[Fact]
		public void NewROInTheGroupLeftSelectedAfterROFSTIsListedOnce()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Editor.Select(f, g);
				Priv.Click(f, "menuToolsROFST_Click");
				Editor.NewRO(f, g, "SP2", "200");
				g.Expand();
				Application.DoEvents();
				Assert.Equal(new[] { "SP1", "SP2" }, g.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			}
		}

		[Fact]
		public void NewROInATopGroupWithNoFieldsOnlyShowsAMessage()
		{
			using (Form1 f = Editor.Open(db))
			{
				Editor.Select(f, Editor.NewGroup(f, "Graphics"));
				Priv.Click(f, "menuNewRefObj_Click");
				Assert.Null(Editor.Edit(f));
			}
			Assert.Contains("Definition does not exist", Dialogs.Messages.Single());
		}

		[Fact]
		public void RefusesATopGroupWhoseNameIsTaken()
		{
			using (Form1 f = Editor.Open(db))
			{
				Editor.NewGroup(f, "Setpoints");
				Dialogs.OnDialog = dlg => { Priv.Get<TextBox>(dlg, "tbGroup").Text = "Setpoints"; Priv.Click(dlg, "btnOK_Click"); dlg.DialogResult = DialogResult.Cancel; };
				Priv.Click(f, "menuNewGroup_Click");
				Assert.Contains("\"Menu\" values must be unique", Dialogs.Messages.Single());
				Assert.Equal(1, Editor.Root(f).Nodes.Count);
				Assert.Equal("RO000002", Editor.DB(f).RODB_GetNextGroupTable());
			}
		}

		[Fact]
		public void ROFSTKeepsImagesAndTheChosenFormOfACombination()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Editor.NewField(def, "Drawing", "rbImage", null);
				Editor.NewField(def, "Setting", "rbCombination", dlg =>
				{
					Priv.Get<CheckBox>(dlg, "cbFixed").Checked = true;
					Priv.Get<TextBox>(dlg, "tbFixed").Text = "12";
					Priv.Get<CheckBox>(dlg, "cbTable").Checked = true;
					Priv.Get<TextBox>(dlg, "tbTable").Text = "100";
					Priv.Click(dlg, "btnOK_Click");
				});
				Editor.Use(def, "Drawing");
				Editor.Use(def, "Setting");
				Priv.Get<TextBox>(def, "tbRetVal").Text = "<Setting>";
				Priv.Click(def, "btnOK_Click");
				Editor.Select(f, g);
				Priv.Click(f, "menuNewRefObj_Click");
				Editor.Type(f, "Name", "SP1");
				Editor.Type(f, "Value", "7");
				Editor.Type(f, "Image_Filename", "plot.png");
				Editor.Type(f, "Image_Height", "10");
				Editor.Type(f, "Image_Width", "20");
				// The filename box focused, the toolbar's Zoom (View Image) shows the image itself.
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(20, 10)) bmp.Save(Path.Combine(db.Dir, "plot.png"));
				Priv.Call(Editor.Edit(f), "textbox_zoombtn", Priv.Get<Hashtable>(Editor.Edit(f), "myHT")["Image_Filename"], EventArgs.Empty);
				string viewer = null;
				Dialogs.OnDialog = dlg => { viewer = dlg.GetType().Name; dlg.Close(); };
				Editor.Toolbar(f, "Zoom");
				Assert.Equal("ImageDialog", viewer);
				Editor.Edit(f).Controls.OfType<GroupBox>().Single().Controls.OfType<RadioButton>().First(r => r.Text == "Table").Checked = true;
				Editor.Type(f, "Settingc", "T1");
				Editor.Toolbar(f, "Save");
				Priv.Click(f, "menuToolsROFST_Click");
				// The table form was chosen: type 2.
				Assert.Equal(new[] { "SP1 2 T1" }, ReadFST().Single().ROs);
				def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Priv.Get<TextBox>(def, "tbRetVal").Text = "<Drawing>";
				Priv.Click(def, "btnOK_Click");
				Priv.Click(f, "menuToolsROFST_Click");
			}
			// An image: its file, its class (none), height and width in hex, one a line.
			Assert.Equal(new[] { "SP1 8 plot.png\\n00000000\\n000a\\n0014" }, ReadFST().Single().ROs);
			Assert.True(File.Exists(Path.Combine(db.Dir, "ROFST.Old")));
		}

		[Fact]
		public void CreatesROFSTAgainAfterAFieldIsAddedToTheReturnValue()
		{
			using (Form1 f = Editor.Open(db))
			{
				TreeNode g = Editor.DefinedGroup(f, "Setpoints");
				Editor.NewRO(f, g, "SP1", "100");
				Priv.Click(f, "menuToolsROFST_Click");
				RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
				Editor.NewField(def, "Units", "rbSingleLine", Editor.Length("10"));
				Editor.Use(def, "Units");
				Priv.Get<TextBox>(def, "tbRetVal").Text = "<Value> <Units>";
				Priv.Click(def, "btnOK_Click");
				Priv.Click(f, "menuToolsROFST_Click");
			}
			Assert.Equal(2, Dialogs.Messages.Count(m => m.Contains("New RO.FST file created successfully.")));
			Assert.Equal(new[] { "SP1 1 100 " }, ReadFST().Single().ROs);
		}

		[Fact]
		public void GraphicStatsKeepAHeightAndWidthPastTheShortRange()
		{
			GrfStats stats = new GrfStats();
			stats.Load("plot.png\n00000000\n0112\n0226");
			Assert.Equal(274 * 120, stats.PixFileHeight);
			Assert.Equal(550 * 60, stats.PixFileWidth);
		}

		/// <summary>An RO form of a group with the image field Drawing in use; its file name box.</summary>
		static TextBox ImageFileBox(Form1 f)
		{
			TreeNode g = Editor.DefinedGroup(f, "Setpoints");
			RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, Editor.DB(f), "FieldsInUse", "Setpoints", -1));
			Editor.NewField(def, "Drawing", "rbImage", null);
			Editor.Use(def, "Drawing");
			Priv.Click(def, "btnOK_Click");
			Editor.Select(f, g);
			Priv.Click(f, "menuNewRefObj_Click");
			return (TextBox)Priv.Get<Hashtable>(Editor.Edit(f), "myHT")["Image_Filename"];
		}

		[Fact]
		public void AnImageFileOfAnotherTypeTypedInIsRefusedAndCleared()
		{
			using (Form1 f = Editor.Open(db))
			{
				TextBox file = ImageFileBox(f);
				File.WriteAllText(Path.Combine(db.Dir, "drawing.ps"), "%!PS");
				file.Text = "drawing.ps";
				file.Modified = true;
				Priv.Call(Editor.Edit(f), "GraphicText_lostfocus", file, EventArgs.Empty);
				Assert.Equal("", file.Text);
			}
			Assert.Contains("Not a supported graphics file type.", Dialogs.Messages.Single());
		}

		[Fact]
		public void AnImageFileFromElsewhereReplacesTheOlderLocalCopy()
		{
			using (Form1 f = Editor.Open(db))
			{
				TextBox file = ImageFileBox(f);
				string local = Path.Combine(db.Dir, "plot.png"), other = Path.Combine(db.Dir, "new", "plot.png");
				Directory.CreateDirectory(Path.GetDirectoryName(other));
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(20, 10)) bmp.Save(local);
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(30, 10)) bmp.Save(other);
				File.SetLastWriteTime(local, DateTime.Now.AddDays(-1));
				Dialogs.Answer = DialogResult.Yes;
				file.Text = other;
				file.Modified = true;
				Priv.Call(Editor.Edit(f), "GraphicText_lostfocus", file, EventArgs.Empty);
				Assert.Equal(File.ReadAllBytes(other), File.ReadAllBytes(local));
			}
			Assert.Contains("An older copy of the selected file", Dialogs.Messages.Single());
		}

		class FstDb
		{
			public ROFST_DbInfo Info = new ROFST_DbInfo();
			public string Title, Prefix;
			public string[] ROs;
		}

		/// <summary>
		/// RO.FST read as the main program reads it: the header leads to the DB-info block, each
		/// DB's id index to its RO records (id, parent, -1, type, value, accessory page id), here
		/// given as "accpageid type value", sorted.
		/// </summary>
		FstDb[] ReadFST()
		{
			using (BinaryReader br = new BinaryReader(File.OpenRead(Path.Combine(db.Dir, "RO.FST"))))
			{
				FST_FileHeader hdr = new FST_FileHeader();
				hdr.Read(br);
				Assert.Equal(hdr.GetStructSize(), hdr.hSize);
				br.BaseStream.Seek(hdr.dboffset, SeekOrigin.Begin);
				br.ReadUInt32();
				FstDb[] dbs = new FstDb[br.ReadUInt16()];
				for (int i = 0; i < dbs.Length; i++)
				{
					dbs[i] = new FstDb();
					dbs[i].Info.ReadValues(br);
				}
				foreach (FstDb d in dbs)
				{
					d.Title = ZString(br);
					d.Prefix = ZString(br);
				}
				foreach (FstDb d in dbs)
				{
					System.Collections.Generic.List<string> ros = new System.Collections.Generic.List<string>();
					br.BaseStream.Seek(d.Info.dbiIL, SeekOrigin.Begin);
					for (int i = 0; i < (d.Info.dbiAL - d.Info.dbiIL) / 8; i++)
					{
						uint id = br.ReadUInt32();
						uint off = br.ReadUInt32();
						long back = br.BaseStream.Position;
						br.BaseStream.Seek(off, SeekOrigin.Begin);
						Assert.Equal(id, br.ReadUInt32());
						br.ReadUInt32();
						if (br.ReadInt16() == -1)
						{
							ushort type = br.ReadUInt16();
							string val = ZString(br).Replace("\n", "\\n");
							ros.Add(ZString(br) + " " + type + " " + val);
						}
						br.BaseStream.Seek(back, SeekOrigin.Begin);
					}
					ros.Sort();
					d.ROs = ros.ToArray();
				}
				return dbs;
			}
		}

		static string ZString(BinaryReader br)
		{
			StringBuilder sb = new StringBuilder();
			for (byte b = br.ReadByte(); b != 0; b = br.ReadByte()) sb.Append((char)b);
			return sb.ToString();
		}

		[Fact]
		public void ShowsTheAboutBox()
		{
			using (Form1 f = Editor.Open(db))
			{
				string[] shown = null;
				Dialogs.OnDialog = dlg => { shown = new[] { dlg.Text, dlg.Controls["lblProgName"].Text, dlg.Controls["lblUserID"].Text }; dlg.Close(); };
				Priv.Click(f, "menuHelpAbout_Click");
				Assert.Equal(new[] { "About RO Editor", "Referenced Object Editor", "User ID: " + Environment.UserName.ToUpper() }, shown);
			}
		}
	}
}

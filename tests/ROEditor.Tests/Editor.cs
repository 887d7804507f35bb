// Test helpers: the RO editor's jobs done as a user does them, through its own windows and handlers.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using RODBInterface;

namespace ROEditor.Tests
{
	public static class Editor
	{
		public static Form1 Open(RODatabase d)
		{
			Dialogs.Start();
			Form1 f = new Form1(d.Dir, null);
			f.Show();
			Application.DoEvents();
			return f;
		}

		public static TreeView Tree(Form1 f) { return Priv.Get<TreeView>(f, "roTreeView"); }
		public static RODB DB(Form1 f) { return Priv.Get<RODB>(f, "myrodb"); }
		public static TreeNode Root(Form1 f) { return Tree(f).Nodes[0]; }

		public static TreeNode Node(TreeNode parent, string text)
		{
			return parent.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
		}

		public static void Select(Form1 f, TreeNode n)
		{
			Tree(f).SelectedNode = n;
			Application.DoEvents();
		}

		/// <summary>RO ▸ New ▸ Group at the root.</summary>
		public static TreeNode NewGroup(Form1 f, string name)
		{
			Select(f, Root(f));
			Dialogs.OnDialog = dlg => { Priv.Get<TextBox>(dlg, "tbGroup").Text = name; Priv.Click(dlg, "btnOK_Click"); };
			Priv.Click(f, "menuNewGroup_Click");
			return Node(Root(f), name);
		}

		/// <summary>New... in an RO definition: the field type dialog, then the field's own dialog, which fill completes.</summary>
		public static void NewField(RODefFrm def, string name, string typeButton, Action<Form> fill)
		{
			Dialogs.OnDialog = dlg =>
			{
				if (dlg is FieldTypeDefFrm)
				{
					Priv.Get<TextBox>(dlg, "tbFieldName").Text = name;
					Priv.Get<RadioButton>(dlg, typeButton).Checked = true;
					Priv.Click(dlg, "btnContinue_Click");
					dlg.Close();
				}
				else
					fill(dlg);
			};
			Priv.Click(def, "btnNew_Click");
		}

		public static Action<Form> Length(string len)
		{
			return dlg => { Priv.Get<TextBox>(dlg, "tbLength").Text = len; Priv.Click(dlg, "btnOK_Click"); };
		}

		/// <summary>Moves the named available field into the In Use list.</summary>
		public static void Use(RODefFrm def, string name)
		{
			ListBox avail = Priv.Get<ListBox>(def, "lboxAvail");
			avail.SelectedIndex = avail.Items.IndexOf(name);
			Priv.Click(def, "btnAdd_Click");
		}

		/// <summary>
		/// A group with single-line fields Name and Value in use: return value "&lt;Value&gt;", menu
		/// value "&lt;Name&gt;", accessory page id "&lt;Name&gt;" with prefix "SP-".
		/// </summary>
		public static TreeNode DefinedGroup(Form1 f, string name)
		{
			TreeNode g = NewGroup(f, name);
			Select(f, g);
			ObvolorXmlElement elem = (ObvolorXmlElement)g.Tag;
			RODefFrm def = Dialogs.Keep(new RODefFrm(elem, DB(f), "FieldsInUse", name, -1));
			NewField(def, "Name", "rbSingleLine", Length("20"));
			NewField(def, "Value", "rbSingleLine", Length("10"));
			Use(def, "Name");
			Use(def, "Value");
			Priv.Get<TextBox>(def, "tbRetVal").Text = "<Value>";
			Priv.Get<TextBox>(def, "tbMenuVal").Text = "<Name>";
			Priv.Click(def, "btnOK_Click");
			AccPageID(f, g, "<Name>", "SP-");
			return g;
		}

		/// <summary>The group's subgroup definition: the single-line field System in use, menu value "&lt;System&gt;".</summary>
		public static void SubgroupDefinition(Form1 f, TreeNode g)
		{
			RODefFrm def = Dialogs.Keep(new RODefFrm((ObvolorXmlElement)g.Tag, DB(f), "GroupFieldsInUse", g.Text, -1));
			NewField(def, "System", "rbSingleLine", Length("30"));
			Use(def, "System");
			Priv.Get<TextBox>(def, "tbMenuVal").Text = "<System>";
			Priv.Click(def, "btnOK_Click");
		}

		/// <summary>RO ▸ Properties of a group: a new accessory page id value and prefix, typed in.</summary>
		public static void AccPageID(Form1 f, TreeNode g, string value, string prefix, string rename = null)
		{
			Select(f, g);
			Dialogs.OnDialog = dlg =>
			{
				if (rename != null)
					Priv.Get<TextBox>(dlg, "tbGroup").Text = rename;
				TextBox val = Priv.Get<TextBox>(dlg, "tbValue");
				val.Text = value;
				val.Modified = true;
				TextBox pre = Priv.Get<TextBox>(dlg, "tbPrefix");
				pre.Text = prefix;
				pre.Modified = true;
				Priv.Click(dlg, "btnOK_Click");
			};
			Priv.Click(f, "menuROProperties_Click");
		}

		public static ctlXMLEditLib.ctlXMLEdit Edit(Form1 f) { return Priv.Get<ctlXMLEditLib.ctlXMLEdit>(f, "ctlXMLEdit2"); }

		/// <summary>Types into the edit form's field of that element name.</summary>
		public static void Type(Form1 f, string field, string text)
		{
			((TextBox)Priv.Get<Hashtable>(Edit(f), "myHT")[field]).Text = text;
		}

		public static void Toolbar(Form1 f, string button)
		{
			ToolBar bar = Priv.Get<ToolBar>(f, "tbar");
			ToolBarButton b = bar.Buttons.Cast<ToolBarButton>().First(x => x.Text == button);
			Priv.Call(f, "tbar_OnClick", bar, new ToolBarButtonClickEventArgs(b));
			Application.DoEvents();
		}

		/// <summary>RO ▸ New ▸ Referenced Object in the selected group, filled and saved.</summary>
		public static TreeNode NewRO(Form1 f, TreeNode group, string name, string value)
		{
			Select(f, group);
			Priv.Click(f, "menuNewRefObj_Click");
			Type(f, "Name", name);
			Type(f, "Value", value);
			Toolbar(f, "Save");
			return Node(group, name);
		}
	}
}

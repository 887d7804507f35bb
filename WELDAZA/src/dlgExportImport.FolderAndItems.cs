using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
	/// <summary>
	/// The folder export (.expx: entry 0 the folder document with its formats, annotation types and
	/// procedure set; then one entry per procedure) and the import steps that read it back.
	/// </summary>
	public partial class dlgExportImport : Form
	{
		private Dictionary<int, int> Old2NewAnnotationType;

		#region Import file
		private void btnImport_Click(object sender, EventArgs e)
		{
			ofd.Filter = MyFolder != null ? "Exported Procedure Sets (*.expx)|*.expx" : "Exported Procedures (*.pxml)|*.pxml";
			if (ofd.ShowDialog(this) != DialogResult.OK || ofd.FileName == string.Empty) return;
			if (MyFolder != null)
			{
				try { MyExpxZipFile = new ZipFile(ofd.FileName, System.Text.Encoding.UTF8); }
				catch (Exception ex)
				{
					// A file that is no zip archive (garbage, or cut off) is shown and not taken.
					MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			txtImport.Text = ofd.FileName;
		}
		private void txtImport_TextChanged(object sender, EventArgs e)
		{
			btnDoImport.Enabled = txtImport.TextLength > 0;
			lblImportStatus.Text = btnDoImport.Enabled ? "Ready To Perform Import" : "Awaiting Import File Name:";
		}
		#endregion

		#region Folder export
		private void ExportFolder(XmlDocument xd, FolderInfo fi, string nodename)
		{
			XmlElement xn = xd.CreateElement(nodename);
			xd.AppendChild(xn);
			xn.Attributes.SetNamedItem(AddAttribute(xd, "folderid", fi.FolderID.ToString()));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "name", fi.Name));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "title", fi.Title));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "shortname", fi.ShortName));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "formatid", fi.FormatID.ToString()));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "formatfilename", fi.MyFormat == null ? "" : fi.MyFormat.Name));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "config", fi.Config));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "dts", fi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
			xn.Attributes.SetNamedItem(AddAttribute(xd, "usrid", fi.UsrID));
			XmlElement xe = xd.CreateElement("formats");
			xn.AppendChild(xe);
			foreach (FormatInfo fmt in FormatInfoList.Get())
			{
				XmlElement xf = xd.CreateElement("format");
				xf.Attributes.SetNamedItem(AddAttribute(xd, "formatid", fmt.FormatID.ToString()));
				xf.Attributes.SetNamedItem(AddAttribute(xd, "name", fmt.Name));
				xe.AppendChild(xf);
			}
			xe = xd.CreateElement("annotationtypes");
			xn.AppendChild(xe);
			foreach (AnnotationTypeInfo ati in AnnotationTypeInfoList.Get())
			{
				XmlElement xa = xd.CreateElement("annotationtype");
				xa.Attributes.SetNamedItem(AddAttribute(xd, "typeid", ati.TypeID.ToString()));
				xa.Attributes.SetNamedItem(AddAttribute(xd, "name", ati.Name));
				xa.Attributes.SetNamedItem(AddAttribute(xd, "config", ati.Config));
				xe.AppendChild(xa);
			}
			List<ProcedureInfo> procs = new List<ProcedureInfo>();
			if (fi.FolderDocVersionCount > 0)
			{
				DocVersionInfo dvi = fi.FolderDocVersions[0];
				XmlElement xv = xd.CreateElement("docversion");
				xv.Attributes.SetNamedItem(AddAttribute(xd, "versionid", dvi.VersionID.ToString()));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "versiontype", dvi.VersionType.ToString()));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "name", dvi.Name));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "title", dvi.Title));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "formatid", dvi.FormatID.ToString()));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "formatfilename", dvi.MyFormat == null ? "" : dvi.MyFormat.Name));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "config", dvi.Config));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "dts", dvi.DTS.ToString("MM/dd/yyyy HH:mm:ss.fff")));
				xv.Attributes.SetNamedItem(AddAttribute(xd, "userid", dvi.UserID));
				if (dvi.DocVersionAssociationCount > 0)
				{
					ROFstInfo rofst = dvi.DocVersionAssociations[0].MyROFst;
					xv.Attributes.SetNamedItem(AddAttribute(xd, "rodbid", rofst.MyRODb.RODbID.ToString()));
					xv.Attributes.SetNamedItem(AddAttribute(xd, "rofolderpath", rofst.MyRODb.FolderPath));
					xv.Attributes.SetNamedItem(AddAttribute(xd, "rofstid", rofst.ROFstID.ToString()));
				}
				xn.AppendChild(xv);
				if (dvi.Procedures != null)
					foreach (ProcedureInfo pi in dvi.Procedures) procs.Add(pi);
			}
			using (MemoryStream ms = new MemoryStream())
			{
				xd.Save(ms);
				MyExpxZipFile.AddEntry(nodename + ".xml", ms.ToArray());
			}
			pbExportProcedure.Value = 0;
			pbExportProcedure.Maximum = procs.Count;
			int i = 0;
			foreach (ProcedureInfo pi in procs)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (MyWriter = XmlWriter.Create(ms))
					{
						MyWriter.WriteStartDocument();
						ExportItem(pi, "procedure");
						MyWriter.WriteEndDocument();
					}
					MyWriter = null;
					MyExpxZipFile.AddEntry(string.Format("procedure{0:0000}.xml", ++i), ms.ToArray());
				}
				MyExpxZipFile.Save();
			}
			MyExpxZipFile.Save();
		}
		#endregion

		#region Folder import
		/// <summary>
		/// The exported database's formats by ID and this database's by name, and fresh maps of old to new IDs for the import.
		/// </summary>
		private void LoadFormats(XmlDocument xd)
		{
			oldFormat = new Dictionary<int, string>();
			newFormat = new Dictionary<string, int>();
			foreach (XmlNode xf in xd.SelectNodes("//formats/format"))
				oldFormat[int.Parse(xf.Attributes.GetNamedItem("formatid").InnerText)] = xf.Attributes.GetNamedItem("name").InnerText;
			foreach (FormatInfo fmt in FormatInfoList.Get())
				newFormat[fmt.Name] = fmt.FormatID;
			Old2NewItem = new Dictionary<int, int>();
			Old2NewContent = new Dictionary<int, int>();
			Old2NewLibDoc = new Dictionary<int, int>();
			PendingTransitions = new XmlDocument();
			PendingTransitions.AppendChild(PendingTransitions.CreateElement("transitions"));
		}
		/// <summary>
		/// The format of this database with the exported format's name; null when there is none.
		/// </summary>
		private Format OldToNewFormat(int oldFormatID, string formatName)
		{
			string name = formatName;
			if ((name ?? "") == "" && oldFormat != null && oldFormat.ContainsKey(oldFormatID))
				name = oldFormat[oldFormatID];
			if (name != null && newFormat != null && newFormat.ContainsKey(name))
				return Format.Get(newFormat[name]);
			return null;
		}
		private static string AttributeText(XmlNode xn, string name)
		{
			XmlNode xa = xn.Attributes.GetNamedItem(name);
			return xa == null ? "" : xa.InnerText;
		}
		private Format OldToNewFormat(XmlNode xn)
		{
			string fid = AttributeText(xn, "formatid");
			return fid == "" ? null : OldToNewFormat(int.Parse(fid), AttributeText(xn, "formatfilename"));
		}
		/// <summary>
		/// The new folder under the given one; null when a folder of that name is there already.
		/// </summary>
		private Folder AddFolder(Folder parent, XmlDocument xd)
		{
			XmlNode xn = xd.DocumentElement;
			string name = AttributeText(xn, "name");
			FromFolderName = name;
			parent.Reset_ChildFolders(); // read again: the cached folder does not list a set imported since it was read
			foreach (Folder child in parent.ChildFolders)
				if (child.Name == name) return null;
			Folder f = Folder.MakeFolder(parent, parent.MyConnection, name, AttributeText(xn, "title"), AttributeText(xn, "shortname"),
				OldToNewFormat(xn), AttributeText(xn, "config"), DateTime.Parse(AttributeText(xn, "dts")), AttributeText(xn, "usrid"));
			return f;
		}
		/// <summary>
		/// Finds or makes this database's annotation type for each exported one, by name.
		/// </summary>
		private void AddAnnotationTypes(XmlDocument xd)
		{
			Old2NewAnnotationType = new Dictionary<int, int>();
			foreach (XmlNode xa in xd.SelectNodes("//annotationtypes/annotationtype"))
			{
				using (AnnotationType at = AnnotationType.GetByNameOrCreate(AttributeText(xa, "name")))
					Old2NewAnnotationType[int.Parse(AttributeText(xa, "typeid"))] = at.TypeID;
			}
			AnnotationTypeInfoList.Reset();
		}
		/// <summary>
		/// The procedure set of the new folder, tied to the RO database at the exported RO folder when this database has it.
		/// </summary>
		private DocVersionInfo AddDocVersion(Folder folder, XmlDocument xd)
		{
			XmlNode xv = xd.SelectSingleNode("//docversion");
			int versionType = xv == null ? 0 : int.Parse(AttributeText(xv, "versiontype"));
			DocVersion dv = xv == null ? DocVersion.MakeDocVersion(folder, 0, "Working Draft", "", null, null, "", DateTime.Now, ObvolorSettings.UserID)
				: DocVersion.MakeDocVersion(folder, versionType, AttributeText(xv, "name"), AttributeText(xv, "title"), null, OldToNewFormat(xv),
				StripEnhanced(AttributeText(xv, "config")), DateTime.Parse(AttributeText(xv, "dts")), AttributeText(xv, "userid"));
			string roPath = xv == null ? "" : AttributeText(xv, "rofolderpath");
			if (roPath != "")
			{
				oldRODbID = int.Parse(AttributeText(xv, "rodbid"));
				MyRODb = RODb.GetByFolderPath(roPath);
				if (MyRODb != null)
				{
					newRODbID = MyRODb.RODbID;
					ROFstInfo rofst = null;
					foreach (ROFstInfo r in RODbInfo.Get(MyRODb.RODbID).RODbROFsts) if (rofst == null || r.ROFstID > rofst.ROFstID) rofst = r;
					if (rofst != null)
					{
						using (ROFst myrofst = rofst.Get())
						{
							dv.DocVersionAssociations.Add(myrofst);
							dv = dv.Save();
						}
					}
				}
				else
					_ConvertROsToTextDuringImport = true; // no RO folder here for the exported ROs
			}
			DocVersionInfo dvi = DocVersionInfo.Get(dv.VersionID);
			dv.Dispose();
			return dvi;
		}
		/// <summary>
		/// Keeps the transitions still unresolved and the old to new item and content IDs of the import beside the export files.
		/// </summary>
		private void SaveTransitionAndItemContentIDs()
		{
			PendingTransitions.Save(PEIPath + "\\" + FromFolderName + " transitions.xml");
			XmlDocument xd = new XmlDocument();
			XmlElement root = xd.CreateElement("ids");
			xd.AppendChild(root);
			foreach (KeyValuePair<int, int> kv in Old2NewItem)
			{
				XmlElement xe = xd.CreateElement("item");
				xe.Attributes.SetNamedItem(AddAttribute(xd, "old", kv.Key.ToString()));
				xe.Attributes.SetNamedItem(AddAttribute(xd, "new", kv.Value.ToString()));
				root.AppendChild(xe);
			}
			foreach (KeyValuePair<int, int> kv in Old2NewContent)
			{
				XmlElement xe = xd.CreateElement("content");
				xe.Attributes.SetNamedItem(AddAttribute(xd, "old", kv.Key.ToString()));
				xe.Attributes.SetNamedItem(AddAttribute(xd, "new", kv.Value.ToString()));
				root.AppendChild(xe);
			}
			xd.Save(PEIPath + "\\" + FromFolderName + " ids.xml");
		}
		#endregion

		#region Items
		private ProcedureInfo AddProcedure(XmlNode xn, DocVersionInfo dvi, ProcedureInfo prevInfo)
		{
			pbImportProcedure.PerformStep();
			lblImportProcedure.Text = string.Format("{0} of {1} Procedures", pbImportProcedure.Value, pbImportProcedure.Maximum);
			XmlNode xc = xn.SelectSingleNode("content");
			pbImportSection.Value = 0;
			pbImportSection.Maximum = Math.Max(1, xc.SelectNodes("section/section").Count);
			Application.DoEvents();
			Procedure p = Procedure.MakeProcedure(dvi, prevInfo, AttributeText(xc, "number"), AttributeText(xc, "text"), int.Parse(AttributeText(xc, "type")));
			FillItem(xn, xc, p, p.MyContent);
			p.Save();
			ProcedureInfo pi = ProcedureInfo.Get(p.ItemID);
			AddItemChildren(xn, xc, p.MyContent, pi);
			pi = ProcedureInfo.Get(p.ItemID);
			FixSectionStart(pi);
			return pi;
		}
		/// <summary>
		/// The exported values of an item and its content, and the old to new ID maps.
		/// </summary>
		private void FillItem(XmlNode xn, XmlNode xc, Item item, Content content)
		{
			string config = StripEnhanced(AttributeText(xc, "config"));
			int oldContentID = int.Parse(AttributeText(xc, "contentid"));
			CheckForFloatingFoldout(oldContentID, config);
			DateTime dts = DateTime.Parse(AttributeText(xc, "dts"));
			string uid = AttributeText(xc, "userid");
			item.DTS = DateTime.Parse(AttributeText(xn, "dts"));
			item.UserID = uid;
			Format fmt = OldToNewFormat(xc);
			if (fmt != null) content.MyFormat = fmt;
			content.Config = config;
			content.DTS = dts;
			content.UserID = uid;
			Old2NewContent[oldContentID] = content.ContentID;
			Old2NewItem[int.Parse(AttributeText(xn, "itemid"))] = item.ItemID;
		}
		/// <summary>
		/// The annotations, library document, grid, image, RO usages, transitions and parts of a saved item.
		/// </summary>
		private void AddItemChildren(XmlNode xn, XmlNode xc, Content content, ItemInfo ii)
		{
			if (xn.SelectNodes("annotation").Count > 0) AddAnnotations(ii.ItemID, xn);
			if (xc.SelectNodes("entry").Count > 0) AddEntry(content, xc);
			if (xc.SelectNodes("grid").Count > 0) AddGrid(content, xc);
			if (xc.SelectNodes("image").Count > 0) AddImage(content, xc);
			if (xc.SelectNodes("rousage").Count > 0) AddROUsages(content, xc);
			if (xc.SelectNodes("transition").Count > 0) AddTransitions(content, xc);
			AddParts(xc, ii);
		}
		/// <summary>
		/// Each part element of a content (it carries a fromtype) holds the items of one kind below the item, in order.
		/// </summary>
		private void AddParts(XmlNode xc, ItemInfo parentInfo)
		{
			foreach (XmlNode xp in xc.ChildNodes)
			{
				if (xp.Attributes == null || xp.Attributes.GetNamedItem("fromtype") == null) continue;
				E_FromType fromType = (E_FromType)int.Parse(AttributeText(xp, "fromtype"));
				ItemInfo prevInfo = null;
				foreach (XmlNode xi in xp.ChildNodes)
				{
					if (xi.Attributes == null || xi.Attributes.GetNamedItem("itemid") == null) continue;
					prevInfo = fromType == E_FromType.Section ? AddSection(xi, parentInfo, prevInfo) : AddStep(xi, parentInfo, prevInfo, fromType);
				}
			}
			// the parent's parts were read before its children were added
			parentInfo.MyContent.RefreshContentParts();
		}
		private ItemInfo AddStep(XmlNode xn, ItemInfo parentInfo, ItemInfo prevInfo, E_FromType fromType)
		{
			if (parentInfo.IsSection && prevInfo == null) { pbImportStep.Value = 0; pbImportStep.Maximum = Math.Max(1, xn.ParentNode.ChildNodes.Count); }
			if (parentInfo.IsSection && pbImportStep.Value < pbImportStep.Maximum) pbImportStep.PerformStep();
			XmlNode xc = xn.SelectSingleNode("content");
			int newID = Item.MakeNewItem(parentInfo, prevInfo, AttributeText(xc, "number"), AttributeText(xc, "text"), int.Parse(AttributeText(xc, "type")), fromType);
			using (Item item = Item.Get(newID))
			{
				FillItem(xn, xc, item, item.MyContent);
				item.Save();
			}
			ItemInfo ii = ItemInfo.Get(newID);
			using (Content content = Content.Get(ii.ContentID))
				AddItemChildren(xn, xc, content, ii);
			return ItemInfo.Get(newID);
		}
		private void AddImage(Content content, XmlNode xc)
		{
			XmlNode xi = xc.SelectSingleNode("image");
			Image.MakeImage(content, int.Parse(AttributeText(xi, "imagetype")), AttributeText(xi, "filename"), Convert.FromBase64String(AttributeText(xi, "data")),
				AttributeText(xi, "config"), DateTime.Parse(AttributeText(xi, "dts")), AttributeText(xi, "userid")).Dispose();
		}
		private void AddAnnotations(int itemID, XmlNode xn)
		{
			using (Item item = Item.Get(itemID))
			{
				foreach (XmlNode xa in xn.SelectNodes("annotation"))
				{
					int oldType = int.Parse(AttributeText(xa, "typeid"));
					string typeName = AttributeText(xa, "typename");
					AnnotationType at = typeName != "" ? AnnotationType.GetByNameOrCreate(typeName)
						: AnnotationType.Get(Old2NewAnnotationType != null && Old2NewAnnotationType.ContainsKey(oldType) ? Old2NewAnnotationType[oldType] : oldType);
					Annotation.MakeAnnotation(item, at, AttributeText(xa, "rtftext"), AttributeText(xa, "searchtext"), AttributeText(xa, "config")).Dispose();
					at.Dispose();
				}
			}
		}
		/// <summary>
		/// Makes the content's RO usages in this database's RO database and points the links at them; or, when the ROs are
		/// to become text, keeps the shown value and notes it in an annotation.
		/// </summary>
		private void AddROUsages(Content content, XmlNode xc)
		{
			foreach (XmlNode xr in xc.SelectNodes("rousage"))
			{
				string oldID = AttributeText(xr, "rousageid");
				string roid = AttributeText(xr, "roid");
				if (_ConvertROsToTextDuringImport || MyRODb == null)
				{
					Regex regLink = new Regex(@"<START\](\\[^v \\]+)*\\v0(\\[^v '?{}~\\]+)* (?<value>(?:(?!<START\]).)*?)\\v(\\[^v \\]+)* #Link:ReferencedObject:" + oldID + @" .*?\[END>", RegexOptions.Singleline);
					content.Text = regLink.Replace(content.Text, "${value}");
					content.Save();
					ROToTextAnnotation(content, roid);
					continue;
				}
				List<int> known = new List<int>();
				foreach (ContentRoUsage cru in content.ContentRoUsages) known.Add(cru.ROUsageID);
				content.ContentRoUsages.Add(roid, MyRODb);
				content.Save();
				foreach (ContentRoUsage cru in content.ContentRoUsages)
				{
					if (cru.ROID != roid || known.Contains(cru.ROUsageID)) continue;
					content.Text = content.Text.Replace(string.Format("#Link:ReferencedObject:{0} {1} {2}", oldID, roid, oldRODbID),
						string.Format("#Link:ReferencedObject:{0} {1} {2}", cru.ROUsageID, roid, newRODbID));
					content.Save();
					break;
				}
			}
		}
		/// <summary>
		/// Marks the item of a content whose RO became text, so that a search for the annotation type finds it.
		/// </summary>
		private void ROToTextAnnotation(Content content, string what)
		{
			_DidConvertROsToText = true;
			ContentInfo ci = ContentInfo.Get(content.ContentID);
			if (ci.ContentItems == null || ci.ContentItems.Count == 0) return;
			using (Item item = Item.Get(ci.ContentItems[0].ItemID))
			using (AnnotationType at = AnnotationType.GetByNameOrCreate("Link Converted To Text"))
				Annotation.MakeAnnotation(item, at, "", "Referenced Object converted to text: " + what, "").Dispose();
		}
		#endregion
	}
}

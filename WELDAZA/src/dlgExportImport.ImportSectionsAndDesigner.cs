/*
 * Rebuilds sections, grids, entries and library documents from an export XML file into the
 * database through the CSLA business objects, and holds the dialog's layout code. AddSection reads
 * a section's content attributes, cleans its config, creates and saves the section, and records
 * old-to-new content and item ids in maps shared across the form. It then passes annotations,
 * entries, RO usages, transitions and child parts to other methods. AddGrid rewrites RO references
 * in grid data, either to plain text or to the new RO database id, before saving the grid.
 * AddDocument reuses a mapped or matching library document before it creates a new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;

using Csla;

using WELDAZA.CSLA.Library;

namespace WELDAZA
{
	public partial class dlgExportImport : Form
	{
		private WELDAZA.CSLA.Library.ItemInfo AddSection(XmlNode xn, WELDAZA.CSLA.Library.ItemInfo parentInfo, WELDAZA.CSLA.Library.ItemInfo prevInfo)
		{
			// Each call advances the section bar by one and shows, for example, "3 of 12
			// Sections". DoEvents lets the dialog process pending messages during the long import.
			pbImportSection.PerformStep();
			lblImportSection.Text = String.Format("{0} of {1} Sections", pbImportSection.Value.ToString(), pbImportSection.Maximum.ToString());
			Application.DoEvents();
			XmlNode xc = xn.SelectSingleNode("content");
			WELDAZA.CSLA.Library.Section s;
			// Each of these attributes must be present, because GetNamedItem returns null for a
			// missing one and the InnerText access then throws.
			string num = xc.Attributes.GetNamedItem("number").InnerText;
			string txt = xc.Attributes.GetNamedItem("text").InnerText;
			int typ = Int32.Parse(xc.Attributes.GetNamedItem("type").InnerText);
			string fid = xc.Attributes.GetNamedItem("formatid").InnerText;
			string config = xc.Attributes.GetNamedItem("config").InnerText;
			// The config is stripped before the floating foldout check and before it is stored, so
			// neither sees Enhanced elements.
			config = StripEnhanced(config);
			int cid = Int32.Parse(xc.Attributes.GetNamedItem("contentid").InnerText);
			CheckForFloatingFoldout(cid, config);
			string uid = xc.Attributes.GetNamedItem("userid").InnerText;
			DateTime dat = DateTime.Parse(xc.Attributes.GetNamedItem("dts").InnerText);
			s = WELDAZA.CSLA.Library.Section.MakeSection((IVEDrillDownReadOnly)parentInfo, prevInfo, num, txt, typ);
			s.DTS = dat; s.UserID = uid;
			// The format file name is optional and becomes an empty string when absent.
			XmlNode xFmtName = xc.Attributes.GetNamedItem("formatfilename");
			string fmtName = (xFmtName != null) ? xFmtName.InnerText : "";
			// The format is set only when formatid is non-empty. The old id and file name are
			// translated by OldToNewFormat.
			if (fid != string.Empty) s.MyContent.MyFormat = OldToNewFormat(Int32.Parse(fid), fmtName);
			s.MyContent.Config = config;
			s.MyContent.DTS = dat; s.MyContent.UserID = uid;
			s.Save();
			// Both maps are keyed by the ids found in the file. An id seen again is overwritten,
			// so the most recently imported section wins.
			if (!Old2NewContent.ContainsKey(Int32.Parse(xc.Attributes.GetNamedItem("contentid").InnerText)))
				Old2NewContent.Add(Int32.Parse(xc.Attributes.GetNamedItem("contentid").InnerText), s.MyContent.ContentID);
			else
				Old2NewContent[Int32.Parse(xc.Attributes.GetNamedItem("contentid").InnerText)] = s.MyContent.ContentID;
			if (!Old2NewItem.ContainsKey(Int32.Parse(xn.Attributes.GetNamedItem("itemid").InnerText)))
				Old2NewItem.Add(Int32.Parse(xn.Attributes.GetNamedItem("itemid").InnerText), s.ItemID);
			else
				Old2NewItem[Int32.Parse(xn.Attributes.GetNamedItem("itemid").InnerText)] = s.ItemID;
			// Children are attached to the already saved section or its content.
			if (xn.SelectNodes("annotation").Count > 0) AddAnnotations(s.ItemID, xn);
			if (xc.SelectNodes("entry").Count > 0) AddEntry(s.MyContent, xc);
			if (xc.SelectNodes("rousage").Count > 0) AddROUsages(s.MyContent, xc);
			if (xc.SelectNodes("transition").Count > 0) AddTransitions(s.MyContent, xc);
			// The section is re-read as a SectionInfo after its children are added, and that same
			// object is passed to AddParts and returned.
			prevInfo = WELDAZA.CSLA.Library.SectionInfo.Get(s.ItemID);
			if (xc.HasChildNodes) AddParts(xc, prevInfo);
			return prevInfo;
		}

		/// <summary>
		/// Removes every Enhanced element at any depth. For example,
		/// &lt;Config&gt;&lt;Enhanced/&gt;&lt;Step/&gt;&lt;/Config&gt; becomes
		/// &lt;Config&gt;&lt;Step/&gt;&lt;/Config&gt;. An empty config is returned unchanged, and
		/// malformed XML makes LoadXml throw.
		/// </summary>
		private string StripEnhanced(string config)
		{ // remove Enhanced items from the config
			if (config.Length > 0)
			{
				XmlDocument cxml = new XmlDocument();
				// External resource resolution is turned off for this parse.
				cxml.XmlResolver = null;
				cxml.LoadXml(config);
				XmlNodeList xcl = cxml.DocumentElement.SelectNodes("//Enhanced");
				foreach (XmlNode xc in xcl) xc.ParentNode.RemoveChild(xc);
				return cxml.OuterXml;
			}
			else
			{
				return config;
			}
		}

		/// <summary>
		/// Records the FloatingFoldout attribute of Config/Step against the content id from the
		/// file. A non-numeric value makes Int32.Parse throw.
		/// </summary>
		private void CheckForFloatingFoldout(int contentid, string config)
		{
			if (config != string.Empty)
			{
				XmlDocument cxml = new XmlDocument();
				cxml.XmlResolver = null;
				cxml.LoadXml(config);
				XmlNode xc = cxml.SelectSingleNode("Config/Step/@FloatingFoldout");
				if (xc != null) floatFoldout.Add(contentid, Int32.Parse(xc.InnerText));
			}
		}

		/// <summary>
		/// The grid's data attribute holds C1FlexGrid XML. A table flagged as an RO table is
		/// handled as a whole, and other grids are searched cell by cell for RO links.
		/// </summary>
		private void AddGrid(WELDAZA.CSLA.Library.Content content, XmlNode xc)
		{ // must ensure RO ids are revised
			XmlNode xg = xc.SelectSingleNode("grid");
            string data = xg.Attributes.GetNamedItem("data").InnerText;
			XmlDocument gridxml = new XmlDocument();
			gridxml.XmlResolver = null;
			gridxml.LoadXml(data);
			XmlNode xmlRO = gridxml.SelectSingleNode("C1FlexGrid/Control/IsRoTable");
			// The flag is compared case-insensitively, so "True" and "true" both count.
			if (xmlRO.InnerText.ToLower() == "true")
			{ // it is RO table so update to new one
                if (_ConvertROsToTextDuringImport)
                {
                    // When converting ROs to text, the table is demoted to a plain table, and an
                    // annotation marks the content.
                    xmlRO.InnerText = "False";
                    ROToTextAnnotation(content, "RO Table");
                }
                else
                {
                    xmlRO = gridxml.SelectSingleNode("C1FlexGrid/Control/RODbId");
                    // Otherwise the table keeps its RO link and only its database id is replaced.
                    xmlRO.InnerText = newRODbID.ToString();
                }
                data = gridxml.OuterXml;
			}
			else
			{ // check it for RO usages in the data
				XmlNodeList xcl = gridxml.SelectNodes("C1FlexGrid/Cells/Cell/Data");
				bool changed = false;
                if (_ConvertROsToTextDuringImport)
                {
                    string lastUnconvertedRollup = "";
                    // llinkExpr lazily matches each escaped link span. hlinkExpr splits one span
                    // so that group 4 holds the displayed text and group 3 the character before
                    // it.
                    string llinkExpr = @"&lt;START\].*?\[END&gt;";
                    string hlinkExpr = @"^&lt;START\](\\[^v \\]+)*\\v0(\\[^v '?{}\\]+)*( |\\u[0-9]{1,4}?|\\'[0-9a-fA-F]{2}|\\[{}~])(.*?)(\\[^v'?{} \\]+)*\\v(\\[^v \\]+)* #Link:ReferencedObject:.*?\[END&gt;$";
                    MatchCollection llinkMatches = Regex.Matches(data, llinkExpr);
                    int count = llinkMatches.Count;
                    // Matches are processed from last to first. Each conversion changes the data's
                    // length, so working backwards leaves the stored indices of earlier matches
                    // still valid.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        Match llinkMatch = llinkMatches[i];
                        Match hlinkMatch = Regex.Match(llinkMatch.Value, hlinkExpr);
                        if (hlinkMatch != null && hlinkMatch.Groups.Count > 1)
                        {
                            int rollupStart = hlinkMatch.Groups[4].Index + llinkMatch.Index;
                            int rollupLength = hlinkMatch.Groups[4].Length;
                            // When the character before the text is not a plain space, the rollup
                            // starts at group 3 and its length grows to include it.
                            if (hlinkMatch.Groups[3].Value != " ")
                            {
                                rollupStart = hlinkMatch.Groups[3].Index + llinkMatch.Index;
                                rollupLength += hlinkMatch.Groups[3].Length;
                            }

                            string rollup = data.Substring(rollupStart, rollupLength);
                            if (rollup != lastUnconvertedRollup)
                            {
                                data = WELDAZA.CSLA.Library.Content.ConvertGridROsToText(data, llinkMatch, hlinkMatch, rollup);
                            }
                        }
                    }
                }
                else
                {
                    // For example, with old id 1 and new id 3, " 1[END" becomes " 3[END" in every
                    // cell that contains a link marker.
                    string theOldROid = string.Format(" {0}[END", oldRODbID.ToString());
                    string theNewROid = string.Format(" {0}[END", newRODbID.ToString());
                    foreach (XmlNode xn in xcl)
                    {
                        if (xn.InnerText.Contains("#Link:ReferencedObject:"))
                        {
                            xn.InnerText = xn.InnerText.Replace(theOldROid, theNewROid);
                            changed = true;
                        }
                    }
                    // The grid XML is serialized again only when a cell changed, otherwise the
                    // original data string is kept.
                    if (changed) data = gridxml.OuterXml;
                }
			}
            string config = xg.Attributes.GetNamedItem("config").InnerText;
            string userid = xg.Attributes.GetNamedItem("userid").InnerText;
            DateTime dts = DateTime.Parse(xg.Attributes.GetNamedItem("dts").InnerText);
            // The grid is saved first and then attached to the content. Saving the content itself
            // is left to the caller.
            WELDAZA.CSLA.Library.Grid gg = WELDAZA.CSLA.Library.Grid.MakeGrid(content, data, config, dts, userid);
            gg.Save();
            content.MyGrid = gg;
		}
		private void AddEntry(WELDAZA.CSLA.Library.Content content, XmlNode xc)
		{ // should only be one per content
			// Only the first entry node is read.
			XmlNode xe = xc.SelectSingleNode("entry");
			string uid = xe.Attributes.GetNamedItem("userid").InnerText;
			DateTime dts = DateTime.Parse(xe.Attributes.GetNamedItem("dts").InnerText);
			WELDAZA.CSLA.Library.Document d = AddDocument(xe.SelectSingleNode("document"));
			WELDAZA.CSLA.Library.Entry e = WELDAZA.CSLA.Library.Entry.MakeEntry(content, d, dts, uid);
			e.Save();
		}

		/// <summary>
		/// Returns a document for the exported docid. It first checks the old-to-new map, then
		/// looks for an existing library document with the same title and exact timestamp, and only
		/// then creates and saves a new one.
		/// </summary>
		private WELDAZA.CSLA.Library.Document AddDocument(XmlNode xn)
		{
			WELDAZA.CSLA.Library.Document d;
			int did = Int32.Parse(xn.Attributes.GetNamedItem("docid").InnerText);
			if (Old2NewLibDoc.ContainsKey(did))
			{
				did = Old2NewLibDoc[did];
				d = WELDAZA.CSLA.Library.Document.Get(did);
			}
			else
			{
				string libtitle = xn.Attributes.GetNamedItem("libtitle").InnerText;
				DateTime doctime = DateTime.Parse(xn.Attributes.GetNamedItem("dts").InnerText);
				if (libtitle != "")
				{
					WELDAZA.CSLA.Library.DocumentInfoList dil = WELDAZA.CSLA.Library.DocumentInfoList.GetLibraries(true);
					foreach (WELDAZA.CSLA.Library.DocumentInfo di in dil)
					{
						// A library match is returned without being added to Old2NewLibDoc, so a
						// later reference to the same docid repeats this search.
						if (di.LibTitle == libtitle && di.DTS == doctime) return di.Get();
					}
				}
				// The document bytes are Base64-encoded in the attribute, and invalid Base64 makes
				// FromBase64String throw.
				byte[] doccontent = Convert.FromBase64String(xn.Attributes.GetNamedItem("doccontent").InnerText);
				string docascii = xn.Attributes.GetNamedItem("docascii").InnerText;
				string config = xn.Attributes.GetNamedItem("config").InnerText;
				string userid = xn.Attributes.GetNamedItem("userid").InnerText;
				string extension = xn.Attributes.GetNamedItem("fileextension").InnerText;
				d = WELDAZA.CSLA.Library.Document.MakeDocument(libtitle, doccontent, docascii, config, doctime, userid, extension);
				d.Save();
				// The mapping is added only after Save, so it records the new DocID.
				Old2NewLibDoc.Add(did, d.DocID);
			}
			return d;
		}
		#region user interface stuff
		private void btnCloseExport_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnCloseImport_Click(object sender, EventArgs e)
		{
			this.Close();
		}


		#endregion
		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container only on an explicit dispose, then lets
			// the base form release its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlExport = new System.Windows.Forms.Panel();
			this.cbxExportAudits = new System.Windows.Forms.CheckBox();
			this.btnCloseExport = new System.Windows.Forms.Button();
			this.lblExportTime = new System.Windows.Forms.Label();
			this.lblExportStatus = new System.Windows.Forms.Label();
			this.pbExportStep = new System.Windows.Forms.ProgressBar();
			this.lblExportStep = new System.Windows.Forms.Label();
			this.pbExportSection = new System.Windows.Forms.ProgressBar();
			this.lblExportSection = new System.Windows.Forms.Label();
			this.pbExportProcedure = new System.Windows.Forms.ProgressBar();
			this.lblExportProcedure = new System.Windows.Forms.Label();
			this.btnDoExport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.txtExport = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlImport = new System.Windows.Forms.Panel();
			this.cbxImportAudits = new System.Windows.Forms.CheckBox();
			this.btnCloseImport = new System.Windows.Forms.Button();
			this.lblImportTime = new System.Windows.Forms.Label();
			this.lblImportStatus = new System.Windows.Forms.Label();
			this.pbImportStep = new System.Windows.Forms.ProgressBar();
			this.lblImportStep = new System.Windows.Forms.Label();
			this.pbImportSection = new System.Windows.Forms.ProgressBar();
			this.lblImportSection = new System.Windows.Forms.Label();
			this.pbImportProcedure = new System.Windows.Forms.ProgressBar();
			this.lblImportProcedure = new System.Windows.Forms.Label();
			this.btnDoImport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.txtImport = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ofd = new System.Windows.Forms.OpenFileDialog();
			this.sfd = new System.Windows.Forms.SaveFileDialog();
			this.pnlExport.SuspendLayout();
			this.pnlImport.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlExport
			// 
			this.pnlExport.Controls.Add(this.cbxExportAudits);
			this.pnlExport.Controls.Add(this.btnCloseExport);
			this.pnlExport.Controls.Add(this.lblExportTime);
			this.pnlExport.Controls.Add(this.lblExportStatus);
			this.pnlExport.Controls.Add(this.pbExportStep);
			this.pnlExport.Controls.Add(this.lblExportStep);
			this.pnlExport.Controls.Add(this.pbExportSection);
			this.pnlExport.Controls.Add(this.lblExportSection);
			this.pnlExport.Controls.Add(this.pbExportProcedure);
			this.pnlExport.Controls.Add(this.lblExportProcedure);
			this.pnlExport.Controls.Add(this.btnDoExport);
			this.pnlExport.Controls.Add(this.btnExport);
			this.pnlExport.Controls.Add(this.txtExport);
			this.pnlExport.Controls.Add(this.label1);
			this.pnlExport.Location = new System.Drawing.Point(12, 12);
			this.pnlExport.Name = "pnlExport";
			this.pnlExport.Size = new System.Drawing.Size(618, 199);
			this.pnlExport.TabIndex = 0;
			// 
			// cbxExportAudits
			// 
			this.cbxExportAudits.AutoSize = true;
			this.cbxExportAudits.Location = new System.Drawing.Point(141, 54);
			this.cbxExportAudits.Name = "cbxExportAudits";
			this.cbxExportAudits.Size = new System.Drawing.Size(123, 17);
			this.cbxExportAudits.TabIndex = 13;
			this.cbxExportAudits.Text = "Include Audit History";
			this.cbxExportAudits.UseVisualStyleBackColor = true;
			this.cbxExportAudits.Visible = false;
			// 
			// btnCloseExport
			// 
			this.btnCloseExport.Enabled = false;
			this.btnCloseExport.Location = new System.Drawing.Point(562, 32);
			this.btnCloseExport.Name = "btnCloseExport";
			this.btnCloseExport.Size = new System.Drawing.Size(53, 23);
			this.btnCloseExport.TabIndex = 12;
			this.btnCloseExport.Text = "Close";
			this.btnCloseExport.UseVisualStyleBackColor = true;
			this.btnCloseExport.Click += new System.EventHandler(this.btnCloseExport_Click);
			// 
			// lblExportTime
			// 
			this.lblExportTime.AutoSize = true;
			this.lblExportTime.Location = new System.Drawing.Point(392, 29);
			this.lblExportTime.Name = "lblExportTime";
			this.lblExportTime.Size = new System.Drawing.Size(28, 13);
			this.lblExportTime.TabIndex = 11;
			this.lblExportTime.Text = "0:00";
			this.lblExportTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblExportStatus
			// 
			this.lblExportStatus.AutoSize = true;
			this.lblExportStatus.Location = new System.Drawing.Point(140, 30);
			this.lblExportStatus.Name = "lblExportStatus";
			this.lblExportStatus.Size = new System.Drawing.Size(133, 13);
			this.lblExportStatus.TabIndex = 10;
			this.lblExportStatus.Text = "Awaiting Export File Name:";
			// 
			// pbExportStep
			// 
			this.pbExportStep.Location = new System.Drawing.Point(15, 155);
			this.pbExportStep.Name = "pbExportStep";
			this.pbExportStep.Size = new System.Drawing.Size(561, 20);
			this.pbExportStep.Step = 1;
			this.pbExportStep.TabIndex = 9;
			// 
			// lblExportStep
			// 
			this.lblExportStep.AutoSize = true;
			this.lblExportStep.Location = new System.Drawing.Point(12, 139);
			this.lblExportStep.Name = "lblExportStep";
			this.lblExportStep.Size = new System.Drawing.Size(34, 13);
			this.lblExportStep.TabIndex = 8;
			this.lblExportStep.Text = "Steps";
			// 
			// pbExportSection
			// 
			this.pbExportSection.Location = new System.Drawing.Point(15, 116);
			this.pbExportSection.Name = "pbExportSection";
			this.pbExportSection.Size = new System.Drawing.Size(561, 20);
			this.pbExportSection.Step = 1;
			this.pbExportSection.TabIndex = 7;
			// 
			// lblExportSection
			// 
			this.lblExportSection.AutoSize = true;
			this.lblExportSection.Location = new System.Drawing.Point(12, 100);
			this.lblExportSection.Name = "lblExportSection";
			this.lblExportSection.Size = new System.Drawing.Size(48, 13);
			this.lblExportSection.TabIndex = 6;
			this.lblExportSection.Text = "Sections";
			// 
			// pbExportProcedure
			// 
			this.pbExportProcedure.Location = new System.Drawing.Point(15, 77);
			this.pbExportProcedure.Name = "pbExportProcedure";
			this.pbExportProcedure.Size = new System.Drawing.Size(561, 20);
			this.pbExportProcedure.Step = 1;
			this.pbExportProcedure.TabIndex = 5;
			// 
			// lblExportProcedure
			// 
			this.lblExportProcedure.AutoSize = true;
			this.lblExportProcedure.Location = new System.Drawing.Point(12, 61);
			this.lblExportProcedure.Name = "lblExportProcedure";
			this.lblExportProcedure.Size = new System.Drawing.Size(61, 13);
			this.lblExportProcedure.TabIndex = 4;
			this.lblExportProcedure.Text = "Procedures";
			// 
			// btnDoExport
			// 
			this.btnDoExport.Enabled = false;
			this.btnDoExport.Location = new System.Drawing.Point(15, 25);
			this.btnDoExport.Name = "btnDoExport";
			this.btnDoExport.Size = new System.Drawing.Size(119, 23);
			this.btnDoExport.TabIndex = 3;
			this.btnDoExport.Text = "Process Export";
			this.btnDoExport.UseVisualStyleBackColor = true;
			this.btnDoExport.Click += new System.EventHandler(this.btnDoExport_Click);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(582, 3);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(25, 23);
			this.btnExport.TabIndex = 2;
			this.btnExport.Text = "...";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// txtExport
			// 
			this.txtExport.Location = new System.Drawing.Point(141, 6);
			this.txtExport.Name = "txtExport";
			this.txtExport.ReadOnly = true;
			this.txtExport.Size = new System.Drawing.Size(435, 20);
			this.txtExport.TabIndex = 1;
			this.txtExport.TextChanged += new System.EventHandler(this.txtExport_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(123, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select Export File Name:";
			// 
			// pnlImport
			// 
			this.pnlImport.Controls.Add(this.cbxImportAudits);
			this.pnlImport.Controls.Add(this.btnCloseImport);
			this.pnlImport.Controls.Add(this.lblImportTime);
			this.pnlImport.Controls.Add(this.lblImportStatus);
			this.pnlImport.Controls.Add(this.pbImportStep);
			this.pnlImport.Controls.Add(this.lblImportStep);
			this.pnlImport.Controls.Add(this.pbImportSection);
			this.pnlImport.Controls.Add(this.lblImportSection);
			this.pnlImport.Controls.Add(this.pbImportProcedure);
			this.pnlImport.Controls.Add(this.lblImportProcedure);
			this.pnlImport.Controls.Add(this.btnDoImport);
			this.pnlImport.Controls.Add(this.btnImport);
			this.pnlImport.Controls.Add(this.txtImport);
			this.pnlImport.Controls.Add(this.label2);
			this.pnlImport.Location = new System.Drawing.Point(12, 217);
			this.pnlImport.Name = "pnlImport";
			this.pnlImport.Size = new System.Drawing.Size(618, 225);
			this.pnlImport.TabIndex = 1;
			// 
			// cbxImportAudits
			// 
			this.cbxImportAudits.AutoSize = true;
			this.cbxImportAudits.Location = new System.Drawing.Point(360, 56);
			this.cbxImportAudits.Name = "cbxImportAudits";
			this.cbxImportAudits.Size = new System.Drawing.Size(182, 17);
			this.cbxImportAudits.TabIndex = 19;
			this.cbxImportAudits.Text = "Include Audit History (if available)";
			this.cbxImportAudits.UseVisualStyleBackColor = true;
			this.cbxImportAudits.Visible = false;
			// 
			// btnCloseImport
			// 
			this.btnCloseImport.Enabled = false;
			this.btnCloseImport.Location = new System.Drawing.Point(562, 33);
			this.btnCloseImport.Name = "btnCloseImport";
			this.btnCloseImport.Size = new System.Drawing.Size(53, 23);
			this.btnCloseImport.TabIndex = 18;
			this.btnCloseImport.Text = "Close";
			this.btnCloseImport.UseVisualStyleBackColor = true;
			this.btnCloseImport.Click += new System.EventHandler(this.btnCloseImport_Click);
			// 
			// lblImportTime
			// 
			this.lblImportTime.AutoSize = true;
			this.lblImportTime.Location = new System.Drawing.Point(392, 30);
			this.lblImportTime.Name = "lblImportTime";
			this.lblImportTime.Size = new System.Drawing.Size(28, 13);
			this.lblImportTime.TabIndex = 17;
			this.lblImportTime.Text = "0.00";
			this.lblImportTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblImportStatus
			// 
			this.lblImportStatus.AutoSize = true;
			this.lblImportStatus.Location = new System.Drawing.Point(137, 31);
			this.lblImportStatus.Name = "lblImportStatus";
			this.lblImportStatus.Size = new System.Drawing.Size(132, 13);
			this.lblImportStatus.TabIndex = 16;
			this.lblImportStatus.Text = "Awaiting Import File Name:";
			// 
			// pbImportStep
			// 
			this.pbImportStep.Location = new System.Drawing.Point(16, 180);
			this.pbImportStep.Name = "pbImportStep";
			this.pbImportStep.Size = new System.Drawing.Size(561, 20);
			this.pbImportStep.Step = 1;
			this.pbImportStep.TabIndex = 15;
			// 
			// lblImportStep
			// 
			this.lblImportStep.AutoSize = true;
			this.lblImportStep.Location = new System.Drawing.Point(13, 164);
			this.lblImportStep.Name = "lblImportStep";
			this.lblImportStep.Size = new System.Drawing.Size(34, 13);
			this.lblImportStep.TabIndex = 14;
			this.lblImportStep.Text = "Steps";
			// 
			// pbImportSection
			// 
			this.pbImportSection.Location = new System.Drawing.Point(15, 141);
			this.pbImportSection.Name = "pbImportSection";
			this.pbImportSection.Size = new System.Drawing.Size(561, 20);
			this.pbImportSection.Step = 1;
			this.pbImportSection.TabIndex = 13;
			// 
			// lblImportSection
			// 
			this.lblImportSection.AutoSize = true;
			this.lblImportSection.Location = new System.Drawing.Point(13, 125);
			this.lblImportSection.Name = "lblImportSection";
			this.lblImportSection.Size = new System.Drawing.Size(48, 13);
			this.lblImportSection.TabIndex = 12;
			this.lblImportSection.Text = "Sections";
			// 
			// pbImportProcedure
			// 
			this.pbImportProcedure.Location = new System.Drawing.Point(15, 102);
			this.pbImportProcedure.Name = "pbImportProcedure";
			this.pbImportProcedure.Size = new System.Drawing.Size(561, 20);
			this.pbImportProcedure.Step = 1;
			this.pbImportProcedure.TabIndex = 11;
			// 
			// lblImportProcedure
			// 
			this.lblImportProcedure.AutoSize = true;
			this.lblImportProcedure.Location = new System.Drawing.Point(13, 86);
			this.lblImportProcedure.Name = "lblImportProcedure";
			this.lblImportProcedure.Size = new System.Drawing.Size(61, 13);
			this.lblImportProcedure.TabIndex = 10;
			this.lblImportProcedure.Text = "Procedures";
			// 
			// btnDoImport
			// 
			this.btnDoImport.Enabled = false;
			this.btnDoImport.Location = new System.Drawing.Point(15, 26);
			this.btnDoImport.Name = "btnDoImport";
			this.btnDoImport.Size = new System.Drawing.Size(119, 23);
			this.btnDoImport.TabIndex = 5;
			this.btnDoImport.Text = "Process Import";
			this.btnDoImport.UseVisualStyleBackColor = true;
			this.btnDoImport.Click += new System.EventHandler(this.btnDoImport_Click);
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(581, 4);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(25, 23);
			this.btnImport.TabIndex = 4;
			this.btnImport.Text = "...";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// txtImport
			// 
			this.txtImport.Location = new System.Drawing.Point(140, 7);
			this.txtImport.Name = "txtImport";
			this.txtImport.ReadOnly = true;
			this.txtImport.Size = new System.Drawing.Size(435, 20);
			this.txtImport.TabIndex = 3;
			this.txtImport.TextChanged += new System.EventHandler(this.txtImport_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(122, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Select Import File Name:";
			// 
			// ofd
			// 
			this.ofd.AddExtension = false;
			this.ofd.Filter = "PROMS Export Files|*.expx";
			this.ofd.Title = "Import File Name";
			// 
			// sfd
			// 
			this.sfd.DefaultExt = "expx";
			this.sfd.Filter = "PROMS Export Files|*.expx";
			this.sfd.Title = "Export File Name";
			// 
			// dlgExportImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(633, 452);
			this.Controls.Add(this.pnlImport);
			this.Controls.Add(this.pnlExport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgExportImport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Import Dialog";
			this.Load += new System.EventHandler(this.dlgExportImport_Load);
			this.pnlExport.ResumeLayout(false);
			this.pnlExport.PerformLayout();
			this.pnlImport.ResumeLayout(false);
			this.pnlImport.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// One static logger is shared by every instance of the dialog and named after its
		/// declaring type.
		/// </summary>
		private static readonly log4net.ILog _MyLog = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}
}

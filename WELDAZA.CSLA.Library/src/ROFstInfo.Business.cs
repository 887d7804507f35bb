using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// The RO.FST jobs of an ROFstInfo: its lookup, loading an RO.FST file of an RO database into
	/// the database (with the images its ROs name), and refreshing a procedure set's RO values
	/// from a newer file.
	/// </summary>
	public partial class ROFstInfo
	{
		#region Lookup
		[NonSerialized]
		private ROFSTLookup _ROFSTLookup;
		/// <summary>
		/// The lookup of this RO.FST for a procedure set; its unit-specific values are those of dvi.
		/// </summary>
		public ROFSTLookup GetROFSTLookup(DocVersionInfo dvi)
		{
			if (_ROFSTLookup == null || _ROFSTLookup.MyDocVersionInfo != dvi)
				_ROFSTLookup = new ROFSTLookup(_ROLookup, dvi);
			return _ROFSTLookup;
		}
		public ROFSTLookup ROFSTLookup
		{
			get { return GetROFSTLookup(null); }
		}
		/// <summary>
		/// True when the RO database dbiID of this RO.FST is the procedure set's setpoint database.
		/// </summary>
		public bool IsSetpointDB(int dbiID, DocVersionInfo dvi)
		{
			return GetROFSTLookup(dvi).IsSetpointDB(dbiID, dvi);
		}
		#endregion
		#region Events
		[NonSerialized]
		private ROFstInfoROTableUpdateEvent _ROTableUpdate;
		/// <summary>
		/// Asked for the new grid of a table RO whose value changed: returns its search text, then
		/// its grid XML.
		/// </summary>
		public event ROFstInfoROTableUpdateEvent ROTableUpdate
		{
			add { _ROTableUpdate += value; }
			remove { _ROTableUpdate -= value; }
		}
		public List<string> OnROTableUpdate(object sender, ROFstInfoROTableUpdateEventArgs args)
		{
			if (_ROTableUpdate != null) return _ROTableUpdate(sender, args);
			return null;
		}
		#endregion
		#region Images
		/// <summary>
		/// An image of the RO folder that this RO.FST names but the database lacks: it is stored
		/// (compressed, as ROImageInfo.Decompress reads it) and joined to this RO.FST as a figure.
		/// </summary>
		public ROImageInfo GetROImageByFilename(string fileName, ItemInfo myItemInfo)
		{
			using (ROFst rofst = Get())
			{
				ROImage roImage = AddImage(rofst, MyRODb, fileName);
				if (roImage == null) return null;
				int imageID = roImage.ImageID;
				roImage.Dispose();
				return ROImageInfo.Get(imageID);
			}
		}
		// Stores the image file of the RO folder (once per file date) and the figure that joins it
		// to the RO.FST. Null when the file is missing.
		private static ROImage AddImage(ROFst rofst, RODbInfo rodbInfo, string fileName)
		{
			FileInfo fi = new FileInfo(rodbInfo.FolderPath + "\\" + fileName);
			if (!fi.Exists) return null;
			DateTime dts = fi.LastWriteTimeUtc;
			ROImage roImage = ROImage.GetByRODbID_FileName_DTS(rodbInfo.RODbID, fileName, dts);
			if (roImage == null)
			{
				byte[] content = File.ReadAllBytes(fi.FullName);
				ROImageConfig cfg = new ROImageConfig();
				cfg.Image_Size = content.Length.ToString();
				using (RODb rodb = rodbInfo.Get())
					roImage = ROImage.MakeROImage(rodb, fileName, ROImageInfo.Compress(content), cfg.ToString(), dts, ObvolorSettings.UserID);
			}
			Figure figure = Figure.GetByROFstID_ImageID(rofst.ROFstID, roImage.ImageID) ?? Figure.MakeFigure(rofst, roImage, null);
			figure.Dispose();
			return roImage;
		}
		// The image of every image RO (type 8: file name, class, height and width on lines of
		// their own) is stored with this RO.FST.
		private static void LoadFigures(ROFst rofst, RODbInfo rodbInfo, ROFSTLookup lookup, ROFstInfoProgressBarRefresh progressBarRefresh)
		{
			List<ROFSTLookup.rochild> images = lookup.GetRoChildrenByType(8);
			List<string> done = new List<string>();
			for (int i = 0; i < images.Count; i++)
			{
				string fileName = images[i].value.Split('\n')[0];
				if (progressBarRefresh != null) progressBarRefresh(i + 1, images.Count, "Loading Images");
				if (fileName == "" || done.Contains(fileName.ToUpper())) continue;
				done.Add(fileName.ToUpper());
				ROImage roImage = AddImage(rofst, rodbInfo, fileName);
				if (roImage != null) roImage.Dispose();
			}
		}
		#endregion
		#region Loading and refreshing
		/// <summary>
		/// The file of the latest RO values in the RO folder of rodbInfo.
		/// </summary>
		private static string ROFstPath(RODbInfo rodbInfo)
		{
			return rodbInfo.FolderPath + "\\RO.FST";
		}
		// The ROFst of this RO database that holds exactly these bytes; a new one (with its images)
		// when none does.
		private static ROFst GetOrAddROFst(RODbInfo rodbInfo, byte[] roLookup, DateTime dts, ROFstInfoProgressBarRefresh progressBarRefresh)
		{
			foreach (ROFstInfo tmp in ROFstInfoList.GetBySize(rodbInfo.RODbID, roLookup.Length))
				if (SameBytes(tmp.ROLookup, roLookup)) return tmp.Get();
			ROFst rofst = ROFst.New();
			using (RODb rodb = rodbInfo.Get())
				rofst.MyRODb = rodb;
			rofst.ROLookup = roLookup;
			rofst.DTS = dts;
			rofst.UserID = ObvolorSettings.UserID;
			rofst = rofst.Save();
			LoadFigures(rofst, rodbInfo, new ROFSTLookup(roLookup, null), progressBarRefresh);
			rodbInfo.RefreshRODbROFsts();
			return rofst;
		}
		private static bool SameBytes(byte[] a, byte[] b)
		{
			if (a == null || b == null || a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i]) return false;
			return true;
		}
		/// <summary>
		/// Loads the RO.FST of the RO folder of rodbInfo and joins it to the procedure set docver
		/// (saved by the caller). Null when the folder holds no RO.FST.
		/// </summary>
		public static ROFstInfo AddRoFst(RODbInfo rodbInfo, DocVersion docver, ROFstInfoProgressBarRefresh progressBarRefresh)
		{
			string path = ROFstPath(rodbInfo);
			if (!File.Exists(path)) return null;
			if (progressBarRefresh != null) progressBarRefresh(0, 100, "Loading RO.FST");
			using (ROFst rofst = GetOrAddROFst(rodbInfo, File.ReadAllBytes(path), new FileInfo(path).LastWriteTimeUtc, progressBarRefresh))
			{
				docver.DocVersionAssociations.Add(rofst);
				if (progressBarRefresh != null) progressBarRefresh(100, 100, "RO.FST Loaded");
				return ROFstInfo.Get(rofst.ROFstID);
			}
		}
		/// <summary>
		/// The file in which the RO value changes of a refresh of dvi are written.
		/// </summary>
		public static string ROUpdateResultsPath(DocVersionInfo dvi)
		{
			return string.Format("{0}\\RO Update Results for {1}.txt", ObvolorSettings.TemporaryFolder, dvi.VersionID);
		}
		/// <summary>
		/// Loads the newer RO.FST of the RO folder (fstPath, or ro.fst there when null), points the
		/// association dva of docver at it, and fixes the text of every step that uses an RO whose
		/// value changed or that is gone. Returns the RO.FST now in use.
		/// </summary>
		public static ROFstInfo RefreshROFst(RODbInfo rdi, DocVersionAssociation dva, DocVersion docver, ROFstInfo origROFst, ROFstInfoProgressBarRefresh progressBarRefresh, string fstPath)
		{
			string path = fstPath ?? ROFstPath(rdi);
			byte[] roLookup = File.ReadAllBytes(path);
			DocVersionInfo dvi = docver.MyDocVersionInfo;
			if (SameBytes(roLookup, origROFst.ROLookup)) return origROFst;
			docver.ROfstLastCompleted = false;
			ROFstInfo newROFstInfo;
			using (ROFst rofst = GetOrAddROFst(rdi, roLookup, new FileInfo(path).LastWriteTimeUtc, progressBarRefresh))
			{
				dva.MyROFst = rofst;
				docver.Save();
				newROFstInfo = ROFstInfo.Get(rofst.ROFstID);
			}
			dvi.RefreshDocVersionAssociations();
			origROFst.RefreshROFstAssociations();
			newROFstInfo.RefreshROFstAssociations();
			// Steps keep the value as the RO.FST stores it; unit-specific parts are filled in when shown.
			ROFSTLookup oldLookup = new ROFSTLookup(origROFst.ROLookup, null);
			ROFSTLookup newLookup = new ROFSTLookup(roLookup, null);
			RoUsageInfoList usages = RoUsageInfoList.GetByDocVersion(dvi);
			int count = 0;
			foreach (RoUsageInfo usage in usages)
			{
				if (progressBarRefresh != null) progressBarRefresh(++count, usages.Count, "Updating RO Values");
				if (usage.RODbID != rdi.RODbID) continue;
				string oldValue = oldLookup.GetRoValue(usage.ROID);
				string newValue = newLookup.GetRoValue(usage.ROID);
				// A value that is gone ("?") is left in the text as it was.
				if (oldValue != newValue && newValue != "?")
					FixContent(usage, oldValue, newValue, newLookup.GetRoChild12(usage.ROID).type, origROFst);
			}
			docver.ROfstLastCompleted = true;
			docver.Save();
			if (progressBarRefresh != null) progressBarRefresh(100, 100, "RO Values Updated");
			return newROFstInfo;
		}
		// The shown value of each link of this usage in its step's text becomes newValue; the grid
		// of a table RO is rebuilt by the ROTableUpdate handlers of origROFst. Each step of the
		// content is reported through ContentInfo.StaticContentInfoChange.
		private static void FixContent(RoUsageInfo usage, string oldValue, string newValue, int roType, ROFstInfo origROFst)
		{
			string rtfValue = ToRtfText(newValue);
			Regex regLink = new Regex(@"(?<before><START\](\\[^v \\]+)*\\v0(\\[^v '?{}~\\]+)* )(?<value>(?:(?!<START\]).)*?)(?<after>\\v(\\[^v \\]+)* #Link:ReferencedObject:" + usage.ROUsageID + @" .*?\[END>)", RegexOptions.Singleline);
			using (Content content = Content.Get(usage.ContentID))
			{
				string text = regLink.Replace(content.Text, delegate(Match m) { return m.Groups["before"].Value + rtfValue + m.Groups["after"].Value; });
				if (roType == 2)
				{
					using (Grid grid = Grid.Get(usage.ContentID))
					{
						List<string> grid2 = grid == null ? null : origROFst.OnROTableUpdate(content, new ROFstInfoROTableUpdateEventArgs(newValue, grid.Data));
						if (grid2 != null)
						{
							text = grid2[0];
							grid.Data = grid2[1];
							grid.Save();
						}
					}
				}
				else
				{
					// An RO in a table's cell: its value in the grid's XML, where the link's marks are escaped.
					Regex regCellLink = new Regex(regLink.ToString().Replace("<START", "&lt;START").Replace("END>", "END&gt;"), RegexOptions.Singleline);
					using (Grid grid = Grid.Get(usage.ContentID))
					{
						string data = grid == null ? null : regCellLink.Replace(grid.Data, delegate(Match m) { return m.Groups["before"].Value + System.Security.SecurityElement.Escape(rtfValue) + m.Groups["after"].Value; });
						if (data != null && data != grid.Data)
						{
							grid.Data = data;
							grid.Save();
						}
					}
				}
				if (text == content.Text) return;
				content.Text = text;
				content.DTS = DateTime.Now;
				content.UserID = ObvolorSettings.UserID;
				content.Save();
			}
			foreach (ItemInfo item in usage.MyContent.ContentItems)
				ContentInfo.OnStaticContentInfoChange(item, new StaticContentInfoEventArgs(oldValue, newValue, "RO"));
		}
		// Backslashes and braces escaped, characters beyond ASCII as \uN?.
		private static string ToRtfText(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in value)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.AppendFormat("\\u{0}?", (int)c);
				else sb.Append(c);
			}
			return sb.ToString();
		}
		#endregion
	}
}

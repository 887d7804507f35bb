using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The grid of a table step. Its XML (WriteXml/ReadXml) is what a Grid keeps in Data; the
	/// properties below are saved in the XML's Control element with the grid.
	/// </summary>
	public class ObvolorFlexGrid : C1.Win.C1FlexGrid.C1FlexGrid
	{
		public ObvolorFlexGrid()
		{
			AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Custom;
		}
		public ObvolorFlexGrid(IContainer container) : this()
		{
			container.Add(this);
		}
		private float _DPI = 96F;
		public float DPI { get { return _DPI; } set { _DPI = value; } }
		private bool _IsRoTable = false;
		public bool IsRoTable { get { return _IsRoTable; } set { _IsRoTable = value; } }
		private int _RODbId = 0;
		public int RODbId { get { return _RODbId; } set { _RODbId = value; } }
		private string _ROID = null;
		public string ROID { get { return _ROID; } set { _ROID = value; } }
		private Color _StyleBackColor = Color.White;
		public Color StyleBackColor { get { return _StyleBackColor; } set { _StyleBackColor = value; Styles.Normal.BackColor = value; } }
		private ObvolorBorders _MyBorders;
		/// <summary>The cells' borders, made again (Single lines) when the grid's shape changes.</summary>
		public ObvolorBorders MyBorders
		{
			get
			{
				if (_MyBorders == null || _MyBorders.VerticalLines.Rows != Rows.Count || _MyBorders.HorizontalLines.Columns != Cols.Count)
					_MyBorders = new ObvolorBorders(Rows.Count, Cols.Count, GridLinePattern.Single);
				return _MyBorders;
			}
		}
		/// <summary>
		/// Fills the grid from an RO table's text: one row a line, its cells split at tabs or, where a
		/// line has none, at runs of two or more spaces. Every line gets the given border.
		/// </summary>
		public void ParseTableFromText(string text, GridLinePattern linePattern)
		{
			List<string[]> lines = new List<string[]>();
			int cols = 1;
			foreach (string line in (text ?? "").Replace("\r", "").Split('\n'))
			{
				string[] cells = line.Contains("\t") ? line.Split('\t') : Regex.Split(line.Trim(), " {2,}");
				lines.Add(cells);
				cols = Math.Max(cols, cells.Length);
			}
			while (lines.Count > 1 && string.Join("", lines[lines.Count - 1]).Trim() == "") lines.RemoveAt(lines.Count - 1);
			Rows.Fixed = 0; Cols.Fixed = 0;
			Rows.Count = lines.Count; Cols.Count = cols;
			Clear();
			for (int r = 0; r < lines.Count; r++)
				for (int c = 0; c < lines[r].Length; c++)
					this[r, c] = lines[r][c].Trim();
			_MyBorders = new ObvolorBorders(Rows.Count, Cols.Count, linePattern);
		}
		/// <summary>Each cell that holds plain text is made to hold it as RTF, as the step editor keeps it.</summary>
		public void MakeRTFcells()
		{
			for (int r = 0; r < Rows.Count; r++)
				for (int c = 0; c < Cols.Count; c++)
				{
					string s = this[r, c] as string;
					if (s != null && !s.StartsWith(@"{\rtf"))
						this[r, c] = @"{\rtf1\ansi\deff0{\fonttbl{\f0 " + Font.Name + @";}}\f0\fs" + (int)(Font.SizeInPoints * 2) + " " + ToRtfText(s) + "}";
				}
		}
		private static string ToRtfText(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
				else if (c > 127) sb.AppendFormat("\\u{0}?", (int)c);
				else sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>The cells' text, without RTF, a row a line and cells split by tabs: what searches read.</summary>
		public string GetSearchableText()
		{
			StringBuilder sb = new StringBuilder();
			for (int r = 0; r < Rows.Count; r++)
			{
				for (int c = 0; c < Cols.Count; c++)
				{
					if (c > 0) sb.Append('\t');
					string s = this[r, c] == null ? "" : this[r, c].ToString();
					sb.Append(s.StartsWith(@"{\rtf") ? DisplayText.StaticStripRtfCommands(s) : s);
				}
				sb.Append("\r\n");
			}
			return sb.ToString();
		}
		/// <summary>
		/// The answer to ROFstInfo.ROTableUpdate: the old table read from its XML, refilled with the
		/// RO's new text (keeping its ROID, RODbId and font); the searchable text first, the XML second.
		/// </summary>
		public static List<string> ROTableUpdate(object sender, ROFstInfoROTableUpdateEventArgs args)
		{
			string newGridXml = null;
			string newSearchText = null;
			using (ObvolorFlexGrid g = new ObvolorFlexGrid())
			{
				using (StringReader sr = new StringReader(args.OldGridXml))
					g.ReadXml(sr);
				string roid = g.ROID;
				int rodbid = g.RODbId;
				g.Clear();
				g.ParseTableFromText(args.ROText, GridLinePattern.Single);
				g.AutoSizeCols();
				g.AutoSizeRows();
				g.MakeRTFcells();
				g.RODbId = rodbid;
				g.ROID = roid;
				g.IsRoTable = true;
				using (StringWriter sw = new StringWriter())
				{
					g.WriteXml(sw);
					newGridXml = sw.ToString();
				}
				newSearchText = g.GetSearchableText();
			}
			List<string> ret = new List<string>();
			ret.Add(newSearchText);
			ret.Add(newGridXml);
			return ret;
		}
	}
}

/*
 * Root of a parsed SVG document. It holds the drawing's width, height and viewBox, read from XML
 * attributes, and draws its child parts either to a GDI+ Graphics or to an iTextSharp PDF content
 * byte. Both Draw paths build an SvgScale from the target's resolution and bounds, then pass it to
 * SvgParts.Draw with this object as both document and parent. GetTemplate needs
 * Draw(PdfContentByte) to run first, since that call creates the template table. MyScale needs a
 * content byte, which comes from Draw, DrawMacro or the MyContentByte setter. Static members share
 * font registration, a color override and timing output across every instance.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;
using Color = System.Drawing.Color;
using Font = iTextSharp.text.Font;
using Rectangle = iTextSharp.text.Rectangle;

namespace Jaldalin.Svg.Library
{
	[XmlRoot("svg")]
	public class Svg : SvgGroup
	{
		#region Debug
		/// <summary>
		/// Both values are read once, when the type is first used. Without the registry's keys
		/// (off Windows) FontKey is null and FontFolder is FontFind.FontDir.
		/// </summary>
		private static RegistryKey _FontKey =
			Registry.LocalMachine.OpenSubKey("Software")
			?.OpenSubKey("Microsoft")
			?.OpenSubKey("Windows NT")
			?.OpenSubKey("CurrentVersion")
			?.OpenSubKey("Fonts");
		private static string _FontFolder =
			   (string)Registry.CurrentUser.OpenSubKey("Software")
			   ?.OpenSubKey("Microsoft")
			   ?.OpenSubKey("Windows")
			   ?.OpenSubKey("CurrentVersion")
			   ?.OpenSubKey("Explorer")
			   ?.OpenSubKey("Shell Folders")
			   ?.GetValue("Fonts") ?? FontFind.FontDir;

		/// <summary>
		/// Number of frames WhenAndWhere skips: 1 skips its own frame, so the caller's method, line
		/// and file are reported.
		/// </summary>
		private static int _StackTraceSkip = 1;
		private static DateTime _LastTime = DateTime.Now; private static DateTime _StartTime = DateTime.Now;
		/// <summary>
		/// Empty means no override; see OverrideColor.
		/// </summary>
		private static Color _OverrrideColor = Color.Empty;
		#endregion

		/// <summary>
		/// Both margins are subtracted from the PDF scale's lower limits only when MyScale is first
		/// built, so later changes do not reach the cached scale.
		/// </summary>
		private float _LeftMargin = 0.0f;
		private float _TopMargin = 0.0f;
		public void Draw(Graphics graphics)
		{
			// A new scale is built on every call from the device DPI and the visible clip area, so
			// a changed transform or clip is picked up each time.
			SvgParts.Draw(graphics, new SvgScale(DeviceDPI(graphics), graphics.VisibleClipBounds, _Width, _Height, _ViewBox), this, this);
		}
		/// <summary>
		/// Maps the DPI pair, as a point, from world to device space, so any transform on g scales
		/// the result. With an identity transform and DpiX 96 it returns 96; with a world scale of
		/// 2 it returns 192.
		/// </summary>
		public static float DeviceDPI(Graphics g)
		{
			PointF[] points = new PointF[]	{ new PointF(g.DpiX, g.DpiY) };
			g.TransformPoints(CoordinateSpace.World, CoordinateSpace.Device, points);
			// Use the x value only, that is what the old version did, and it is better.
			return (float) Math.Round(points[0].X,0); 
		}
		/// <summary>
		/// Draws the children of the group registered as macroDef, with the origin moved to (x, y)
		/// in points. y counts up from the bottom, as on the PDF page: on a drawing 792 pt high,
		/// y = 72 becomes 720 from the top.
		/// </summary>
		public void DrawMacro(string macroDef, float x, float y, PdfContentByte cb)
		{
			_MyContentByte = cb;
			SvgMeasurement x1 = new SvgMeasurement(x, E_MeasurementUnits.PT);
			SvgMeasurement y1 = new SvgMeasurement(Height.GetSizeInPoints(72) - y, E_MeasurementUnits.PT);
			// An unknown macro name draws nothing.
			if (!LookUp.ContainsKey(macroDef)) return;
			SvgGroup sg = this[macroDef] as SvgGroup;
			// The macro's children are drawn directly, with this document as parent rather than
			// through the group's own Draw, using the cached MyScale shifted to the new origin.
			sg.SvgParts.Draw(cb, MyScale.AdjustOrigin(x1, y1), this, this);
		}

		private SvgProcessTextEvent _ProcessText;
		/// <summary>
		/// Handlers can rewrite text before it is drawn; see OnProcessText.
		/// </summary>
		public event SvgProcessTextEvent ProcessText
		{
			add { _ProcessText += value; }
			remove { _ProcessText -= value; }
		}

		/// <summary>
		/// Returns the handler's result when one is attached, otherwise the text unchanged. With
		/// several handlers, the multicast call returns the last handler's value.
		/// </summary>
		internal string OnProcessText(string myText, SvgText mySvgText, SvgScale scale)
		{
			if (_ProcessText != null)
				return _ProcessText(this, new SvgProcessTextArgs(myText, mySvgText, scale));
			else return myText;
		}

		private Dictionary<string, PdfTemplate> _Templates;
		private PdfContentByte _MyContentByte;
		/// <summary>
		/// Hands out one template per name. The first request creates a 100 by 100 template on cb;
		/// later requests return that same template and ignore cb. _Templates exists only after
		/// Draw(PdfContentByte) has run.
		/// </summary>
		public PdfTemplate GetTemplate(string name, PdfContentByte cb)
		{

			if (!_Templates.ContainsKey(name))
			{
				PdfTemplate pt = cb.CreateTemplate(100, 100);
				_Templates.Add(name, pt);
			}
			return _Templates[name];
		}
		#region Fix Bounding Box

        /// <summary>
        /// Grows the template's bounding box so it holds both given corners, in whichever order
        /// they come; it never shrinks. Example: with a box from 0,0 to 100,100, xll 120 and xul
        /// -10 give left -10 and right 120. Bottom and top are handled the same way.
        /// </summary>
        public static void FixBoundingBox(PdfTemplate tmp, float xll, float yll, float xul, float yul)
        {
            float left = tmp.BoundingBox.Left;
            float bottom = tmp.BoundingBox.Bottom;
            float right = tmp.BoundingBox.Right;
            float top = tmp.BoundingBox.Top;
            if (xll < xul) left = xll < left ? xll : left; else left = xul < left ? xul : left;
            if (xll > xul) right = xll > right ? xll : right; else right = xul > right ? xul : right;
            if (yll < yul) bottom = yll < bottom ? yll : bottom; else bottom = yul < bottom ? yul : bottom;
            if (yll > yul) top = yll > top ? yll : top; else top = yul > top ? yul : top;
            tmp.BoundingBox = new Rectangle(left, bottom, right, top);
        }
		#endregion
        [XmlIgnore]
        public PdfContentByte MyContentByte
        {
            get { return _MyContentByte; }
            set { _MyContentByte = value; }
        }
		public float LeftMargin
		{
			get { return _LeftMargin; }
			set { _LeftMargin = value; }
		}
		public float TopMargin
		{
			get { return _TopMargin; }
			set { _TopMargin = value; }
		}
		private SvgScale _MyScale;
		public SvgScale MyScale
		{
			get
			{
				if (_MyScale == null)
				{
					// Built once, at 72 units per inch over the writer's page size, from the first
					// content byte seen. Later draws and margin changes reuse this scale.
					_MyScale = new SvgScale(72, new RectangleF(0, 0,_MyContentByte.PdfWriter.PageSize.Width, _MyContentByte.PdfWriter.PageSize.Height), _Width, _Height, _ViewBox);
					_MyScale.XLowerLimit -= _LeftMargin;
					_MyScale.YLowerLimit -= _TopMargin;
				}
				return _MyScale;
			}
		}
		public void Draw(PdfContentByte cb)
		{
			_MyContentByte = cb;
			// Each PDF draw starts with an empty template table, so templates from an earlier draw
			// are not reused.
			_Templates = new Dictionary<string, PdfTemplate>();
			SvgParts.Draw(cb, MyScale, this, this);
		}
		public static Font GetFont(string fontName)
		{
			RegisterFont(fontName);
			// Uses Identity-H encoding with embedding at 10 points. RegisterFont runs first so
			// FontFactory can resolve the name.
			return FontFactory.GetFont(fontName, BaseFont.IDENTITY_H, BaseFont.EMBEDDED, 10.0f);
		}
		public static Font GetFont(string fontName, float size, int style, Color color)
		{
			RegisterFont(fontName);
			return FontFactory.GetFont(fontName, BaseFont.IDENTITY_H, BaseFont.EMBEDDED, size, style, new iTextSharp.text.BaseColor(color));
		}
		/// <summary>
		/// Does nothing if the name is already registered. Otherwise it registers every installed
		/// font whose registry value name starts with fontName, so longer names that begin with it
		/// are registered too. Without the registry (off Windows) JaldalinPdf.RegisterFont does it.
		/// </summary>
		public static void RegisterFont(string fontName)
		{
			if (FontKey == null) JaldalinPdf.RegisterFont(fontName);
			else if (!FontFactory.IsRegistered(fontName))
			{
				foreach (string s in FontKey.GetValueNames())
				{
					if (s.StartsWith(fontName))
					{
						// Get font value, use as dir if it has a \, otherwise default to Windows\Fonts dir
						string fName = (string)FontKey.GetValue(s);
						FontFactory.Register(fName.Contains(@"\") ? fName : FontFolder + @"\" + fName);
					}
				}
			}
		}
		public static RegistryKey FontKey { get { return _FontKey; } }
		public static string FontFolder { get { return _FontFolder; } }
		/// <summary>
		/// Restarts both timers that WhenAndWhere reports.
		/// </summary>
		public static void ResetWhen()
		{
			_StartTime = _LastTime = DateTime.Now;
		}
		
		/// <summary>
		/// Writes one comma-separated line: milliseconds since ResetWhen or the type's first use,
		/// milliseconds since the previous call, and the caller's method name, line and file. Line
		/// and file come from debug symbols; without them the line is 0 and the file is blank.
		/// </summary>
		public static void WhenAndWhere()
		{
			DateTime now = DateTime.Now;
			StackFrame frame = new StackFrame(_StackTraceSkip, true);
			Console.WriteLine("{0:000000},{1:000000},'{2}',{3},'{4}'"
				, TimeSpan.FromTicks(now.Ticks - _StartTime.Ticks).TotalMilliseconds
				, TimeSpan.FromTicks(now.Ticks - _LastTime.Ticks).TotalMilliseconds
				, frame.GetMethod().Name
				, frame.GetFileLineNumber()
				, frame.GetFileName()
				);
			_LastTime = now;
		}

		private static PointF _AbsoluteOffset;
		public static PointF AbsoluteOffset
		{
			set { _AbsoluteOffset = value; }
			get { return _AbsoluteOffset; }
		}

		/// <summary>
		/// Static, so it applies to every drawing in the process. While it is not Empty, line and
		/// outline colors return it in place of their own, and so do fill colors unless fill is
		/// none.
		/// </summary>
		public static Color OverrideColor 
		{
			get { return _OverrrideColor; }
			set { _OverrrideColor = value; }
		}

		private XmlSerializerNamespaces _Namespaces = null;
		[XmlNamespaceDeclarations]
		public XmlSerializerNamespaces Namespaces
		{
			// Needed for use of <use> instance element.
			get
			{
				// Built on first read with only the xlink prefix; a value assigned through the
				// setter is returned as is.
				if (_Namespaces == null)
				{
					_Namespaces = new XmlSerializerNamespaces();
					_Namespaces.Add("xlink", "http://www.w3.org/1999/xlink");
				}
				return _Namespaces;
			}
			set { _Namespaces = value; }
		}

		private SvgMeasurement _Width = new SvgMeasurement();

		[System.Xml.Serialization.XmlIgnore]
		public SvgMeasurement Width
		{
			get { return _Width; }
			set { _Width = value; }
		}

		/// <summary>
		/// XmlSerializer reads and writes width through this string, converted by SvgXmlConverter;
		/// a value equal to the default "0" is left out on output.
		/// </summary>
		[XmlAttribute("width"), DefaultValue("0"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string Width_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Width); }
			set { _Width = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		private SvgMeasurement _Height = new SvgMeasurement();

		[System.Xml.Serialization.XmlIgnore]
		public SvgMeasurement Height
		{
			get { return _Height; }
			set { _Height = value; }
		}

		/// <summary>
		/// Same conversion as width, for the height attribute.
		/// </summary>
		[XmlAttribute("height"), DefaultValue("0"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string Height_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Height); }
			set { _Height = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// This default of four zeros matches the serializer default below, so an unset viewBox is
		/// not written out.
		/// </summary>
		private SvgViewBox _ViewBox = new SvgViewBox("0 0 0 0");

		[System.Xml.Serialization.XmlIgnore]
		public SvgViewBox ViewBox
		{
			get { return _ViewBox; }
			set { _ViewBox = value; }
		}

		[XmlAttribute("viewBox"), DefaultValue("0 0 0 0"),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public string SVGViewBox_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgViewBox>.GetString(_ViewBox); }
			set { _ViewBox = SvgXmlConverter<SvgViewBox>.GetObject(value); }
		}
		
		private Dictionary<string, SvgPart> _LookUp;
		[XmlIgnore]
		internal Dictionary<string, SvgPart> LookUp
		{
			get {
				// Filled on first use by walking this document and all its children through
				// AddLookup, then cached, so parts added later are not found. On a duplicate id
				// the first part reached keeps the key.
				if (_LookUp == null)
				{
					_LookUp = new Dictionary<string, SvgPart>();
					AddLookup(_LookUp);
				}
					return _LookUp; }
		}
		public SvgPart this[string id]
		{
			// Throws KeyNotFoundException for an id not in LookUp.
			get { return LookUp[id]; }
		}

	}
}

/*
 * Base for parts with a stroke. The stroke and stroke-width attributes are kept as strings in an
 * SvgLineSettings, and drawing code reads its colors and widths through the protected properties.
 */
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Color = System.Drawing.Color;

namespace Jaldalin.Svg.Library
{
/// <summary>
/// Provides the Stroke and StrokeWidth tags and the line settings built from them.
/// </summary>

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SvgLinePart : SvgPart
	{
		protected SvgLineSettings _MyLineSettings = new SvgLineSettings();
		[XmlAttribute("stroke"), DefaultValue("")]
		public string Stroke
		{
			get { return _MyLineSettings.Stroke; }
			set { _MyLineSettings.Stroke = value; }
		}
		[XmlIgnore]
		protected Color LineColor
		{
			// A non-Empty Svg.OverrideColor takes precedence over the part's own color;
			// OutlineColor below does the same.
			get { return (Svg.OverrideColor != Color.Empty) ? Svg.OverrideColor : _MyLineSettings.LineColor; }
			set { _MyLineSettings.LineColor = value; }
		}
		[XmlIgnore]
		protected Color OutlineColor
		{
			get { return (Svg.OverrideColor != Color.Empty) ? Svg.OverrideColor : _MyLineSettings.OutlineColor; }
			set { _MyLineSettings.OutlineColor = value; }
		}
        [XmlAttribute("stroke-width"), DefaultValue("")]
		public string StrokeWidth
		{
			get { return _MyLineSettings.StrokeWidth; }
			set { _MyLineSettings.StrokeWidth = value; }
		}
		[XmlIgnore]
		protected SvgMeasurement LineWidth
		{
			get { return _MyLineSettings.LineWidth; }
			set { _MyLineSettings.LineWidth = value; }
		}
		[XmlIgnore]
		protected SvgMeasurement OutlineWidth
		{
			get { return _MyLineSettings.OutlineWidth; }
			set { _MyLineSettings.OutlineWidth = value; }
		}
		/// <summary>
		/// Links only the line settings to the parent's line settings. SvgShapePart calls this and
		/// then adds its fill link.
		/// </summary>
		internal override void SetupInheritance(SvgInheritedSettings myParentsSettings)
		{
			_MyLineSettings.MyParentsSettings = myParentsSettings.MyLineSettings;
		}
	}
}

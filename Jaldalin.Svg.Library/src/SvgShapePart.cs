using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Jaldalin.Svg.Library
{
/// <summary>
/// This in turn inherits from SvgLinePart, so
/// Fill, FillColor, Stroke, StrokeWidth, and LineColor tags are available.
/// </summary>

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SvgShapePart : SvgLinePart
	{
		protected SvgFillSettings _MyFillSettings = new SvgFillSettings();
		[XmlAttribute("fill"), DefaultValue("")]
		public string Fill
		{
			get { return _MyFillSettings.Fill; }
			set { _MyFillSettings.Fill = value; }
		}
		[XmlIgnore]
		public Color FillColor
		{
			// A fill of "none", in any case, ignores Svg.OverrideColor, so the override cannot
			// paint a shape that has no fill.
			get
			{
				if (_MyFillSettings.Fill.ToUpper() == "NONE")
					return _MyFillSettings.FillColor;
				return (Svg.OverrideColor != Color.Empty) ? Svg.OverrideColor : _MyFillSettings.FillColor;
			}
			set { _MyFillSettings.FillColor = value; }
		}
		internal override void SetupInheritance(SvgInheritedSettings myParentsSettings)
		{
			// SvgLineSettings MyLineSettings is setup in SvgLinePart, so always be sure to call its setup
			base.SetupInheritance(myParentsSettings); 
			_MyFillSettings.MyParentsSettings = myParentsSettings.MyFillSettings;
		}
	}
}

using System.Drawing;
using iTextSharp.text.pdf;

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Maps a drawing's measurements to the output: dpi output units to the inch (72 for a PDF
	/// page, the device DPI for a Graphics), stretched from the view box to the drawing's width
	/// and height, and shifted by the lower limits. y counts down from the top, as in SVG;
	/// Y(cb, y) turns it into a PDF y, counting up from the page bottom.
	/// </summary>
	public class SvgScale
	{
		private float _DPI;
		private float _XScale = 1;
		private float _YScale = 1;
		private float _XLowerLimit = 0;
		private float _YLowerLimit = 0;

		/// <summary>
		/// Without a view box the drawing's units are used unstretched. With one, a width or
		/// height of 0 stretches it over the bounds instead.
		/// </summary>
		public SvgScale(float dpi, RectangleF bounds, SvgMeasurement width, SvgMeasurement height, SvgViewBox viewBox)
		{
			_DPI = dpi;
			if (viewBox.Width != 0 && viewBox.Height != 0)
			{
				_XScale = (width.Value == 0 ? bounds.Width : Output(width)) / viewBox.Width;
				_YScale = (height.Value == 0 ? bounds.Height : Output(height)) / viewBox.Height;
				_XLowerLimit = viewBox.X * _XScale;
				_YLowerLimit = viewBox.Y * _YScale;
			}
		}
		/// <summary>
		/// The output position of x = 0; lowering it moves the drawing right.
		/// </summary>
		public float XLowerLimit
		{
			get { return _XLowerLimit; }
			set { _XLowerLimit = value; }
		}
		public float YLowerLimit
		{
			get { return _YLowerLimit; }
			set { _YLowerLimit = value; }
		}
		private float Output(SvgMeasurement m)
		{
			return m.GetSizeInPoints((int)_DPI) * _DPI / 72;
		}
		/// <summary>
		/// A copy whose origin lies at (x, y) of this scale, for a part drawn at another place.
		/// </summary>
		public SvgScale AdjustOrigin(SvgMeasurement x, SvgMeasurement y)
		{
			SvgScale adjusted = (SvgScale)MemberwiseClone();
			adjusted._XLowerLimit -= Output(x) * _XScale;
			adjusted._YLowerLimit -= Output(y) * _YScale;
			return adjusted;
		}
		public float X(SvgMeasurement x)
		{
			return Output(x) * _XScale - _XLowerLimit;
		}
		public float Y(SvgMeasurement y)
		{
			return Output(y) * _YScale - _YLowerLimit;
		}
		public float Y(PdfContentByte cb, SvgMeasurement y)
		{
			return cb.PdfWriter.PageSize.Height - Y(y);
		}
		/// <summary>
		/// A length (a width, a radius), stretched as x is.
		/// </summary>
		public float M(SvgMeasurement m)
		{
			return Output(m) * _XScale;
		}
		public float M(float userUnits)
		{
			return userUnits * _XScale;
		}
		/// <summary>
		/// Positions on the page itself, unstretched and without the lower limits, moved only by
		/// Svg.AbsoluteOffset: for parts in a group described "ABSOLUTE".
		/// </summary>
		public float AbsX(SvgMeasurement x)
		{
			return Output(x) + Svg.AbsoluteOffset.X;
		}
		public float AbsY(PdfContentByte cb, SvgMeasurement y)
		{
			return cb.PdfWriter.PageSize.Height - (Output(y) + Svg.AbsoluteOffset.Y);
		}
	}
}

#region Using Directives

using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;

using iTextSharp.text.pdf;

#endregion

namespace Jaldalin.Svg.Library
{
	/// <summary>
	/// Image part placed by its top-left corner (X, Y) and drawn at Width by Height. ImagePath is
	/// stored as the href attribute in the XLink namespace.
	/// </summary>
	public class SvgImage : SvgPart
	{
		#region Fields

        /// <summary>
        /// One logger per type, named from the declaring class.
        /// </summary>
        private static readonly log4net.ILog _MyLog    = log4net.LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private SvgMeasurement _X= new SvgMeasurement();
		private SvgMeasurement _Y= new SvgMeasurement();
		private SvgMeasurement _Width= new SvgMeasurement();
		private SvgMeasurement _Height= new SvgMeasurement();
		private string _ImagePath= null;

		#endregion

        public SvgImage()
		{
		}

		/// <summary>
		/// The path is stored as given; nothing is loaded until Draw.
		/// </summary>
		public SvgImage(PointF location, SizeF size, string path)
		{
			_X.Value = location.X;
			_Y.Value = location.Y;
			_Width.Value = size.Width;
			_Height.Value = size.Height;
			_ImagePath=path;
		}

		#region Overridden Methods

		/// <summary>
		/// The file is loaded from ImagePath on every draw and disposed straight after. A missing
		/// file makes Image.FromFile throw.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			using (Image tmpImage = Image.FromFile(ImagePath))
				graphics.DrawImage(tmpImage, scale.X(X), scale.Y(Y), scale.M(Width), scale.M(Height));
		}
		public override void Draw(PdfContentByte cb, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			// State is saved around AddImage so nothing set while placing the image outlives this
			// call.
			cb.SaveState();
			iTextSharp.text.Image tmpImage = iTextSharp.text.Image.GetInstance(ImagePath);
            // A zero height or width leaves that dimension at the image's own size instead of
            // shrinking it to nothing.
            if (Height.Value != 0)
                tmpImage.ScaleAbsoluteHeight(scale.M(Height));
            if (Width.Value != 0)
                tmpImage.ScaleAbsoluteWidth(scale.M(Width));
            // Position is the bottom-left of the image, not the top-left
            tmpImage.SetAbsolutePosition(scale.X(X), scale.Y(cb, Y) - scale.M(tmpImage.ScaledHeight));
			cb.AddImage(tmpImage);
			cb.RestoreState();
		}

		public override void Draw(PdfTemplate tmp, SvgScale scale, Svg mySvg, SvgPartInheritance myParent)
		{
			this.SetupInheritance(myParent.MyInheritedSettings);
			tmp.SaveState();
            try
            {
                // With no path nothing is placed, but the save and restore still pair up.
                if (ImagePath != null)
                {
                    iTextSharp.text.Image myImage = iTextSharp.text.Image.GetInstance(ImagePath);
                    // Unlike the page path, both dimensions are always applied here, zero
                    // included.
                    myImage.ScaleAbsolute(scale.M(Width), scale.M(Height));
                    // Position is the bottom-left of the image, not the top-left
                    myImage.SetAbsolutePosition(scale.X(X), scale.Y(Y) - scale.M(myImage.ScaledHeight));
                    tmp.AddImage(myImage);
                }
            }
            catch (Exception)
            {
            }
			tmp.RestoreState();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The x-axis value for the top left corner of the image
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement X
		{
			get	{ return _X; }
			set	{ _X = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the X Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("x")]
		public string X_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_X); }
			set { _X = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The y-axis value for the top left corner of the image
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement Y
		{
			get	{ return _Y; }
			set	{ _Y = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the Y Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("y")]
		public string Y_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Y); }
			set { _Y = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The drawn width of the image
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement Width
		{
			get	{ return _Width; }
			set	{ _Width = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the Width Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("width")]
		public string Width_WidthmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Width); }
			set { _Width = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The drawn height of the image
		/// </summary>
		[XmlIgnore]
		public SvgMeasurement Height
		{
			get	{ return _Height; }
			set	{ _Height = value; }
		}
		/// <summary>
		/// xml serializer surrogate for the Height Property
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("height")]
		public string Height_XmlSurrogate
		{
			get { return SvgXmlConverter<SvgMeasurement>.GetString(_Height); }
			set { _Height = SvgXmlConverter<SvgMeasurement>.GetObject(value); }
		}

		/// <summary>
		/// The full path name of the image
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute(AttributeName = "href", Namespace = "http://www.w3.org/1999/xlink")]
		public string ImagePath
		{
			get	{ return _ImagePath; }
			set	{ _ImagePath = value; }
		}

		#endregion
	}
}

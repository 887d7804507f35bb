/*
 * Renders vector drawing calls into a PDF by forwarding each IVGOutput call to a wrapped
 * C1PdfDocument, passing pens, brushes, fonts and coordinates through unchanged. Create builds a
 * document with embedded fonts, the drawing calls add content to it, and Save then writes the
 * accumulated document to a file.
 */
using System.Drawing;
using C1.C1Pdf;


namespace VG
{
    public class VGOut_C1PDF : IVGOutput
    {
        C1PdfDocument _VGOutput;

        public static VGOut_C1PDF Create()
        {
            C1PdfDocument myDoc = new C1PdfDocument();
            // Embedding fonts makes the saved PDF carry the font data itself.
            myDoc.FontType = FontTypeEnum.Embedded;
            return new VGOut_C1PDF ( myDoc);
        }

        public VGOut_C1PDF(C1PdfDocument vgOutput)
        {
            
            _VGOutput=vgOutput;
        }

        /// <summary>
        /// A scale of 1 means coordinates reach the PDF unscaled.
        /// </summary>
        public float Scale { 
            get { return 1f; } 
        }
        public void DrawLine(Pen pn, float startx, float starty, float endx, float endy)
        {          
            _VGOutput.DrawLine(pn,startx,starty,endx,endy);           
        }

        public void DrawRectangle(Pen pn, RectangleF rectf)
        {           
            _VGOutput.DrawRectangle(pn,rectf.X,rectf.Y,rectf.Width,rectf.Height);
          
        }

        public void DrawEllipse(Pen pn, float cx, float cy, float dx, float dy)
        {  
            _VGOutput.DrawEllipse(pn, cx, cy, dx, dy);   
          
        }

        public void DrawImage(Bitmap bm, RectangleF rectf)
        {
            // The bitmap is scaled to fit the rectangle and centred within it.
            _VGOutput.DrawImage(bm, rectf, ContentAlignment.MiddleCenter, ImageSizeModeEnum.Scale);      
          
        }

        public void DrawString(string text, Font myFont, Brush brush, RectangleF rectf)
        {
          
            // GenericTypographic leaves out the extra padding that a default StringFormat adds
            // around text.
            _VGOutput.DrawString(text,myFont,brush,rectf,StringFormat.GenericTypographic);
           
        }

        public void DrawArc(Pen pn,RectangleF rectf, float startAngle, float sweepAngle)
        {
           
            _VGOutput.DrawArc(pn, rectf, startAngle, sweepAngle);
          
        }

        public SizeF MeasureString(string text, Font myFont)
        {           
            // Text is measured within a width of 500, so longer strings wrap and return a taller
            // size.
            return _VGOutput.MeasureString(text, myFont,500);        
        }



        public void Save(string fileName)
        {
            _VGOutput.Save(fileName);
        }


        public float FontSizeAdjust
        {
            get { return .95f; }
        }
    }    
}

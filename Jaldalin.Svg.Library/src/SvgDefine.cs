/*
 * Holds SVG definitions. On screen and inside a template it draws nothing, while on a PDF content
 * byte it draws its child parts into the template mySvg returns for its ID.
 */
#region Using Directives

using System.Xml.Serialization;
using System.Drawing;

using iTextSharp.text.pdf;


#endregion

namespace Jaldalin.Svg.Library
{
    public class SvgDefine : SvgGroup
    {
        #region Overridden Methods

        public override void Draw(System.Drawing.Graphics graphics, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
        {
            return;
        }

        public override void Draw(PdfContentByte cb, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
        {
            PdfTemplate tmp = null;
            // With an empty ID, tmp stays null and that null is what the child parts receive.
            if (ID != "")
                tmp = mySvg.GetTemplate(ID, cb);
            this.SvgParts.Draw(tmp, myScale, mySvg, myParent);
        }

        public override void Draw(PdfTemplate tmp, SvgScale myScale, Svg mySvg, SvgPartInheritance myParent)
        {
            return;
        }

        #endregion
    }
}

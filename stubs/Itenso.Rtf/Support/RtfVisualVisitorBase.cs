// Stand-in for the Itenso.Rtf library: the visitor base class and the tool that builds a
// document from RTF text (see RtfDocumentModel.cs).
using System;

namespace Itenso.Rtf.Support
{
    /// <summary>
    /// Hands each visual to the matching DoVisit method, which does nothing until a subclass
    /// overrides it.
    /// </summary>
    public class RtfVisualVisitorBase : IRtfVisualVisitor
    {
        public void VisitText(IRtfVisualText visualText)
        {
            if (visualText != null) DoVisitText(visualText);
        }
        public void VisitSpecial(IRtfVisualSpecialChar visualSpecialChar)
        {
            if (visualSpecialChar != null) DoVisitSpecial(visualSpecialChar);
        }
        public void VisitBreak(IRtfVisualBreak visualBreak)
        {
            if (visualBreak != null) DoVisitBreak(visualBreak);
        }
        public void VisitImage(IRtfVisualImage visualImage)
        {
            if (visualImage != null) DoVisitImage(visualImage);
        }
        protected virtual void DoVisitText(IRtfVisualText visualText) { }
        protected virtual void DoVisitSpecial(IRtfVisualSpecialChar visualSpecialChar) { }
        protected virtual void DoVisitBreak(IRtfVisualBreak visualBreak) { }
        protected virtual void DoVisitImage(IRtfVisualImage visualImage) { }
    }

    public static class RtfInterpreterTool
    {
        /// <summary>Parses RTF text and interprets it into a document of visuals.</summary>
        public static IRtfDocument BuildDoc(string rtfText)
        {
            if (rtfText == null) throw new ArgumentNullException("rtfText");
            return new Interpreter.RtfInterpreter().Interpret(Parser.RtfParser.Parse(rtfText));
        }
    }
}

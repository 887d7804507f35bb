// Stand-in for the Itenso.Rtf library (RTF parser and interpreter), which no registry serves.
// Written from its callers in Jaldalin.Print.Library (Rtf2iTextSharp, Rtf2Pdf, obvolorPrintObject): an RTF text is
// read into a document whose visual content is a list of text runs (each with its font, size,
// bold, italic, underline, strike-through, hidden, super/subscript, colours and paragraph
// alignment), special characters, breaks and images, which a visitor walks in order.
// This file holds the document model that the callers see.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Itenso.Rtf
{
    public interface IRtfDocument
    {
        IList<IRtfVisual> VisualContent { get; }
    }

    public interface IRtfVisual
    {
        void Visit(IRtfVisualVisitor visitor);
    }

    public interface IRtfVisualVisitor
    {
        void VisitText(IRtfVisualText visualText);
        void VisitSpecial(IRtfVisualSpecialChar visualSpecialChar);
        void VisitBreak(IRtfVisualBreak visualBreak);
        void VisitImage(IRtfVisualImage visualImage);
    }

    public interface IRtfVisualText : IRtfVisual
    {
        string Text { get; }
        IRtfTextFormat Format { get; }
    }

    public interface IRtfVisualSpecialChar : IRtfVisual
    {
        RtfVisualSpecialCharKind CharKind { get; }
    }

    public interface IRtfVisualBreak : IRtfVisual
    {
        RtfVisualBreakKind BreakKind { get; }
    }

    public interface IRtfVisualImage : IRtfVisual
    {
        /// <summary>The picture at the size the RTF asks it to be drawn (\picwgoal, \pichgoal, \picscalex, \picscaley).</summary>
        Image ImageForDrawing { get; }
    }

    public interface IRtfTextFormat
    {
        IRtfFont Font { get; }
        /// <summary>In half points, as RTF's \fs gives it (24 is 12 points).</summary>
        int FontSize { get; }
        bool IsBold { get; }
        bool IsItalic { get; }
        bool IsUnderline { get; }
        bool IsStrikeThrough { get; }
        bool IsHidden { get; }
        /// <summary>Positive raised (\super, \up N), negative lowered (\sub, \dn N), 0 on the base line; in half points.</summary>
        int SuperScript { get; }
        IRtfColor ForegroundColor { get; }
        IRtfColor BackgroundColor { get; }
        RtfTextAlignment Alignment { get; }
    }

    public interface IRtfFont
    {
        string Name { get; }
    }

    public interface IRtfColor
    {
        Color AsDrawingColor { get; }
    }

    public enum RtfTextAlignment { Left, Center, Right, Justify }

    public enum RtfVisualBreakKind { Line, Page, Paragraph, Section }

    public enum RtfVisualSpecialCharKind
    {
        Tabulator, ParagraphNumberBegin, ParagraphNumberEnd, NonBreakingSpace, EmDash, EnDash,
        EmSpace, EnSpace, QmSpace, Bullet, LeftSingleQuote, RightSingleQuote, LeftDoubleQuote,
        RightDoubleQuote, OptionalHyphen, NonBreakingHyphen
    }
}

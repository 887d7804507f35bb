using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    public class OutlineRTFTable
    {
        string _Rtf;

        public string Rtf
        {
            get { return _Rtf; }
            set { _Rtf = value; }
        }
        bool _WithBorder;

        public bool WithBorder
        {
            get { return _WithBorder; }
            set { _WithBorder = value; }
        }

        public OutlineRTFTable(string rtf, bool withBorder)
        {
            Rtf = rtf;
            WithBorder = withBorder;
        }

        RtfLines _Lines;

        public RtfLines Lines
        {
            get 
            {
                if(_Lines ==null)
                    _Lines = new RtfLines(Rtf);
                return _Lines;
            }
        }

        public void OutlineTable()
        {
            // Width is counted in visible pieces, not characters. Each piece that has text counts
            // as 1.
            int length = Lines.MaximumWidth;
            // Every line is first padded to the same width with an edge piece on each side. This
            // makes the top and bottom rows line up at width plus 2.
            Lines.Pad(length, WithBorder?@"\u9474?":" ");
            Lines.Insert(0, new RtfLine(length, WithBorder ? @"\u9484?" : " ", WithBorder ? @"\u9472?" : " ", WithBorder ? @"\u9488?" : " "));
            Lines.Add(new RtfLine(length, WithBorder ? @"\u9492?" : " ", WithBorder ? @"\u9472?" : " ", WithBorder ? @"\u9496?" : " "));
            // This must run after the border rows are added. ReplaceLines only looks at inner rows
            // and columns, and reads the rows above, below and beside each one.
            Lines.ReplaceLines(WithBorder);
        }
        public override string ToString()
        {
            return Lines.ToString();
        }
    }

    public class RtfLines : List<RtfLine>
    {
        public RtfLines(string text)
        {
            // Each RTF \line control word is turned into a real line break, and the control words
            // after it stay at the start of the next line.
            string alittle = _RegReplaceLine.Replace(text, "$1\r\n");
            string[] allLines = alittle.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string lastLine = allLines[allLines.Length - 1];
            foreach (string onerow in allLines)
                Add(new RtfLine(onerow));
        }

        public int MaximumWidth
        {
            get
            {
                int rtn = 0;
                foreach (RtfLine line in this)
                    if (line.MaximumWidth > rtn) rtn = line.MaximumWidth;
                return rtn;
            }
        }
        public void Pad(int maxWidth, string edge)
        {
            foreach (RtfLine line in this)
                line.Pad(maxWidth, edge);
        }
        public static Regex _RegReplaceLine = new Regex(@"\\line((\\[^ \[\]\\\(\)]*) )");

        public override string ToString()
        {
            StringBuilder rtn = new StringBuilder();
            string next = "";
            foreach (RtfLine line in this)
            {
                rtn.Append(next + line.ToString());
                next = "\r\n";
            }
            return rtn.ToString();
        }

        internal void ReplaceLines(bool withBorder)
        {
            // The column count is taken from the first row. This assumes every row was padded to
            // the same visible width.
            int width = this[0].Count;
            for (int row = 1; row < Count - 1; row++)
            {
                RtfLine lineAbove = this[row - 1];
                RtfLine line = this[row];
                RtfLine lineBelow = this[row + 1];
                for (int col = 1; col < width - 1; col++)
                {
                    RtfPiece piece = line[col];
                    string text = piece.Text;
                    bool horizontal = _RegHorizontalCheck.IsMatch(text);
                    bool vertical = _RegVerticalCheck.IsMatch(text);
                    if (horizontal || vertical)
                    {
                        // The four neighbour checks form a bit mask: right is 1, above is 2, left
                        // is 4 and below is 8. The mask picks the matching box-drawing character
                        // from TableCharsU. For example, a horizontal piece with neighbours to the
                        // right and left gives 1 + 4 = 5.
                        int index = (_RegRightCheck.IsMatch(line[col + 1].Text) || (horizontal && _RegRightCheck1.IsMatch(line[col + 1].Text))) ? 1 : 0;
                        index += (_RegAboveCheck.IsMatch(lineAbove[col].Text) || (vertical && _RegAboveCheck1.IsMatch(lineAbove[col].Text))) ? 2 : 0;
                        index += (_RegLeftCheck.IsMatch(line[col - 1].Text) || (horizontal && _RegLeftCheck1.IsMatch(line[col - 1].Text))) ? 4 : 0;
                        index += (_RegBelowCheck.IsMatch(lineBelow[col].Text) || (vertical && _RegBelowCheck1.IsMatch(lineBelow[col].Text))) ? 8 : 0;
                        if (index > 0)
                        {
                            piece.Text = TableCharsU[index];
                            if (withBorder)
                            {
                                // Where an inner line touches the border, the border piece is
                                // replaced with a junction character. That junction is chosen by
                                // the same index as a piece with the matching neighbours.
                                if (vertical && row == 1) lineAbove[col].Text = TableCharsU[13];
                                if (vertical && row == Count - 2) lineBelow[col].Text = TableCharsU[7];
                                if (horizontal && col == 1) line[col - 1].Text = TableCharsU[11];
                                if (horizontal && col == width - 2) line[col + 1].Text = TableCharsU[14];
                            }
                        }
                    }
                }
            }
        }

        private void ListItems(string loc, string str)
        {
            StringBuilder sb = new StringBuilder(string.Format("{0} = @\"", loc));
            string separator = "";
            foreach (char c in str)
            {
                if (c < 127)
                    sb.Append(separator + c.ToString());
                else
                    sb.Append(separator + string.Format("\\u{0}?", (int)c));
                separator = "|";
            }
            Console.WriteLine(sb.ToString());
        }

        private static Regex _RegRightCheck = new Regex(@"-|\\u9472\?|\\u8209\?");
        private static Regex _RegAboveCheck = new Regex(@"\||\\u9474\?|\\u9492\?|\\u9516\?|\\u9532\?|\\u9500\?|\\u9484\?|\\u9524\?|\\u9488\?|\\u9508\?");
        private static Regex _RegLeftCheck = new Regex(@"-|\\u9472\?|\\u9508\?|\\u9516\?|\\u9500\?|\\u9532\?|\\u9484\?|\\u9488\?|\\u9492\?|\\u8209\?");
        private static Regex _RegBelowCheck = new Regex(@"\||\\u9474\?");
        private static Regex _RegRightCheck1 = new Regex(@"\\u9474\?");
        private static Regex _RegAboveCheck1 = new Regex(@"\\u9472\?|\\u8209\?");
        private static Regex _RegLeftCheck1 = new Regex(@"\\u9474\?");
        private static Regex _RegBelowCheck1 = new Regex(@"\\u9472\?|\\u8209\?");
        private static Regex _RegHorizontalCheck = new Regex(@"-|\\u9472\?|\\u8209\?");
        private static Regex _RegVerticalCheck = new Regex(@"\||\\u9474\?");
        private static string[] TableCharsU = new string[]{
/*00*/          "\0", 
/*01*/          @"\u9472?", 
/*02*/          @"\u9474?", 
/*03*/          @"\u9492?", 
/*04*/          @"\u9472?", 
/*05*/          @"\u9472?",
/*06*/          @"\u9496?", 
/*07*/          @"\u9524?", 
/*08*/          @"\u9474?", 
/*09*/          @"\u9484?", 
/*10*/          @"\u9474?", 
/*11*/          @"\u9500?",
/*12*/          @"\u9488?", 
/*13*/          @"\u9516?", 
/*14*/          @"\u9508?", 
/*15*/          @"\u9532?"
        }; 
    }

    public class RtfLine : List<RtfPiece>
    {
        public RtfLine(string text)
        {
            MatchCollection mc = _RegRtfText.Matches(text);
            int nextIndex = 0;
            foreach (Match item in mc)
            {
                // Every character of the line must be covered by a pattern match. Any gap throws,
                // which rejects RTF the pattern cannot split into pieces.
                if (nextIndex != item.Index)
                {
                    throw new Exception(String.Format(@"""RtfPiece Missing Content"",{0},{1},""{2}"",""{3}"",""{4}""",
                        nextIndex, item.Index, text.Substring(nextIndex, item.Index - nextIndex), item.Groups[2].Value, item.Groups[4].Value));
                }
                nextIndex = item.Index + item.Length;
                string x = item.Groups[1].ToString();
                // Pieces with no visible text and only whitespace control words are dropped.
                // Control words followed by text are kept with that text.
                if ((item.Groups[1].ToString()).TrimEnd(" ".ToCharArray()).Length + item.Groups[4].ToString().Length > 0)
                    Add(new RtfPiece((item.Groups[1].ToString()).TrimEnd(" ".ToCharArray()), item.Groups[4].ToString()));
            }
        }
        public RtfLine(int width, string left, string fill, string right)
        {
            Add(new RtfPiece("", left));
            for (int i = 0; i < width; i++)
                Add(new RtfPiece("", fill));
            Add(new RtfPiece("", right));
        }

        public int MaximumWidth
        {
            get
            {
                int rtn = 0;
                foreach (RtfPiece chars in this)
                    rtn += chars.MaximumWidth;
                return rtn;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (RtfPiece p in this)
                sb.Append(p.ToString());
            return sb.ToString();
        }
        internal void Pad(int maxWidth, string edge)
        {
            // If the line is already wider than maxWidth, needed is negative and no filler is
            // added.
            int needed = maxWidth - MaximumWidth;
            Insert(0, new RtfPiece("", edge));
            for (int i = 0; i < needed; i++)
                Add(new RtfPiece("", " "));
            Add(new RtfPiece("", edge));
        }
        /// <summary>
        /// This indexer hides List's indexer and counts only pieces that have text. Pure-RTF pieces
        /// are skipped, and an index past the end returns null, not an exception.
        /// </summary>
        public RtfPiece this[int index]
        {
            get
            {
                int count = 0;
                foreach (RtfPiece p in this)
                {
                    if (p.Text != "")
                    {
                        if (count == index)
                            return p;
                        count++;
                    }
                }
                return null;
            }
        }

        //Group annotation is to help understand the limitations on how the RTF can look
        private static Regex _RegRtfText = new Regex(@"((\\[^'u ]*|\\up[0-9]|\\ul0?)+( |$))?(<START\]|#Link.*?\[END>|\\'[0-9a-fA-F]{2}|\\u[0-9]*\?|[^\\]{1}|$|)");
        //Group                            4                  1
    }
    public class RtfPiece
    {
        string _Rtf;

        public string Rtf
        {
            get { return _Rtf; }
            set { _Rtf = value; }
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        public int TextLength
        {
            get { return Text.Length; }
        }

        public int MaximumWidth
        {
            get { return Text == "" ? 0 : 1; }
        }
        private string _Text="";

        private static Regex _RegStartLink = new Regex(@"<START\]");
        private static Regex _RegEndLink = new Regex(@"#Link.*?\[END>");

        public RtfPiece(string rtf, string text)
        {
            _Rtf = rtf;
            // Link markers are stored as RTF, not Text. That way they add nothing to the width and
            // are not treated as table characters.
            if (_RegStartLink.IsMatch(text) || _RegEndLink.IsMatch(text))
                _Rtf = _Rtf + (rtf == "" ? "" : " ") + text;
            else
            {
                _Rtf += (rtf == "" ? "" : " ");
                _Text = text;
            }
        }

        public override string ToString()
        {
            return _Rtf + _Text;
        }
    }
}

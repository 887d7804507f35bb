// Stand-in for the ranges, selection, find, font and paragraph objects of the word processor that
// the ProgID "Word.Application" names (see Application.cs and Document.cs). Positions count
// characters from the start of the document's text.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace WordApplication
{
    public class Range
    {
        internal readonly Document Doc;
        private int _Start, _End;

        internal Range(Document doc, int start, int end)
        {
            Doc = doc;
            _Start = start;
            _End = end;
        }

        /// <summary>
        /// Setting Start past End moves End with it, and setting End before Start moves Start.
        /// </summary>
        public int Start
        {
            get { return _Start; }
            set
            {
                _Start = Math.Max(0, Math.Min(value, Doc.Text.Length));
                if (_End < _Start) _End = _Start;
            }
        }

        public int End
        {
            get { return _End; }
            set
            {
                _End = Math.Max(0, Math.Min(value, Doc.Text.Length));
                if (_Start > _End) _Start = _End;
            }
        }

        /// <summary>
        /// Setting the text replaces the range, in the format of its first character, and the range
        /// then covers the new text.
        /// </summary>
        public string Text
        {
            get { return Doc.Text.ToString(_Start, _End - _Start); }
            set
            {
                Doc.Replace(_Start, _End, value, InsertFormat);
                _End = _Start + value.Length;
            }
        }

        internal virtual CharFormat InsertFormat
        {
            get { return Doc.FormatAt(_End > _Start ? _Start : _Start - 1); }
        }

        /// <summary>
        /// Sets the colour or position of each character of the range.
        /// </summary>
        internal virtual void SetFormat(int? color, int? position)
        {
            for (int i = _Start; i < _End; i++)
            {
                CharFormat format = Doc.Formats[i];
                if (color.HasValue) format.Color = color.Value;
                if (position.HasValue) format.Position = position.Value;
                Doc.Formats[i] = format;
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return Doc.ParagraphFormat; }
        }

        public Paragraphs Paragraphs
        {
            get { return new Paragraphs(this); }
        }

        /// <summary>
        /// The page number is that of the range's end; the positions are those of its start.
        /// </summary>
        [IndexerName("Information")]
        public object this[object Type]
        {
            get
            {
                int type = Convert.ToInt32(Type);
                return Doc.Information(type, type == 3 ? _End : _Start);
            }
        }
    }

    /// <summary>
    /// The document's selection: a range that moves, and that keeps the format of the text typed
    /// next.
    /// </summary>
    public class Selection : Range
    {
        private CharFormat? _TypingFormat;

        internal Selection(Document doc, int start, int end)
            : base(doc, start, end)
        {
        }

        public Range Range
        {
            get { return new Range(Doc, Start, End); }
        }

        public Style Style
        {
            get { return new Style(); }
        }

        public Find Find
        {
            get { return new Find(this); }
        }

        internal override CharFormat InsertFormat
        {
            get { return _TypingFormat ?? base.InsertFormat; }
        }

        internal override void SetFormat(int? color, int? position)
        {
            if (Start == End)
            {
                CharFormat format = InsertFormat;
                if (color.HasValue) format.Color = color.Value;
                if (position.HasValue) format.Position = position.Value;
                _TypingFormat = format;
            }
            else
                base.SetFormat(color, position);
        }

        public void WholeStory()
        {
            Start = 0;
            End = Doc.Text.Length;
            _TypingFormat = null;
        }

        /// <summary>
        /// Replaces the selection with the text, in the typing format, and leaves the selection
        /// after it.
        /// </summary>
        public void TypeText(object Text)
        {
            string text = Text.ToString();
            Doc.Replace(Start, End, text, InsertFormat);
            End = Start + text.Length;
            Start = End;
        }

        /// <summary>
        /// Moves by paragraphs (4), lines (5) or screens (7, a page of lines): down to the start of
        /// the next (from the last paragraph, to the document's end, past its mark), up to the
        /// start of the current one or, from there, of the previous. With
        /// Extend the end moves (the start, going up) and the other stays; otherwise the selection
        /// ends up empty at the new place.
        /// </summary>
        public int MoveDown(object Unit = null, object Count = null, object Extend = null)
        {
            return Move(Unit, Count, Extend, 1);
        }

        public int MoveUp(object Unit = null, object Count = null, object Extend = null)
        {
            return Move(Unit, Count, Extend, -1);
        }

        private int Move(object unit, object count, object extend, int direction)
        {
            int times = count == null ? 1 : Convert.ToInt32(count);
            int position = direction > 0 ? End : Start;
            string text = Doc.Text.ToString();
            bool paragraph = unit != null && Convert.ToInt32(unit) == 4;
            // Without Extend, a selection of paragraphs first collapses to the end it moves from,
            // and that counts as the first move.
            int moved = paragraph && !Application.IsTrue(extend) && Start != End ? 1 : 0;
            for (; moved < times; moved++)
            {
                int next = paragraph
                    ? NextParagraph(text, position, direction)
                    : NextLine(position, direction, unit != null && Convert.ToInt32(unit) == 7);
                if (next == position) break;
                position = next;
            }
            if (Application.IsTrue(extend))
            {
                if (direction > 0) End = position; else Start = position;
            }
            else
            {
                Start = position;
                End = position;
            }
            _TypingFormat = null;
            return moved;
        }

        private static int NextParagraph(string text, int position, int direction)
        {
            if (direction > 0)
            {
                int mark = text.IndexOf('\r', position);
                return mark < 0 ? position : mark + 1;
            }
            int before = position - 1 - (position > 0 && text[position - 1] == '\r' ? 1 : 0);
            return before < 0 ? 0 : text.LastIndexOf('\r', before) + 1;
        }

        private int NextLine(int position, int direction, bool screen)
        {
            List<Line> lines = Doc.Layout();
            int index = lines.IndexOf(Document.LineAt(lines, position));
            int step = 1;
            if (screen)
            {
                float usable = Doc.PageSetup.PageHeight - Doc.PageSetup.TopMargin - Doc.PageSetup.BottomMargin;
                step = Math.Max(1, (int)(usable / Doc.LineHeight));
            }
            index = Math.Max(0, Math.Min(lines.Count - 1, index + direction * step));
            return lines[index].Start;
        }
    }

    /// <summary>
    /// A plain text document holds only the base style, at list level 1.
    /// </summary>
    public class Style
    {
        public string NameLocal
        {
            get { return "Normal"; }
        }

        public int ListLevelNumber
        {
            get { return 1; }
        }
    }

    /// <summary>
    /// The font of a range: name and size hold for the whole document, colour and position for
    /// the range's characters (or, for an empty selection, for the text typed next).
    /// </summary>
    public class Font
    {
        private readonly Range _Range;

        internal Font(Range range)
        {
            _Range = range;
        }

        /// <summary>No name (a format's style that names no font) leaves the font as it is.</summary>
        public string Name
        {
            get { return _Range.Doc.FontName; }
            set { if (!string.IsNullOrEmpty(value)) _Range.Doc.FontName = value; }
        }

        public float Size
        {
            get { return _Range.Doc.FontSize; }
            set { _Range.Doc.FontSize = value; }
        }

        public object Color
        {
            get { return _Range.InsertFormat.Color; }
            set { _Range.SetFormat(Convert.ToInt32(value), null); }
        }

        public int Position
        {
            get { return _Range.InsertFormat.Position; }
            set { _Range.SetFormat(null, value); }
        }
    }

    public class Paragraphs
    {
        private readonly Range _Range;

        internal Paragraphs(Range range)
        {
            _Range = range;
        }

        /// <summary>
        /// The paragraph that holds the start of the range.
        /// </summary>
        public Paragraph First
        {
            get
            {
                string text = _Range.Doc.Text.ToString();
                int start = _Range.Start == 0 ? 0 : text.LastIndexOf('\r', _Range.Start - 1) + 1;
                int end = text.IndexOf('\r', Math.Min(_Range.Start, text.Length - 1)) + 1;
                return new Paragraph(new Range(_Range.Doc, start, end));
            }
        }
    }

    public class Paragraph
    {
        private readonly Range _Range;

        internal Paragraph(Range range)
        {
            _Range = range;
        }

        public Range Range
        {
            get { return _Range; }
        }
    }

    /// <summary>
    /// Finds text after the selection and selects what it finds. With
    /// MatchWildcards the pattern is read in the word processor's wildcard form; otherwise "^p"
    /// stands for a paragraph mark and "^t" for a tab. Formats are not searched.
    /// </summary>
    public class Find
    {
        private readonly Selection _Range;

        internal Find(Selection range)
        {
            _Range = range;
        }

        public string Text { get; set; } = "";
        public object Wrap { get; set; } = 0;
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool MatchSoundsLike { get; set; }
        public bool MatchAllWordForms { get; set; }

        public void ClearFormatting()
        {
        }

        /// <summary>
        /// The arguments given replace the settings; the callers replace what is found themselves,
        /// so ReplaceWith and Replace are not taken. Returns whether text was found.
        /// </summary>
        public bool Execute(object FindText = null, object MatchCase = null, object MatchWholeWord = null,
            object MatchWildcards = null, object MatchSoundsLike = null, object MatchAllWordForms = null,
            object Forward = null, object Wrap = null, object Format = null, object ReplaceWith = null,
            object Replace = null, object MatchKashida = null, object MatchDiacritics = null,
            object MatchAlefHamza = null, object MatchControl = null)
        {
            if (FindText != null) Text = FindText.ToString();
            if (MatchCase != null) this.MatchCase = Application.IsTrue(MatchCase);
            if (MatchWholeWord != null) this.MatchWholeWord = Application.IsTrue(MatchWholeWord);
            if (MatchWildcards != null) this.MatchWildcards = Application.IsTrue(MatchWildcards);
            if (Wrap != null) this.Wrap = Wrap;
            Regex regex = new Regex(this.MatchWildcards ? WildcardPattern(Text) : Regex.Escape(Special(Text)),
                this.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            if (this.MatchWholeWord) regex = new Regex(@"\b" + regex + @"\b", regex.Options);
            Match match = Next(regex);
            if (match == null) return false;
            _Range.Start = match.Index;
            _Range.End = match.Index + match.Length;
            return true;
        }

        /// <summary>
        /// The search runs from the selection's end to the document's end; wdFindContinue (1)
        /// then goes on from the document's start.
        /// </summary>
        private Match Next(Regex regex)
        {
            string text = _Range.Doc.Text.ToString();
            int from = _Range.End;
            Match match = regex.Match(text, from);
            if (!match.Success && Convert.ToInt32(Wrap) == 1 && from > 0)
                match = regex.Match(text.Substring(0, from), 0);
            return match.Success ? match : null;
        }

        private static string Special(string text)
        {
            return text.Replace("^p", "\r").Replace("^t", "\t");
        }

        /// <summary>
        /// Turns the word processor's wildcards into a regular expression: ? any character, * any
        /// run, @ one or more of the previous item, &lt; and &gt; the start and end of a word,
        /// [!...] a character not in the set, {n,m} counts, and \ to take a character as it is.
        /// </summary>
        internal static string WildcardPattern(string pattern)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                switch (c)
                {
                    case '\\':
                        if (i + 1 < pattern.Length) sb.Append(Regex.Escape(pattern[++i].ToString()));
                        break;
                    case '?': sb.Append('.'); break;
                    case '*': sb.Append(".*?"); break;
                    case '@': sb.Append("+?"); break;
                    case '<': sb.Append(@"\b(?=\w)"); break;
                    case '>': sb.Append(@"(?<=\w)\b"); break;
                    case '(': case ')': sb.Append(c); break;
                    case '{':
                        int close = pattern.IndexOf('}', i);
                        sb.Append(pattern.Substring(i, close - i + 1).Replace(';', ','));
                        i = close;
                        break;
                    case '[':
                        int end = pattern.IndexOf(']', i + 2);
                        string set = pattern.Substring(i + 1, end - i - 1);
                        sb.Append('[').Append(set.StartsWith("!") ? "^" + Escaped(set.Substring(1)) : Escaped(set)).Append(']');
                        i = end;
                        break;
                    default: sb.Append(Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }

        private static string Escaped(string set)
        {
            return set.Replace("\\", "\\\\").Replace("^", "\\^").Replace("[", "\\[");
        }
    }
}

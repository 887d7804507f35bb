// Stand-in for the Itenso.Rtf library: the RTF interpreter (see RtfDocumentModel.cs). It walks
// the parser's tokens with a stack of group states and turns them into visuals: text runs with
// the character and paragraph format in force, special characters, breaks and pictures. The
// font and colour tables are read; destinations that hold no visible text (style sheet, info,
// headers, field instructions, "\*" groups ...) are skipped.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using Itenso.Rtf.Parser;

namespace Itenso.Rtf.Interpreter
{
    public class RtfInterpreter
    {
        private enum Destination { Text, Skip, FontTable, ColorTable, Picture }

        private sealed class State
        {
            public Destination Dest = Destination.Text;
            public int Font = -1;
            public int FontSize = 24;
            public bool Bold, Italic, Underline, Strike, Hidden;
            public int Super;
            public int Fore, Back;
            public RtfTextAlignment Alignment = RtfTextAlignment.Left;
            public int UnicodeSkip = 1;
            public bool EndsParagraphNumber;
            public State Copy()
            {
                State copy = (State)MemberwiseClone();
                copy.EndsParagraphNumber = false;
                return copy;
            }
            public void ResetCharacter(int defaultFont)
            {
                Font = defaultFont; FontSize = 24;
                Bold = Italic = Underline = Strike = Hidden = false;
                Super = 0; Fore = Back = 0;
            }
        }

        private sealed class FontEntry
        {
            public string Name = "";
            public int Charset = -1;
        }

        private sealed class Picture
        {
            public string Kind;
            public int Width, Height, WidthGoal, HeightGoal, ScaleX = 100, ScaleY = 100;
            public StringBuilder Hex = new StringBuilder();
            public MemoryStream Binary = new MemoryStream();
        }

        private static readonly HashSet<string> SkippedDestinations = new HashSet<string>(new string[] {
            "stylesheet", "info", "header", "headerl", "headerr", "headerf", "footer", "footerl", "footerr",
            "footerf", "footnote", "listtable", "listoverridetable", "rsidtbl", "generator", "nonshppict",
            "fldinst", "themedata", "colorschememapping", "latentstyles", "datastore", "xmlnstbl", "objdata",
            "filetbl", "revtbl", "pgdsctbl", "author", "operator", "title", "subject", "pntxta", "pntxtb",
            "falt", "panose", "bkmkstart", "bkmkend", "xe", "tc", "annotation", "atnid", "atnauthor" });

        private readonly List<IRtfVisual> _Visuals = new List<IRtfVisual>();
        private readonly Dictionary<int, FontEntry> _Fonts = new Dictionary<int, FontEntry>();
        private readonly List<Color?> _Colors = new List<Color?>();
        private int _DefaultFont = 0;
        private int _AnsiCodePage = 1252;

        private State _State = new State();
        private readonly Stack<State> _Stack = new Stack<State>();
        private bool _AtGroupStart;
        private bool _StarSeen;
        private int _PendingSkip;

        // text run being gathered
        private readonly StringBuilder _Run = new StringBuilder();
        private State _RunState;
        private readonly List<byte> _HexBytes = new List<byte>();

        // font table entry being read
        private int _FontIndex;
        private FontEntry _FontEntry;
        private readonly StringBuilder _FontName = new StringBuilder();
        // colour being read
        private int _Red = -1, _Green = -1, _Blue = -1;
        // picture being read
        private Picture _Picture;

        public IRtfDocument Interpret(IList<RtfToken> tokens)
        {
            foreach (RtfToken token in tokens)
            {
                bool groupStart = _AtGroupStart;
                _AtGroupStart = false;
                switch (token.Kind)
                {
                    case RtfTokenKind.GroupBegin:
                        FlushHex();
                        _Stack.Push(_State);
                        _State = _State.Copy();
                        _AtGroupStart = true;
                        _StarSeen = false;
                        _PendingSkip = 0;
                        break;
                    case RtfTokenKind.GroupEnd:
                        EndGroup();
                        break;
                    case RtfTokenKind.Text:
                        DoText(token.Text);
                        break;
                    case RtfTokenKind.Binary:
                        if (_State.Dest == Destination.Picture && _Picture != null)
                            _Picture.Binary.Write(token.Data, 0, token.Data.Length);
                        break;
                    case RtfTokenKind.Tag:
                        DoTag(token, groupStart);
                        break;
                }
            }
            while (_Stack.Count > 0) EndGroup();
            FlushHex();
            FlushRun();
            return new RtfDocument(_Visuals);
        }

        private void EndGroup()
        {
            FlushHex();
            if (_Stack.Count == 0) return;
            State closing = _State;
            State outer = _Stack.Pop();
            if (closing.Dest == Destination.FontTable && outer.Dest != Destination.FontTable)
                EndFont();
            if (closing.Dest == Destination.Picture && outer.Dest != Destination.Picture && _Picture != null)
            {
                Image image = DecodePicture(_Picture);
                _Picture = null;
                if (image != null)
                {
                    FlushRun();
                    _Visuals.Add(new RtfVisualImage(image));
                }
            }
            if (closing.EndsParagraphNumber)
                AddSpecial(RtfVisualSpecialCharKind.ParagraphNumberEnd);
            _State = outer;
            _PendingSkip = 0;
            _StarSeen = false;
        }

        private void DoTag(RtfToken tag, bool groupStart)
        {
            if (tag.Name == "'")
            {
                if (_PendingSkip > 0) { _PendingSkip--; return; }
                if (_State.Dest == Destination.Text) _HexBytes.Add((byte)tag.Value);
                else if (_State.Dest == Destination.FontTable) _FontName.Append((char)tag.Value);
                return;
            }
            FlushHex();
            _PendingSkip = 0;
            if (tag.Name == "*")
            {
                _StarSeen = true;
                _AtGroupStart = groupStart || _AtGroupStart;
                return;
            }
            bool starred = _StarSeen;
            _StarSeen = false;
            if (_State.Dest == Destination.Skip) return;
            if (groupStart || starred)
            {
                if (StartDestination(tag, starred)) return;
            }
            switch (_State.Dest)
            {
                case Destination.FontTable: FontTableTag(tag); return;
                case Destination.ColorTable: ColorTableTag(tag); return;
                case Destination.Picture: PictureTag(tag); return;
            }
            TextTag(tag);
        }

        /// <summary>Handles a control word that opens a group; true when it set the group's destination.</summary>
        private bool StartDestination(RtfToken tag, bool starred)
        {
            switch (tag.Name)
            {
                case "fonttbl": _State.Dest = Destination.FontTable; return true;
                case "colortbl": _State.Dest = Destination.ColorTable; _Colors.Clear(); ResetColor(); return true;
                case "pict":
                    _State.Dest = Destination.Picture;
                    _Picture = new Picture();
                    return true;
                case "shppict": return true; // holds the \pict that follows
                case "fldrslt": return true; // the shown result of a field
                case "pntext":
                case "listtext":
                    FlushRun();
                    AddSpecial(RtfVisualSpecialCharKind.ParagraphNumberBegin);
                    _State.EndsParagraphNumber = true;
                    return true;
            }
            if (starred || SkippedDestinations.Contains(tag.Name))
            {
                _State.Dest = Destination.Skip;
                return true;
            }
            return false;
        }

        private void FontTableTag(RtfToken tag)
        {
            switch (tag.Name)
            {
                case "f":
                    EndFont();
                    _FontIndex = tag.Value;
                    _FontEntry = new FontEntry();
                    break;
                case "fcharset":
                    if (_FontEntry != null) _FontEntry.Charset = tag.Value;
                    break;
            }
        }

        private void EndFont()
        {
            if (_FontEntry == null) return;
            _FontEntry.Name = _FontName.ToString().Trim();
            _Fonts[_FontIndex] = _FontEntry;
            _FontEntry = null;
            _FontName.Length = 0;
        }

        private void ColorTableTag(RtfToken tag)
        {
            switch (tag.Name)
            {
                case "red": _Red = tag.Value; break;
                case "green": _Green = tag.Value; break;
                case "blue": _Blue = tag.Value; break;
            }
        }

        private void ResetColor()
        {
            _Red = _Green = _Blue = -1;
        }

        private void PictureTag(RtfToken tag)
        {
            switch (tag.Name)
            {
                case "pngblip": _Picture.Kind = "png"; break;
                case "jpegblip": _Picture.Kind = "jpeg"; break;
                case "emfblip": _Picture.Kind = "emf"; break;
                case "wmetafile": _Picture.Kind = "wmf"; break;
                case "dibitmap": _Picture.Kind = "dib"; break;
                case "picw": _Picture.Width = tag.Value; break;
                case "pich": _Picture.Height = tag.Value; break;
                case "picwgoal": _Picture.WidthGoal = tag.Value; break;
                case "pichgoal": _Picture.HeightGoal = tag.Value; break;
                case "picscalex": _Picture.ScaleX = tag.Value; break;
                case "picscaley": _Picture.ScaleY = tag.Value; break;
            }
        }

        private void TextTag(RtfToken tag)
        {
            State s = _State;
            bool on = !tag.HasValue || tag.Value != 0;
            switch (tag.Name)
            {
                // document
                case "ansicpg": _AnsiCodePage = tag.Value; break;
                case "deff": _DefaultFont = tag.Value; if (s.Font < 0) s.Font = tag.Value; break;
                case "uc": s.UnicodeSkip = Math.Max(0, tag.Value); break;
                // characters
                case "plain": s.ResetCharacter(_DefaultFont); break;
                case "f": s.Font = tag.Value; break;
                case "fs": s.FontSize = tag.HasValue ? tag.Value : 24; break;
                case "b": s.Bold = on; break;
                case "i": s.Italic = on; break;
                case "strike":
                case "striked": s.Strike = on; break;
                case "v": s.Hidden = on; break;
                case "ulnone": s.Underline = false; break;
                case "cf": s.Fore = tag.Value; break;
                case "cb":
                case "highlight": s.Back = tag.Value; break;
                case "super": s.Super = 6; break;
                case "sub": s.Super = -6; break;
                case "nosupersub": s.Super = 0; break;
                case "up": s.Super = tag.HasValue ? tag.Value : 6; break;
                case "dn": s.Super = -(tag.HasValue ? tag.Value : 6); break;
                // paragraphs
                case "pard": s.Alignment = RtfTextAlignment.Left; break;
                case "ql": s.Alignment = RtfTextAlignment.Left; break;
                case "qc": s.Alignment = RtfTextAlignment.Center; break;
                case "qr": s.Alignment = RtfTextAlignment.Right; break;
                case "qj": s.Alignment = RtfTextAlignment.Justify; break;
                // breaks
                case "line": AddBreak(RtfVisualBreakKind.Line); break;
                case "par":
                case "row": AddBreak(RtfVisualBreakKind.Paragraph); break;
                case "page": AddBreak(RtfVisualBreakKind.Page); break;
                case "sect": AddBreak(RtfVisualBreakKind.Section); break;
                // special characters
                case "tab":
                case "cell": AddSpecial(RtfVisualSpecialCharKind.Tabulator); break;
                case "emdash": AddSpecial(RtfVisualSpecialCharKind.EmDash); break;
                case "endash": AddSpecial(RtfVisualSpecialCharKind.EnDash); break;
                case "emspace": AddSpecial(RtfVisualSpecialCharKind.EmSpace); break;
                case "enspace": AddSpecial(RtfVisualSpecialCharKind.EnSpace); break;
                case "qmspace": AddSpecial(RtfVisualSpecialCharKind.QmSpace); break;
                case "bullet": AddSpecial(RtfVisualSpecialCharKind.Bullet); break;
                case "lquote": AddSpecial(RtfVisualSpecialCharKind.LeftSingleQuote); break;
                case "rquote": AddSpecial(RtfVisualSpecialCharKind.RightSingleQuote); break;
                case "ldblquote": AddSpecial(RtfVisualSpecialCharKind.LeftDoubleQuote); break;
                case "rdblquote": AddSpecial(RtfVisualSpecialCharKind.RightDoubleQuote); break;
                case "~": AddSpecial(RtfVisualSpecialCharKind.NonBreakingSpace); break;
                case "-": AddSpecial(RtfVisualSpecialCharKind.OptionalHyphen); break;
                case "_": AddSpecial(RtfVisualSpecialCharKind.NonBreakingHyphen); break;
                // escaped characters
                case "\\":
                case "{":
                case "}": AppendText(tag.Name); break;
                case "u":
                    AppendText(((char)(tag.Value < 0 ? tag.Value + 65536 : tag.Value)).ToString());
                    _PendingSkip = s.UnicodeSkip;
                    break;
                default:
                    // \ul, \uld, \uldb, \ulw ... switch underlining on (\ul0 off); \ulc sets only its colour
                    if (tag.Name.StartsWith("ul") && tag.Name != "ulc") s.Underline = on;
                    break;
            }
        }

        private void DoText(string text)
        {
            FlushHex();
            if (_PendingSkip > 0)
            {
                int skip = Math.Min(_PendingSkip, text.Length);
                _PendingSkip -= skip;
                text = text.Substring(skip);
                if (text.Length == 0) return;
            }
            switch (_State.Dest)
            {
                case Destination.Text:
                    AppendText(text);
                    break;
                case Destination.FontTable:
                    foreach (char c in text)
                    {
                        if (c == ';') EndFont();
                        else if (_FontEntry != null) _FontName.Append(c);
                    }
                    break;
                case Destination.ColorTable:
                    foreach (char c in text)
                    {
                        if (c != ';') continue;
                        _Colors.Add(_Red < 0 && _Green < 0 && _Blue < 0 ? (Color?)null
                            : Color.FromArgb(Math.Max(0, _Red), Math.Max(0, _Green), Math.Max(0, _Blue)));
                        ResetColor();
                    }
                    break;
                case Destination.Picture:
                    if (_Picture != null) _Picture.Hex.Append(text);
                    break;
            }
        }

        /// <summary>Turns the gathered \'xx bytes into text through the code page of the font in use.</summary>
        private void FlushHex()
        {
            if (_HexBytes.Count == 0) return;
            byte[] bytes = _HexBytes.ToArray();
            _HexBytes.Clear();
            FontEntry font;
            int charset = _Fonts.TryGetValue(_State.Font < 0 ? _DefaultFont : _State.Font, out font) ? font.Charset : -1;
            string text = null;
            if (charset != 2) // the symbol character set keeps the byte values as they are
            {
                try { text = Encoding.GetEncoding(CodePage(charset)).GetString(bytes); }
                catch (Exception) { text = null; }
            }
            if (text == null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in bytes) sb.Append((char)b);
                text = sb.ToString();
            }
            AppendText(text);
        }

        private int CodePage(int charset)
        {
            switch (charset)
            {
                case 77: return 10000;
                case 128: return 932;
                case 129: return 949;
                case 134: return 936;
                case 136: return 950;
                case 161: return 1253;
                case 162: return 1254;
                case 163: return 1258;
                case 177: return 1255;
                case 178: return 1256;
                case 186: return 1257;
                case 204: return 1251;
                case 222: return 874;
                case 238: return 1250;
                case 255: return 437;
                default: return _AnsiCodePage;
            }
        }

        private void AppendText(string text)
        {
            if (_State.Dest != Destination.Text || text.Length == 0) return;
            if (_Run.Length > 0 && !SameFormat(_RunState, _State)) FlushRun();
            if (_Run.Length == 0) _RunState = _State.Copy();
            _Run.Append(text);
        }

        private static bool SameFormat(State a, State b)
        {
            return a.Font == b.Font && a.FontSize == b.FontSize && a.Bold == b.Bold && a.Italic == b.Italic
                && a.Underline == b.Underline && a.Strike == b.Strike && a.Hidden == b.Hidden && a.Super == b.Super
                && a.Fore == b.Fore && a.Back == b.Back && a.Alignment == b.Alignment;
        }

        private void FlushRun()
        {
            if (_Run.Length == 0) return;
            State s = _RunState;
            _Visuals.Add(new RtfVisualText(_Run.ToString(), new RtfTextFormat(
                new RtfFont(FontName(s.Font)), s.FontSize, s.Bold, s.Italic, s.Underline, s.Strike, s.Hidden, s.Super,
                new RtfColor(TableColor(s.Fore, Color.Black)), new RtfColor(TableColor(s.Back, Color.White)), s.Alignment)));
            _Run.Length = 0;
        }

        private string FontName(int index)
        {
            FontEntry font;
            if (_Fonts.TryGetValue(index < 0 ? _DefaultFont : index, out font)) return font.Name;
            if (_Fonts.TryGetValue(_DefaultFont, out font)) return font.Name;
            foreach (FontEntry first in _Fonts.Values) return first.Name;
            return "Times New Roman";
        }

        /// <summary>Colour of a colour-table index; index 0, an empty entry or a missing one give the automatic colour.</summary>
        private Color TableColor(int index, Color automatic)
        {
            if (index <= 0 || index >= _Colors.Count || _Colors[index] == null) return automatic;
            return _Colors[index].Value;
        }

        private void AddBreak(RtfVisualBreakKind kind)
        {
            if (_State.Dest != Destination.Text) return;
            FlushRun();
            _Visuals.Add(new RtfVisualBreak(kind));
        }

        private void AddSpecial(RtfVisualSpecialCharKind kind)
        {
            if (_State.Dest != Destination.Text) return;
            FlushRun();
            _Visuals.Add(new RtfVisualSpecialChar(kind));
        }

        private static Image DecodePicture(Picture picture)
        {
            try
            {
                byte[] data = picture.Binary.Length > 0 ? picture.Binary.ToArray() : HexToBytes(picture.Hex.ToString());
                if (data.Length == 0) return null;
                if (picture.Kind == "dib") data = AddBitmapFileHeader(data);
                else if (picture.Kind == "wmf") data = AddPlaceableHeader(data, picture);
                else if (picture.Kind == null) return null; // device-dependent bitmaps are not read
                Image image = Image.FromStream(new MemoryStream(data));
                // Shown at the size the RTF asks for: the goal size in twips (1440 an inch) at 96 dots an inch, then scaled.
                int width = picture.WidthGoal > 0 ? picture.WidthGoal * 96 / 1440 : image.Width;
                int height = picture.HeightGoal > 0 ? picture.HeightGoal * 96 / 1440 : image.Height;
                width = Math.Max(1, width * picture.ScaleX / 100);
                height = Math.Max(1, height * picture.ScaleY / 100);
                if (width == image.Width && height == image.Height && image is Bitmap) return image;
                Bitmap sized = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(sized))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(image, 0, 0, width, height);
                }
                image.Dispose();
                return sized;
            }
            catch (Exception)
            {
                return null; // a picture that can't be read is left out, as a reader of the text would see nothing there
            }
        }

        private static byte[] HexToBytes(string hex)
        {
            List<byte> bytes = new List<byte>(hex.Length / 2);
            int high = -1;
            foreach (char c in hex)
            {
                int v = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
                if (v < 0) continue;
                if (high < 0) high = v;
                else { bytes.Add((byte)(high * 16 + v)); high = -1; }
            }
            return bytes.ToArray();
        }

        /// <summary>A device-independent bitmap becomes a .bmp file by the 14-byte file header in front.</summary>
        private static byte[] AddBitmapFileHeader(byte[] dib)
        {
            int headerSize = BitConverter.ToInt32(dib, 0);
            int bitCount = BitConverter.ToInt16(dib, 14);
            int colorsUsed = headerSize >= 36 ? BitConverter.ToInt32(dib, 32) : 0;
            int paletteSize = (colorsUsed > 0 ? colorsUsed : bitCount <= 8 ? 1 << bitCount : 0) * 4;
            int compression = headerSize >= 20 ? BitConverter.ToInt32(dib, 16) : 0;
            if (compression == 3 && headerSize == 40) paletteSize += 12; // bit-field masks
            byte[] file = new byte[14 + dib.Length];
            file[0] = (byte)'B'; file[1] = (byte)'M';
            BitConverter.GetBytes(file.Length).CopyTo(file, 2);
            BitConverter.GetBytes(14 + headerSize + paletteSize).CopyTo(file, 10);
            dib.CopyTo(file, 14);
            return file;
        }

        /// <summary>A Windows metafile in RTF lacks the 22-byte placeable header that readers of .wmf files expect.</summary>
        private static byte[] AddPlaceableHeader(byte[] wmf, Picture picture)
        {
            // picw/pich are in hundredths of a millimetre for metafiles; the header keeps them at 1440 units an inch
            short width = (short)Math.Max(1, picture.WidthGoal > 0 ? picture.WidthGoal : picture.Width * 1440 / 2540);
            short height = (short)Math.Max(1, picture.HeightGoal > 0 ? picture.HeightGoal : picture.Height * 1440 / 2540);
            byte[] header = new byte[22];
            BitConverter.GetBytes(unchecked((int)0x9AC6CDD7)).CopyTo(header, 0);
            BitConverter.GetBytes(width).CopyTo(header, 10);
            BitConverter.GetBytes(height).CopyTo(header, 12);
            BitConverter.GetBytes((short)1440).CopyTo(header, 14);
            ushort checksum = 0;
            for (int k = 0; k < 20; k += 2) checksum ^= BitConverter.ToUInt16(header, k);
            BitConverter.GetBytes(checksum).CopyTo(header, 20);
            byte[] file = new byte[22 + wmf.Length];
            header.CopyTo(file, 0);
            wmf.CopyTo(file, 22);
            return file;
        }
    }

    internal sealed class RtfDocument : IRtfDocument
    {
        public RtfDocument(List<IRtfVisual> visuals) { _VisualContent = visuals.AsReadOnly(); }
        private readonly IList<IRtfVisual> _VisualContent;
        public IList<IRtfVisual> VisualContent { get { return _VisualContent; } }
    }

    internal sealed class RtfFont : IRtfFont
    {
        public RtfFont(string name) { _Name = name; }
        private readonly string _Name;
        public string Name { get { return _Name; } }
    }

    internal sealed class RtfColor : IRtfColor
    {
        public RtfColor(Color color) { _Color = color; }
        private readonly Color _Color;
        public Color AsDrawingColor { get { return _Color; } }
    }

    internal sealed class RtfTextFormat : IRtfTextFormat
    {
        public RtfTextFormat(IRtfFont font, int fontSize, bool bold, bool italic, bool underline, bool strike, bool hidden,
            int superScript, IRtfColor foreground, IRtfColor background, RtfTextAlignment alignment)
        {
            Font = font; FontSize = fontSize; IsBold = bold; IsItalic = italic; IsUnderline = underline;
            IsStrikeThrough = strike; IsHidden = hidden; SuperScript = superScript;
            ForegroundColor = foreground; BackgroundColor = background; Alignment = alignment;
        }
        public IRtfFont Font { get; private set; }
        public int FontSize { get; private set; }
        public bool IsBold { get; private set; }
        public bool IsItalic { get; private set; }
        public bool IsUnderline { get; private set; }
        public bool IsStrikeThrough { get; private set; }
        public bool IsHidden { get; private set; }
        public int SuperScript { get; private set; }
        public IRtfColor ForegroundColor { get; private set; }
        public IRtfColor BackgroundColor { get; private set; }
        public RtfTextAlignment Alignment { get; private set; }
    }

    internal sealed class RtfVisualText : IRtfVisualText
    {
        public RtfVisualText(string text, IRtfTextFormat format) { _Text = text; _Format = format; }
        private readonly string _Text;
        private readonly IRtfTextFormat _Format;
        public string Text { get { return _Text; } }
        public IRtfTextFormat Format { get { return _Format; } }
        public void Visit(IRtfVisualVisitor visitor) { visitor.VisitText(this); }
        public override string ToString() { return _Text; }
    }

    internal sealed class RtfVisualBreak : IRtfVisualBreak
    {
        public RtfVisualBreak(RtfVisualBreakKind kind) { _Kind = kind; }
        private readonly RtfVisualBreakKind _Kind;
        public RtfVisualBreakKind BreakKind { get { return _Kind; } }
        public void Visit(IRtfVisualVisitor visitor) { visitor.VisitBreak(this); }
    }

    internal sealed class RtfVisualSpecialChar : IRtfVisualSpecialChar
    {
        public RtfVisualSpecialChar(RtfVisualSpecialCharKind kind) { _Kind = kind; }
        private readonly RtfVisualSpecialCharKind _Kind;
        public RtfVisualSpecialCharKind CharKind { get { return _Kind; } }
        public void Visit(IRtfVisualVisitor visitor) { visitor.VisitSpecial(this); }
    }

    internal sealed class RtfVisualImage : IRtfVisualImage
    {
        public RtfVisualImage(Image image) { _Image = image; }
        private readonly Image _Image;
        public Image ImageForDrawing { get { return _Image; } }
        public void Visit(IRtfVisualVisitor visitor) { visitor.VisitImage(this); }
    }
}

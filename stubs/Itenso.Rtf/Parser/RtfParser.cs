// Stand-in for the Itenso.Rtf library: the RTF parser (see RtfDocumentModel.cs). It splits RTF
// text into tokens: group begin and end, control words and symbols with their parameter, plain
// text, and the raw bytes of \bin.
using System;
using System.Collections.Generic;
using System.Text;

namespace Itenso.Rtf.Parser
{
    public enum RtfTokenKind { GroupBegin, GroupEnd, Tag, Text, Binary }

    public sealed class RtfToken
    {
        public RtfTokenKind Kind;
        /// <summary>Control word without the backslash; for a control symbol the symbol itself ("~", "*", "'" ...).</summary>
        public string Name;
        public bool HasValue;
        /// <summary>The parameter of a control word, or the byte of a \'xx hex character.</summary>
        public int Value;
        public string Text;
        public byte[] Data;
    }

    public static class RtfParser
    {
        public static List<RtfToken> Parse(string rtf)
        {
            List<RtfToken> tokens = new List<RtfToken>();
            StringBuilder text = new StringBuilder();
            int i = 0;
            int n = rtf.Length;
            while (i < n)
            {
                char c = rtf[i];
                if (c == '{' || c == '}' || c == '\\')
                {
                    FlushText(tokens, text);
                    if (c == '{') { tokens.Add(new RtfToken { Kind = RtfTokenKind.GroupBegin }); i++; continue; }
                    if (c == '}') { tokens.Add(new RtfToken { Kind = RtfTokenKind.GroupEnd }); i++; continue; }
                    i++;
                    if (i >= n) break;
                    c = rtf[i];
                    if (IsLetter(c))
                    {
                        int start = i;
                        while (i < n && IsLetter(rtf[i])) i++;
                        string name = rtf.Substring(start, i - start);
                        RtfToken tag = new RtfToken { Kind = RtfTokenKind.Tag, Name = name };
                        int numStart = i;
                        if (i < n && rtf[i] == '-') i++;
                        while (i < n && char.IsDigit(rtf[i])) i++;
                        if (i > numStart && !(i == numStart + 1 && rtf[numStart] == '-'))
                        {
                            long value;
                            if (long.TryParse(rtf.Substring(numStart, i - numStart), out value))
                                tag.Value = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, value));
                            tag.HasValue = true;
                        }
                        else
                            i = numStart;
                        if (i < n && rtf[i] == ' ') i++; // the space that ends a control word belongs to it
                        if (name == "bin" && tag.HasValue)
                        {
                            int length = Math.Max(0, Math.Min(tag.Value, n - i));
                            byte[] data = new byte[length];
                            for (int k = 0; k < length; k++) data[k] = (byte)rtf[i + k];
                            i += length;
                            tokens.Add(new RtfToken { Kind = RtfTokenKind.Binary, Name = name, Data = data });
                        }
                        else
                            tokens.Add(tag);
                    }
                    else if (c == '\'')
                    {
                        int value;
                        if (i + 2 < n && int.TryParse(rtf.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out value))
                        {
                            tokens.Add(new RtfToken { Kind = RtfTokenKind.Tag, Name = "'", HasValue = true, Value = value });
                            i += 3;
                        }
                        else
                            i++;
                    }
                    else if (c == '\r' || c == '\n')
                    {
                        // a backslash before a line end is a paragraph mark
                        tokens.Add(new RtfToken { Kind = RtfTokenKind.Tag, Name = "par" });
                        i++;
                    }
                    else
                    {
                        tokens.Add(new RtfToken { Kind = RtfTokenKind.Tag, Name = c.ToString() });
                        i++;
                    }
                }
                else
                {
                    if (c != '\r' && c != '\n') text.Append(c);
                    i++;
                }
            }
            FlushText(tokens, text);
            return tokens;
        }

        private static bool IsLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        private static void FlushText(List<RtfToken> tokens, StringBuilder text)
        {
            if (text.Length == 0) return;
            tokens.Add(new RtfToken { Kind = RtfTokenKind.Text, Text = text.ToString() });
            text.Length = 0;
        }
    }
}

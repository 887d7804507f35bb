/*
 * Holds pieces of displayed step text. displayTextElement pairs a text element type with its text.
 * displayLinkElement adds a link and keeps the full RTF run, bounded by <START] and [END>, in
 * TextAndLink. When TextAndLink is set, the visible text is read from that RTF and written into
 * it, so the two stay in step.
 */
using System;
using WELDAZA.CSLA.Library;
using System.Text.RegularExpressions;

namespace Jaldalin.Controls.Library
{

    public class displayTextElement
    {
        private E_TextElementType _Type;
        public E_TextElementType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        protected string _Text;
        public virtual string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

    public class displayLinkElement : displayTextElement
    {
        private string _Link;
        public string Link
        {
            get { return _Link; }
            set { _Link = value; }
        }
        private string _TextAndLink;
        public string TextAndLink
        {
            get { return _TextAndLink; }
            set { _TextAndLink = value; }
        }

        /// <summary>
        /// Group 3 is the text after \v0, any control words and a space, up to the control words
        /// before the \v that introduces #Link:. The setter splices the new value in at that
        /// group's position and also stores it in _Text.
        /// </summary>
        public override string Text {   // text between the \v0 & \v region 
            get
            {
                if (_TextAndLink != null)
                {
                    Match m = Regex.Match(_TextAndLink, @"<START\](\\[^v \\]+)*\\v0(\\[^v \\]+)* (.*?)(\\[^v \\]+)*\\v(\\[^v \\]+)* #Link:(.*?)\[END>");
                    return m.Groups[3].ToString();
                }
                return _Text;
            }
            set
            {
                if (_TextAndLink != null)
                {
                    Match m = Regex.Match(_TextAndLink, @"<START\](\\[^v \\]+)*\\v0(\\[^v \\]+)* (.*?)(\\[^v \\]+)*\\v(\\[^v \\]+)* #Link:(.*?)\[END>");
                    System.Text.RegularExpressions.Group g = m.Groups[3];
                    _TextAndLink = _TextAndLink.Substring(0, g.Index) + value + _TextAndLink.Substring(g.Index + g.Length);
                }
                _Text = value;
            }
        }
    }
}

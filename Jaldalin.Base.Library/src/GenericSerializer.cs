/*
 * Converts objects to and from XML strings with XmlSerializer. StringSerialize writes through
 * NonXsiTextWriter, which indents the output and drops the xsi and xsd namespace declarations and
 * any xsi attributes, then reads the UTF-16 bytes back as a string. StringDeserialize accepts such
 * a string by removing its utf-16 encoding declaration and parsing it as UTF-8 bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Jaldalin.Base.Library
{
    public static class GenericSerializer<T> where T : class
    {
        /// <summary>
        /// Serialize an object of type T
        /// </summary>
        /// <param name="t">generic class</param>
        /// <returns></returns>
        public static string StringSerialize(T t)
        {
            string serializedString = string.Empty;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                // This format eliminates the xlnk:xsi from the header of the xml
                serializer.Serialize(new NonXsiTextWriter(ms, Encoding.Unicode), t);
                // Rewind so the reader starts at the first byte the serializer wrote.
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                serializedString = sr.ReadToEnd();
                ms.Close();
            }
            return serializedString;
        }
        /// <summary>
        /// Deserialize an object of type T
        /// </summary>
        /// <param name="s">generic class</param>
        /// <returns></returns>
        public static T StringDeserialize(string s)
        {
            T t;
            // The characters are re-encoded as UTF-8 below, so a declaration still saying utf-16
            // would not match the bytes the XML reader sees.
            string unicodestringnoutf16 = s.Replace("encoding=\"utf-16\"", "");
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] unicodeEncodedString = encoding.GetBytes(unicodestringnoutf16);

            using (MemoryStream ms = new MemoryStream(unicodeEncodedString))
            {
                t = (T)serializer.Deserialize(ms);
            }
            return t;
        }
    }

    public class NonXsiTextWriter : XmlTextWriter
    {
        private bool _skip = false;
        public NonXsiTextWriter(TextWriter w) : base(w) { }
        public NonXsiTextWriter(Stream w, Encoding encoding) : base(w, encoding) 
        {
            Formatting = Formatting.Indented;
        }
        public NonXsiTextWriter(string filename, Encoding encoding) : base(filename, encoding) { }
 
        public override void WriteStartAttribute(string prefix, string localName,
                  string ns)
        {
            if ((prefix == "xmlns" && (localName == "xsd" || localName == "xsi")
                || ns == "http://www.w3.org/2001/XMLSchema-instance"))
            {
                // Marks the whole attribute for dropping: its value text and its end are discarded
                // until WriteEndAttribute clears the flag.
                _skip = true;
            }
            else
            {
                // Renaming only changes the emitted name; prefix and namespace pass through
                // unchanged.
                if (localName == "xlink_href")
                    base.WriteStartAttribute(prefix, "xlink:href", ns);
                else
                    base.WriteStartAttribute(prefix, localName, ns);
            }
        }
 
        public override void WriteString(string text)
        {
            // WriteString also carries element text, but _skip is true only between a dropped
            // attribute's start and end.
            if (_skip) return;
            base.WriteString(text);
        }
 
        public override void WriteEndAttribute()
        {
            if (_skip)
            {
                _skip = false;
                return;
            }
            base.WriteEndAttribute();
        }
    }
}

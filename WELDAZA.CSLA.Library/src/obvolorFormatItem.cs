using System;
using System.Text;
using System.Xml;
using System.ComponentModel;
using System.Globalization;

namespace WELDAZA.CSLA.Library
{
	/// <summary>
	/// Base for a format setting read from one XML node. The converter lets a property grid expand
	/// it. Values are read on first access and then kept, so later edits to the XML are not seen by
	/// a value already read.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class obvolorFormatItem
    {
        private XmlNode _XmlNode = null;

        private IFormatOrFormatInfo _MyFormat = null;

        public obvolorFormatItem(XmlNode xmlNode)
        {
            _XmlNode = xmlNode;
        }
        /// <summary>
        /// Needed by obvolorFormatList, which creates items with new T() and assigns XmlNode
        /// afterwards.
        /// </summary>
        public obvolorFormatItem()
        {
        }

        internal XmlNode XmlNode
        {
            get { return _XmlNode; }
            set { _XmlNode = value; }
        }

        public IFormatOrFormatInfo MyFormat
        {
            get 
            {
                // Requires XmlNode to be set. The result is kept only when found, so a node whose
                // document is not a obvolorFormatDocument is checked again on every call.
                if (_MyFormat == null)
                {
                    obvolorFormatDocument doc = XmlNode.OwnerDocument as obvolorFormatDocument;
                    if (doc != null)
                        _MyFormat = doc.MyFormat;
                }
                return _MyFormat;
 
            }
        }

        public virtual string GetPDDisplayName()
        {
            return ToString();
        }
        public virtual string GetPDName()
        {
            return ToString();
        }
        public virtual string GetPDDescription()
        {
            return ToString();
        }
        public virtual string GetPDCategory()
        {
            return ToString();
        }

        public XmlNodeList SelectNodes(string path)
        {
            return obvolorFormatDocument.LookupNodes(_XmlNode, path);
        }

        public XmlNode SelectSingleNode(string path)
        {
            return obvolorFormatDocument.LookupSingleNode(_XmlNode, path);
        }

        public XmlNode SelectSingleFontNode(string path)
        {
            return obvolorFormatDocument.LookupSingleFontNode(_XmlNode, path);
        }

        public string Lookup(string path)
        {
            return obvolorFormatDocument.Lookup(_XmlNode, path);
        }

        /// <summary>
        /// Caches in the caller's field, but a null result is not kept, so a missing path is looked
        /// up again on each call.
        /// </summary>
        public string Lookup(string path, ref string local)
        {
            if (local == null)
                local = Lookup(path);
            return local;
        }

        public int? IntLookup(string path)
        {
            return obvolorFormatDocument.IntLookup(_XmlNode, path);
        }

        /// <summary>
        /// As with the string overload, a missing or empty value leaves local null and is looked up
        /// again next time.
        /// </summary>
        public int? IntLookup(string path, ref int? local)
        {
            if (!local.HasValue)
                local = IntLookup(path);
            return local;
        }

        public T EnumLookup<T>(string path)
        {
            return obvolorFormatDocument.EnumLookup<T>(_XmlNode, path);
        }
        /// <summary>
        /// A null ll means not read yet. Once built it is never rebuilt, and it holds the value
        /// even when that value is false.
        /// </summary>
        public bool LazyLoad(ref LazyLoad<bool> ll, string xPath)
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = SelectSingleNode(xPath);
                ll = new LazyLoad<bool>(RetrieveBool(xn));
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }
        protected static bool RetrieveBool(XmlNode xn)
        {
            // Only the text "true", in any case, gives true. A missing node, "1" or "yes" all give
            // false.
            return xn != null && xn.InnerText.ToUpper() == "TRUE";
        }


        public bool LazyLoad(ref LazyLoad<bool> ll, string xPath, bool defaultReturn)
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = SelectSingleNode(xPath);
                ll = new LazyLoad<bool>(RetrieveBool(xn, defaultReturn));
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }
        /// <summary>
        /// defaultReturn applies only when the node is absent. A node whose text is not "true"
        /// still gives false.
        /// </summary>
        protected static bool RetrieveBool(XmlNode xn,bool defaultReturn)
        {
            return (xn != null ? (xn.InnerText.ToUpper() == "TRUE")
                : defaultReturn);
        }

        /// <summary>
        /// Unlike Lookup(path, ref local), a missing node is cached as null and not looked up
        /// again.
        /// </summary>
        public string LazyLoad(ref LazyLoad<string> ll, string xPath)
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = SelectSingleNode(xPath);
                ll = new LazyLoad<string>(RetrieveString(xn));
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }
        protected static string RetrieveString(XmlNode xn)
        {
            return (xn != null ? xn.InnerText : null);
        }


        /// <summary>
        /// Slash path from the document root to this node, used in conversion error messages. For
        /// element B under A, this gives "#document/A/B", since the document node's name is
        /// "#document".
        /// </summary>
        public string MyPath
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                XmlNode xn = _XmlNode;
                string sep = "";
                while (xn != null)
                {
                    // sep is empty on the first pass, so the leaf name gets no trailing slash.
                    sb.Insert(0, xn.Name + sep);
                    sep = "/";
                    xn = xn.ParentNode;
                }
                return sb.ToString();
            }

        }

        public int? LazyLoad(ref LazyLoad<int?> ll, string xPath)
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = SelectSingleNode(xPath);
                ll = new LazyLoad<int?>(RetrieveInt(xPath, xn));
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }

        public float? LazyLoad(ref LazyLoad<float?> ll, string xPath)
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = SelectSingleNode(xPath);
                ll = new LazyLoad<float?>(RetrieveFloat(xPath, xn));
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }

        /// <summary>
        /// An absent node or empty text gives null. Any other text that is not an int writes a line
        /// to the console and throws, and the exception carries the path and the text.
        /// </summary>
        protected int? RetrieveInt(string xPath, XmlNode xn)
        {
            int? ret = null;
            if (xn != null)
            {
                int i = 0;
                if (!int.TryParse(xn.InnerText, out i))
                {
                    if (xn.InnerText == "")
                        return null;
                    Console.WriteLine(string.Format("'{0}'\r\n'{1}'\r\n'{2}' could not be converted to int?", MyFormat.FullName, MyPath + "/" + xPath, xn.InnerText));
                    throw new Exception(string.Format("{0} = '{1}' could not be converted to int?", xPath,  xn.InnerText));
                }
                ret = i;

            }
            return ret;
            // once the property is assigned, that is our value
        }
        /// <summary>
        /// Unlike RetrieveInt, empty text also throws here. Parsing uses the invariant culture.
        /// </summary>
        protected float? RetrieveFloat(string xPath, XmlNode xn)
        {
            float? ret = null;
            if (xn != null)
            {
                float f = 0;
                if (!float.TryParse(xn.InnerText, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f))
                {
                    Console.WriteLine(string.Format("'{0}'\r\n'{1}'\r\n'{2}' could not be converted to float?", MyFormat.FullName, MyPath + "/" + xPath, xn.InnerText));
                    throw new Exception(string.Format("{0} = '{1}' could not be converted to float?", xPath, xn.InnerText));
                }
                    ret = f;
            }
            return ret;
            // once the property is assigned, that is our value
        }


        /// <summary>
        /// T must be an enum type, because Enum.GetName and Enum.Parse reject other types. Both an
        /// absent node and text that cannot be parsed are cached as null.
        /// </summary>
        public T? LazyLoad<T>(ref LazyLoad<T?> ll, string xPath) where T : struct 
        {
            if (ll == null) // we havn't loaded it, load it now
            {
                XmlNode xn = this.XmlNode;
                    xn = SelectSingleNode(xPath);
                if (xn == null)
                    ll = new LazyLoad<T?>(default(T?));
                else
                {
                    // An empty attribute maps to the member with value 0 if the enum names one,
                    // and to null otherwise.
                    if (xn.Value == "")
                    {
                        if (Enum.GetName(typeof(T), 0) == null)
                            ll = new LazyLoad<T?>(default(T?));
                        else
                            ll = new LazyLoad<T?>((T?)Enum.Parse(typeof(T), "0"));
                    }
                    else
                    {
                        // Enum.Parse is case-sensitive and also accepts numeric text. A failure is
                        // written to the console and stored as null instead of being thrown.
                        try
                        {
                            ll = new LazyLoad<T?>((T?)Enum.Parse(typeof(T), xn.InnerText));
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(string.Format("{0} - '{1}'", ex.Message, xn.InnerText));
                            ll = new LazyLoad<T?>(default(T?));
                        }
                    }
                }
            }
            return ll.Value;
            // once the property is assigned, that is our value
        }
    }

}

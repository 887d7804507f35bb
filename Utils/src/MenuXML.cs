using System;
using System.Xml;
using System.Windows.Forms;

namespace Utils
{
	/// <summary>
	/// This class loads an XML menu file into an XmlDocument.
	/// </summary>
	public class MenuXML
	{
		private string menuFileName;
		private XmlDocument xmlDoc;

		public MenuXML(string fn)
		{
			menuFileName = fn;
			try
			{
				xmlDoc = new XmlDocument();
				XmlTextReader rdr = new XmlTextReader(fn);
				// With no resolver, external DTDs and entities are not fetched while loading.
				rdr.XmlResolver = null;
				xmlDoc.Load(rdr);
				rdr.Close();
			}
			catch (Exception e)
			{
				// After a failure, GetXmlDoc still returns the empty document created above.
				MessageBox.Show(e.Message.ToString(), "XML Menu Error");
			}
		}

		public XmlDocument GetXmlDoc()
		{
			return xmlDoc;
		}

	}
}

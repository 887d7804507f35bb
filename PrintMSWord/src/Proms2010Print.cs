using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WELDAZA.CSLA.Library;

namespace PrintMSWord
{
    /// <summary>
    /// The print settings kept in Proms2010Print.xml: the folder of the older system's PDFs and,
    /// for each procedure printed there, its revision and where its sections' pages start.
    /// </summary>
    [XmlRoot("Proms2010Print")]
    public class Proms2010Print
    {
        private string _PROMS16_Folder;
        [XmlAttribute("PROMS16_Folder")]
        public string PROMS16_Folder
        {
            get { return _PROMS16_Folder; }
            set { _PROMS16_Folder = value; }
        }
        private Proms2010Procedures _Procedures;
        public Proms2010Procedures Procedures
        {
            get { return _Procedures; }
            set { _Procedures = value; }
        }
        /// <summary>
        /// The entry of the procedure (by ItemID), or null when the file has none.
        /// </summary>
        public Proms2010Procedure GetProcedure(ProcedureInfo myProcedure)
        {
            if (_Procedures != null)
                foreach (Proms2010Procedure proc in _Procedures)
                    if (proc.ItemID == myProcedure.ItemID)
                        return proc;
            return null;
        }
    }
    public class Proms2010Procedures : List<Proms2010Procedure>
    {
    }
    [XmlType("Procedure")]
    public class Proms2010Procedure
    {
        private int _ItemID;
        [XmlAttribute("ItemID")]
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }
        private string _Number;
        [XmlAttribute("Number")]
        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
        }
        private string _Rev;
        [XmlAttribute("Rev")]
        public string Rev
        {
            get { return _Rev; }
            set { _Rev = value; }
        }
        private string _RevDate;
        [XmlAttribute("RevDate")]
        public string RevDate
        {
            get { return _RevDate; }
            set { _RevDate = value; }
        }
        private int _PageCount;
        [XmlAttribute("PageCount")]
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }
        private List<Proms2010Section> _Sections = new List<Proms2010Section>();
        [XmlElement("Section")]
        public List<Proms2010Section> Sections
        {
            get { return _Sections; }
            set { _Sections = value; }
        }
        public Proms2010Procedure()
        {
        }
        /// <summary>
        /// Takes the revision from the procedure's print settings and lays its sections out one
        /// after the other: each section starts where the previous one ended, and its page count
        /// is the printed length of its Word document.
        /// </summary>
        public Proms2010Procedure(ProcedureInfo myProcedure)
        {
            _ItemID = myProcedure.ItemID;
            _Number = myProcedure.DisplayNumber;
            ProcedureConfig cfg = myProcedure.MyConfig as ProcedureConfig;
            if (cfg != null)
            {
                _Rev = cfg.Print_Rev;
                _RevDate = cfg.Print_RevDate;
            }
            int startingPage = 0;
            if (myProcedure.Sections != null)
                foreach (SectionInfo mySection in myProcedure.Sections)
                {
                    Proms2010Section section = new Proms2010Section(mySection, startingPage);
                    _Sections.Add(section);
                    startingPage += section.PageCount;
                }
        }
        /// <summary>
        /// The entry of the section (by ItemID), or null when there is none.
        /// </summary>
        public Proms2010Section GetSection(SectionInfo mySection)
        {
            foreach (Proms2010Section section in _Sections)
                if (section.ItemID == mySection.ItemID)
                    return section;
            return null;
        }
    }
    [XmlType("Section")]
    public class Proms2010Section
    {
        private int _ItemID;
        [XmlAttribute("ItemID")]
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }
        private int _PageCount;
        [XmlAttribute("PageCount")]
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }
        /// <summary>
        /// The pages of the procedure's older PDF that come before this section.
        /// </summary>
        private int _StartingPage;
        [XmlAttribute("StartingPage")]
        public int StartingPage
        {
            get { return _StartingPage; }
            set { _StartingPage = value; }
        }
        public Proms2010Section()
        {
        }
        public Proms2010Section(SectionInfo mySection, int startingPage)
        {
            _ItemID = mySection.ItemID;
            _StartingPage = startingPage;
            // A Word section's printed length in pages, as PromsPrinter counts it; 2.3 gives 3.
            if (mySection.MyContent.ContentEntryCount > 0)
                _PageCount = Convert.ToInt32(Math.Ceiling(mySection.MyContent.MyEntry.MyDocument.DocumentConfig.Printing_Length));
        }
    }
}

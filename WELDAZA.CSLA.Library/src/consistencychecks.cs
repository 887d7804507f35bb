/*
 * These classes build an XML-serializable record of consistency checks for one item. The record
 * holds three kinds of check: referenced-object values, transition values (from, to and general)
 * and library document dates. ConsistencyChecks is the root: Get builds one from an XML string and
 * ToString writes it back, both through GenericSerializer. Each collection class keeps its entries
 * in a SortedDictionary keyed by ID and exposes them as an array property, which the XML
 * serializer reads and writes. The root's Add methods forward to the matching collection, and each
 * collection keeps the first value it sees for an ID.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [XmlRoot("ConsistencyChecks")]
    public class ConsistencyChecks
    {
        int _ItemID;

        /// <summary>
        /// Builds the whole object graph from XML; each collection is refilled through its array
        /// setter, so the duplicate-ID rule of those setters applies here too.
        /// </summary>
        public static ConsistencyChecks Get(string xml)
        {
            return GenericSerializer<ConsistencyChecks>.StringDeserialize(xml);
        }

        /// <summary>
        /// Returns the full XML text rather than a short summary, so string concatenation or a
        /// debugger display of this object shows the serialized form.
        /// </summary>
        public override string ToString()
        {
            return GenericSerializer<ConsistencyChecks>.StringSerialize(this);
        }

        #region Ref Obj
        /// <summary>
        /// Field initializers mean a freshly constructed root always has empty collections, so the
        /// Add methods can forward without creating anything first.
        /// </summary>
        private ROConsistency _ROConsistency = new ROConsistency();

        [XmlAttribute("ItemID")]
        public int ItemID
        {
            get { return _ItemID; }
            set { _ItemID = value; }
        }

        [DisplayName("RO Consistency")]
        [Description("RO Consistency Data")]
        [XmlElement("ROChecks")]
        [Category("Referenced Objects")]
        public ROConsistency ROConsistency
        {
            get { return _ROConsistency; }
            set { _ROConsistency = value; }
        }
        /// <summary>
        /// Forwards to ROConsistency.AddROCheck, where a repeated roid is ignored rather than
        /// updated.
        /// </summary>
        public void AddROCheck(string roid, string roValue)
        {
            this.ROConsistency.AddROCheck(roid, roValue);
        }
        #endregion
        
        #region Transitions
        /// <summary>
        /// Three independent collections, so the same transition ID can be recorded separately in
        /// the from, to and general sets.
        /// </summary>
        private TransitionConsistency _TransitionFromConsistency = new TransitionConsistency();
        private TransitionConsistency _TransitionToConsistency = new TransitionConsistency();
        private TransitionConsistency _TransitionConsistency = new TransitionConsistency();

        [DisplayName("Transition From Consistency")]
        [XmlElement("TransitionFromChecks")]
        [Category("Transitions")]
        [Description("Transition From Consistency Data")]
        public TransitionConsistency TransitionFromConsistency
        {
            get { return _TransitionFromConsistency; }
            set { _TransitionFromConsistency = value; }
        }
        /// <summary>
        /// Adds to the "from" set only; a repeated transitionid already in that set is ignored.
        /// </summary>
        public void AddTransitionFromCheck(int transitionid, string transitionValue)
        {
            this.TransitionFromConsistency.AddTransitionCheck(transitionid, transitionValue);
        }
        [XmlElement("TransitionToChecks")]
        [Description("Transition To Consistency Data")]
        [DisplayName("Transition To Consistency")]
        [Category("Transitions")]
        public TransitionConsistency TransitionToConsistency
        {
            get { return _TransitionToConsistency; }
            set { _TransitionToConsistency = value; }
        }
        /// <summary>
        /// Adds to the "to" set only; entries in the "from" or general sets are not consulted.
        /// </summary>
        public void AddTransitionToCheck(int transitionid, string transitionValue)
        {
            this.TransitionToConsistency.AddTransitionCheck(transitionid, transitionValue);
        }
        [XmlElement("TransitionChecks")]
        [Description("Transition Consistency Data")]
        [Category("Transitions")]
        [DisplayName("Transition Consistency")]
        public TransitionConsistency TransitionConsistency
        {
            get { return _TransitionConsistency; }
            set { _TransitionConsistency = value; }
        } 
        #endregion

        #region LibDoc
        private LibDocConsistency _LibDocConsistency = new LibDocConsistency();

        [Category("Library Documents")]
        [Description("Lib Doc Consistency Data")]
        [XmlElement("LibDocChecks")]
        [DisplayName("Lib Doc Consistency")]
        public LibDocConsistency LibDocConsistency
        {
            get { return _LibDocConsistency; }
            set { _LibDocConsistency = value; }
        }
        /// <summary>
        /// Forwards to LibDocConsistency, which keeps the first docdate recorded for a docid.
        /// </summary>
        public void AddLibDocCheck(int docid, DateTime docdate)
        {
            this.LibDocConsistency.AddLibDocCheck(docid, docdate);
        } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ROConsistency
    {
        /// <summary>
        /// Defaults to the construction time; when deserializing, a ROFstDate attribute in the XML
        /// overwrites it.
        /// </summary>
        private DateTime _ROFstDate = DateTime.Now;
        /// <summary>
        /// Keyed by ROID with the default string comparer, so entries are held and later emitted in
        /// that sorted order.
        /// </summary>
        private SortedDictionary<string, ROCheck> _ROCheckList =
            new SortedDictionary<string, ROCheck>();

        #region Constructors
        #endregion

        #region Public Members
        [DisplayName("ROFst Date")]
        [Description("Date ROFst Generated")]
        [XmlAttribute("ROFstDate")]
        public DateTime ROFstDate
        {
            get { return _ROFstDate; }
            set { _ROFstDate = value; }
        }

        [XmlElement("ROCheck")]
        [DisplayName("RO Data")]
        [Description("RO Data")]
        public ROCheck[] MyROChecks
        {
            // Copies the dictionary values into a new array in key order; for example, adding "B"
            // then "A" yields [A, B]. Replacing array slots does not change the dictionary, but
            // the ROCheck objects themselves are shared.
            get
            {
                ROCheck[] checks = new ROCheck[_ROCheckList.Count];
                _ROCheckList.Values.CopyTo(checks, 0);
                return checks;
            }
            // Discards the current entries and rebuilds from the array using Add, so unlike
            // AddROCheck a repeated ROID throws ArgumentException and a null ROID throws
            // ArgumentNullException.
            set
            {
                _ROCheckList = new SortedDictionary<string, ROCheck>();
                foreach (ROCheck roCheck in value)
                    _ROCheckList.Add(roCheck.ROID, roCheck);
            }
        }

        /// <summary>
        /// First value wins: after AddROCheck("R1","a") then AddROCheck("R1","b"), R1 still holds
        /// "a".
        /// </summary>
        public void AddROCheck(string roid, string roValue)
        {
            if (!_ROCheckList.ContainsKey(roid))
                _ROCheckList.Add(roid, new ROCheck(roid, roValue));
        }
        /// <summary>
        /// Short count text, for example "3 ROs", shown where the expandable converter displays the
        /// object collapsed.
        /// </summary>
        public override string ToString() { return string.Format("{0} ROs", _ROCheckList.Count); } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ROCheck
    {
        private string _ROID;
        private string _ROValue;
        /// <summary>
        /// Not set by either constructor, so it stays null until assigned or read from the
        /// OldROValue attribute.
        /// </summary>
        private string _OldROValue;

        #region Constructors
        /// <summary>
        /// Leaves OldROValue null; only the ID and current value are captured here.
        /// </summary>
        public ROCheck(string roid, string rovalue) 
        { 
            this._ROID = roid; 
            this._ROValue = rovalue; 
        }
        /// <summary>
        /// Parameterless constructor needed so the XML serializer can create instances before
        /// filling attributes.
        /// </summary>
        public ROCheck() { }
        #endregion

        #region Public Members
        [XmlAttribute("ROID")]
        [Description("RO Unique ID")]
        public string ROID
        {
            get { return _ROID; }
            set { _ROID = value; }
        }

        [Description("RO Value")]
        [XmlAttribute("ROValue")]
        public string ROValue
        {
            get { return _ROValue; }
            set { _ROValue = value; }
        }
        [Description("Old RO Value")]
        [XmlAttribute("OldROValue")]
        public string OldROValue
        {
            get { return _OldROValue; }
            set { _OldROValue = value; }
        }
        /// <summary>
        /// Produces text such as "R1 - 'abc'".
        /// </summary>
        public override string ToString() { return string.Format("{0} - '{1}'", ROID, ROValue); } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TransitionConsistency
    {
        /// <summary>
        /// Keyed by the integer transition ID, so the array getter returns checks in ascending
        /// numeric order.
        /// </summary>
        private SortedDictionary<int, TransitionCheck> _TransitionCheckList =
            new SortedDictionary<int, TransitionCheck>();

        #region Constructors
        #endregion

        #region Public Members
        [DisplayName("Transition Data")]
        [XmlElement("TransitionCheck")]
        [Description("Transition Data")]
        public TransitionCheck[] MyTransitionChecks
        {
            get
            {
                // Snapshot array in ascending ID order; for keys 7 and 3 the result is [3, 7].
                TransitionCheck[] checks = new TransitionCheck[_TransitionCheckList.Count];
                _TransitionCheckList.Values.CopyTo(checks, 0);
                return checks;
            }
            set
            {
                // Rebuilds from scratch with Add, so two checks sharing a TransitionID in the
                // input array throw ArgumentException.
                _TransitionCheckList = new SortedDictionary<int, TransitionCheck>();
                foreach (TransitionCheck transitionCheck in value)
                    _TransitionCheckList.Add(transitionCheck.TransitionID, transitionCheck);
            }
        }

        /// <summary>
        /// Existing IDs are left untouched; the new value is dropped rather than replacing the
        /// stored one.
        /// </summary>
        public void AddTransitionCheck(int transitionid, string transitionValue)
        {
            if (!_TransitionCheckList.ContainsKey(transitionid))
                _TransitionCheckList.Add(transitionid, new TransitionCheck(transitionid, transitionValue));
        }
        /// <summary>
        /// Count summary such as "2 Transitions".
        /// </summary>
        public override string ToString() { return string.Format("{0} Transitions", _TransitionCheckList.Count); } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TransitionCheck
    {
        private int _TransitionID;
        private string _TransitionValue;
        /// <summary>
        /// Stays null unless assigned or deserialized; the constructor sets only ID and current
        /// value.
        /// </summary>
        private string _OldTransitionValue;

        #region Constructors
        public TransitionCheck(int transitionid, string transitionvalue) 
        { 
            this._TransitionID = transitionid; 
            this._TransitionValue = transitionvalue; 
        }
        /// <summary>
        /// Needed by the XML serializer, which sets TransitionID and the values through the
        /// properties afterwards.
        /// </summary>
        public TransitionCheck() { }
        #endregion

        #region Public Members
        [XmlAttribute("TransitionID")]
        [Description("Transition Unique ID")]
        public int TransitionID
        {
            get { return _TransitionID; }
            set { _TransitionID = value; }
        }

        [XmlAttribute("TransitionValue")]
        [Description("Transition Value")]
        public string TransitionValue
        {
            get { return _TransitionValue; }
            set { _TransitionValue = value; }
        }
        [Description("Old Transition Value")]
        [XmlAttribute("OldTransitionValue")]
        public string OldTransitionValue
        {
            get { return _OldTransitionValue; }
            set { _OldTransitionValue = value; }
        }
        /// <summary>
        /// Produces text such as "12 - 'value'".
        /// </summary>
        public override string ToString() { return string.Format("{0} - '{1}'", TransitionID, TransitionValue); } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LibDocConsistency
    {
        /// <summary>
        /// Keyed by document ID; sorted ascending, which fixes the order of LibDocCheck elements in
        /// the XML.
        /// </summary>
        private SortedDictionary<int, LibDocCheck> _LibDocCheckList =
            new SortedDictionary<int, LibDocCheck>();

        #region Constructors
        #endregion

        #region Public Members
        [DisplayName("LibDoc Data")]
        [Description("LibDoc Data")]
        [XmlElement("LibDocCheck")]
        public LibDocCheck[] MyLibDocChecks
        {
            get
            {
                // Copies values in ascending DocID order into a fresh array each time the property
                // is read.
                LibDocCheck[] checks = new LibDocCheck[_LibDocCheckList.Count];
                _LibDocCheckList.Values.CopyTo(checks, 0);
                return checks;
            }
            set
            {
                // Replaces all entries; a repeated DocID in the input array throws
                // ArgumentException instead of being skipped.
                _LibDocCheckList = new SortedDictionary<int, LibDocCheck>();
                foreach (LibDocCheck libdocCheck in value)
                    _LibDocCheckList.Add(libdocCheck.DocID, libdocCheck);
            }
        }

        public void AddLibDocCheck(int docid, DateTime docDate)
        {
            // First docDate recorded for a docid is kept; later calls with the same docid have no
            // effect.
            if (!_LibDocCheckList.ContainsKey(docid))
                _LibDocCheckList.Add(docid, new LibDocCheck(docid, docDate));
        }
        /// <summary>
        /// Count summary such as "4 LibDocs".
        /// </summary>
        public override string ToString() { return string.Format("{0} LibDocs", _LibDocCheckList.Count); } 
        #endregion
    }

    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LibDocCheck
    {
        private int _DocID;
        private DateTime _DocDate;
        /// <summary>
        /// Value type, so it is DateTime.MinValue until assigned, and it is still written as an
        /// attribute when serialized.
        /// </summary>
        private DateTime _OldDocDate;

        #region Constructors
        public LibDocCheck(int docid, DateTime docdate) 
        { 
            this._DocID = docid; 
            this._DocDate = docdate; 
        }
        /// <summary>
        /// Serializer constructor; DocID and both dates are then set from attributes through the
        /// properties.
        /// </summary>
        public LibDocCheck() { }
        #endregion

        #region Public Members
        [XmlAttribute("DocID")]
        [Description("Lib Doc Unique ID")]
        public int DocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }

        [Description("Lib Doc Date")]
        [XmlAttribute("DocDate")]
        public DateTime DocDate
        {
            get { return _DocDate; }
            set { _DocDate = value; }
        }
        [Description("Old Lib Doc Date")]
        [XmlAttribute("OldDocDate")]
        public DateTime OldDocDate
        {
            get { return _OldDocDate; }
            set { _OldDocDate = value; }
        }
        /// <summary>
        /// DocDate is formatted with the current culture's default DateTime format inside the
        /// quotes.
        /// </summary>
        public override string ToString() { return string.Format("{0} - '{1}'", DocID, DocDate); } 
        #endregion
    }
}

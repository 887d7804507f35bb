/*
 * Exposes a section's configuration XML as categorised, editable properties for property browsing,
 * backed by an XMLProperties store built from the content's Config text. An instance wraps either
 * an editable Section, whose setters write through to its content, or a SectionInfo, where the
 * content setters do nothing. Settings missing locally can be resolved up the tree by the
 * LookInAncestor handler, which searches parent sections, procedures, the document version and
 * folders in that order. Many getters then fall back further to the section's format data. The
 * same file holds EnhancedDocuments, a list of type and item-id pairs loaded from and saved back
 * to Enhanced elements in the XML.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class SectionConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged, IItemConfig
    {
        private XMLProperties _Xp;
        private bool _AncestorLookup;
        private Section _Section;
        private SectionInfo _SectionInfo;
        /// <summary>
        /// Always false, so even a SectionInfo-based instance lets the XML-backed settings be
        /// edited; only the content-based setters such as Number and Title ignore writes without a
        /// Section.
        /// </summary>
        internal override bool IsReadOnly { get { return false; } }
        private XMLProperties Xp { get { return _Xp; } }
		/// <summary>
		/// Passes straight through to the store's flag; the ancestor handler searches when either
		/// this flag or the event's own AncestorLookup is set.
		/// </summary>
		[Browsable(false)]
        public bool ParentLookup
        {
            get
            {
                return _Xp.ParentLookup;
            }
            set
            {
                _Xp.ParentLookup=value;
            }
        }
        static int _SectionConfigUnique = 0;
        /// <summary>
        /// Each read increments the shared static counter and returns the new value; the instance
        /// field initializer below reads it once per construction, so instances are numbered 1, 2,
        /// 3 in creation order.
        /// </summary>
        private static int SectionConfigUnique { get { return _SectionConfigUnique = _SectionConfigUnique + 1; } }
        public int MySectionConfigUnique
        {
            get { return _MySectionConfigUnique; }
        }
        private int _MySectionConfigUnique = SectionConfigUnique;
        /// <summary>
        /// Pagination is stored in the XML as its integer text: Continuous as "1", Separate as "2".
        /// </summary>
        [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
        public enum SectionPagination { Continuous = 1, Separate = 2 };
        /// <summary>
        /// Column modes are stored as their integer text, and the same numbers match the format's
        /// PMode, so a PMode of 3 casts directly to Three.
        /// </summary>
        [TypeConverter(typeof(DescriptiveEnum.EnumDescConverter))]
        public enum SectionColumnMode { [System.ComponentModel.Description("Single Column")] One = 1, [System.ComponentModel.Description("Dual Column")] Two = 2, [System.ComponentModel.Description("Triple Column")] Three = 3, [System.ComponentModel.Description("Quad Column")] Four = 4 };

        /// <summary>
        /// Filled lazily from the XML by MyEnhancedDocuments and written back by
        /// SaveEnhancedDocuments.
        /// </summary>
        EnhancedDocuments _MyEnhancedDocuments = null;
        // Constructor for Section
        public SectionConfig(Section section)
        {
            _Section = section;
            string tempxml = section.MyContent.Config;
            // An empty Config string becomes an empty Config element so the store always has a
            // root.
            if (tempxml == string.Empty) tempxml = "<Config/>";
            _Xp = new XMLProperties(tempxml);
            // The ancestor handler is attached only when the section has an active parent, so a
            // parentless section resolves only its own values.
            if (section.MySectionInfo.ActiveParent != null) _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestorFolder);
        }

        /// <summary>
        /// Resolves a missing group and item by walking up the tree and returning the first
        /// non-empty value, so closer levels win. The order is parent sections, then the procedure
        /// and its parent procedures, then the document version, then its folder and each parent
        /// folder. The section itself is not read, because the loop moves up before reading. The
        /// handler returns an empty string when neither lookup flag is set, when no level has a
        /// value, or when the topmost procedure's parent is not a DocVersionInfo.
        /// </summary>
        string Xp_LookInAncestorFolder(object sender, XMLPropertiesArgs args)
        {
               if (args.AncestorLookup || ParentLookup)
            {
                string val;

                #region Section then Parent Section
                // Starts from whichever object this instance wraps.
                SectionInfo si = (_Section != null) ? _Section.MySectionInfo : _SectionInfo;
                while (si.ActiveParent.IsSection)
                {
                    // A parent that is not already a SectionInfo is reloaded as one by its ItemID,
                    // so its SectionConfig can be read.
                    si = si.ActiveParent as SectionInfo ?? SectionInfo.Get((si.ActiveParent as ItemInfo).ItemID);
                    val = si.SectionConfig.GetValue(args.Group, args.Item);
                    if (val != string.Empty) return val;
                }
                #endregion
                #region Procedure and Parent Procedure
                // After the loop si is the topmost section in the chain, and its procedure starts
                // the next level.
                ProcedureInfo pi = si.MyProcedure;
                val = pi.ProcedureConfig.GetValue(args.Group, args.Item);
                if (val != string.Empty) return val;
                // Climbs through nested procedures until the parent is no longer a procedure.
                while (pi.ActiveParent.IsProcedure)
                {
                    pi = (ProcedureInfo)pi.ActiveParent;
                    val = pi.ProcedureConfig.GetValue(args.Group, args.Item);
                    if (val != string.Empty) return val;

                }
                #endregion
                #region DocVersion
                DocVersionInfo dvi = pi.ActiveParent as DocVersionInfo;
                if (dvi == null) return string.Empty;
                val = dvi.DocVersionConfig.GetValue(args.Group, args.Item);
                if (val != string.Empty) return val;
                #endregion
                #region Folder then Parent Folders
                FolderInfo fi = dvi.MyFolder;
                // The folder chain ends when MyParent is null.
                while (fi != null)
                {
                    val = fi.FolderConfig.GetValue(args.Group, args.Item);
                    if (val != string.Empty) return val;
                    fi = fi.MyParent;
                }
                #endregion
            }
            return string.Empty;
        }

        public SectionConfig(SectionInfo sectionInfo)
        {
            // Same setup as the Section constructor, but reads the Config text from the info's
            // content and keeps only the SectionInfo.
            _SectionInfo = sectionInfo;
            string tempxml = sectionInfo.MyContent.Config;
            if (tempxml == string.Empty) tempxml = "<Config/>";
            _Xp = new XMLProperties(tempxml);
            if (_SectionInfo.ActiveParent != null) _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestorFolder);
        }
        public SectionConfig()
        {
            // Builds a store with no Section, SectionInfo or ancestor handler attached.
            _Xp = new XMLProperties();
        }

        #region Get and Set which know about inheritance
        /// <summary>
        /// Returns the store's indexer value for the group and item; the ancestor search calls it
        /// on the config of each parent level.
        /// </summary>
        internal string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }
        #endregion
        /// <summary>
        /// Gets the Id # of the section.
        /// </summary>
        [Description("Number")]
        [Category("General")]
        [DisplayName("Number")]
        public string Number
        {
            // Reads from whichever object is wrapped; the setter writes only through an editable
            // Section and is ignored for a SectionInfo.
            get { return (_Section != null) ? _Section.MyContent.Number : _SectionInfo.MyContent.Number; }
            set { if (_Section != null) _Section.MyContent.Number = value; }
        }
        /// <summary>
        /// Gets the Section Title
        /// </summary>
        [DisplayName("Title")]
        [Description("Title")]
        [Category("General")]
        public string Title
        {
            get { return (_Section != null) ? _Section.MyContent.Text : _SectionInfo.MyContent.Text; }
            set { if (_Section != null) _Section.MyContent.Text = value; }
        }

        /// <summary>
        /// Gets the Old Sequence Id if imported.
        /// </summary>
        [Description("Old Sequence")]
        [Category("Identification")]
        [Browsable(false)]
        [DisplayName("Old Sequence")]
        public string OldSequence
        {
            // For a SectionInfo, returns null when the content has no MyZContent; the setter
            // writes only through a Section.
            get { return (_Section != null) ? _Section.MyContent.MyZContent.OldStepSequence : (_SectionInfo.MyContent.MyZContent == null) ? null : _SectionInfo.MyContent.MyZContent.OldStepSequence; }
            set { if (_Section != null) _Section.MyContent.MyZContent.OldStepSequence = value; }
        }

        /// <summary>
        /// Gets whether the section is Dirty.
        /// </summary>
        [Category("Identification")]
        [Browsable(false)]
        [DisplayName("Dirty")]
        [Description("Dirty")]
        public bool Dirty
        {
            // A SectionInfo-based instance always reports not dirty.
            get { return (_Section != null) ? _Section.IsDirty : false; }
        }

        /// <summary>
        /// Sets the section format
        /// </summary>
        [Category("Format")]
        [DisplayName("Format")]
        [Description("Format")]
        [TypeConverter(typeof(FormatList))]
        public string FormatSelection
        {
            get
            {
                // Prefers the Section's content format, then the SectionInfo's, and returns null
                // when neither has a format of its own.
                if (_Section != null && _Section.MyContent.MyFormat != null) 
                    return _Section.MyContent.MyFormat.FullName;
                else if (_SectionInfo != null && _SectionInfo.MyContent.MyFormat != null)
                    return _SectionInfo.MyContent.MyFormat.FullName;
                else
                    return null;
            }
            set
            {
                if (_Section != null)
                {
                    // Converts the chosen name back to a format, then records this section as
                    // DocStyleListConverter.MySection, the converter that MySectionType is
                    // declared with.
                    _Section.MyContent.MyFormat = FormatList.ToFormat(value);
                    DocStyleListConverter.MySection = _Section;
                }
            }
        }


        [Browsable(false)]
        public FormatInfo MyFormat
        {
            get
            {
                // For a Section, reloads its SectionInfo by ItemID and reads LocalFormat from it.
                if (_Section != null)
                {
                    SectionInfo secinfo = SectionInfo.Get(_Section.ItemID);
                    return secinfo.LocalFormat;
                }
                else if (_SectionInfo != null)
                    return _SectionInfo.LocalFormat;
                else
                    return null;
            }
            set
            {
                // Stores only the GetJustFormat result of the value; a null value clears the
                // section's own format.
                if (_Section != null) _Section.MyContent.MyFormat = (value == null) ? null : value.GetJustFormat();
            }
        }
        /// <summary>
        /// Gets the Section Default Format
        /// </summary>
        [Category("Format")]
        [Description("Default Format")]
        [TypeConverter(typeof(FormatList))]
        [DisplayName("Default Format")]
        public string DefaultFormatSelection
        {
            get
            {
                // Gives the full name of the parent's active format. The Section path reads
                // ActiveParent and the SectionInfo path reads MyParent; the result is null when
                // the parent or its format is missing.
                if (_Section != null && _Section.MySectionInfo.ActiveParent != null && _Section.MySectionInfo.ActiveParent.ActiveFormat != null) return _Section.MySectionInfo.ActiveParent.ActiveFormat.FullName;
                else if (_SectionInfo != null && _SectionInfo.MyParent != null && _SectionInfo.MyParent.ActiveFormat != null) return _SectionInfo.MyParent.ActiveFormat.FullName;
                else return null;
            }
        }
        [Browsable(false)]
        public FormatInfo MyDefaultFormat
        {
            get {
                // Unlike DefaultFormatSelection, this reads the active parent's format directly,
                // so a parent is expected to exist.
                if(_Section!=null)
                    return _Section.MySectionInfo.ActiveParent.ActiveFormat; 
                else
                    return _SectionInfo.ActiveParent.ActiveFormat;

                }
        }


        /// <summary>
        /// Gets the Section Type
        /// </summary>
        [Description("Section Type")]
        [Category("Format")]
        [DisplayName("Section Type")]
        [TypeConverter(typeof(DocStyleListConverter))]
        public string MySectionType
        {
            get
            {
                // The section type is shown as text through DocStyleListConverter; it is empty for
                // SectionInfo-based instances, and the setter converts the chosen text back to the
                // numeric type.
                if (_Section != null)
                {
                    return DocStyleListConverter.ToString(_Section.MyContent.Type);
                }
                else return string.Empty;
            }
            set
            {
                if (_Section != null) _Section.MyContent.Type = DocStyleListConverter.ToSectionType(value);
            }
        }

        [Browsable(false)]
        public int? SectionType
        {
            get
            {
                // The numeric type is offset by 10000: a stored Type of 10002 reads as 2, and
                // setting 2 stores 10002. A null value stays null both ways, and SectionInfo-based
                // instances read null and ignore writes.
                if (_Section != null)
                    return _Section.MyContent.Type - 10000;
                else return null;
            }
            set
            {
                if (_Section != null) _Section.MyContent.Type = value + 10000;
            }
        }

        /// <summary>
        /// Null when the instance was built from a SectionInfo or with the parameterless
        /// constructor.
        /// </summary>
        public Section MySection { get { return _Section; } }
        /// <summary>
        /// Gets whether you keep your Word Margins
        /// </summary>
        [DisplayName("Keep Word Document Margins")]
        [Category("Format")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Section WordMargin")]
        public string Section_WordMargin
        {
            get
            {
                string wordMarginstring = Xp["Section", "WordMargin"];
                // A missing or empty entry reads as "N".
                if (wordMarginstring == null || wordMarginstring == "") return "N";
                return wordMarginstring;
            }
            set
            {
                Xp["Section", "WordMargin"] = value;
                OnPropertyChanged("Section_WordMargin");
            }
        }

        public override string ToString()
        {
            string _SectionXmlString = _Xp.ToString();
            if (_SectionXmlString == "<Config/>" || _SectionXmlString == "<Config></Config>")
                return String.Empty;
            else
                return _SectionXmlString;
        }

        /// <summary>
        /// Gets whether the printed document is Continuous or Paginated separately
        /// </summary>
        [Category("Format")]
        [Description("Section Pagination")]
        [DisplayName("Section Pagination")]
        [RefreshProperties(RefreshProperties.All)]
        public SectionPagination Section_Pagination
        {
            get
            {
                // Resolution order is the section's own entry, then the ancestor value from
                // ParentValue, then the format's BreakOnSections, where true gives Separate and
                // false gives Continuous. A stored value is parsed and cast, so "2" reads as
                // Separate.
                string secsectionvalue = _Xp["Section", "Pagination"];

                if (secsectionvalue == string.Empty)
                    secsectionvalue = _Xp.ParentValue("Section", "Pagination");

                if (secsectionvalue == string.Empty)
                {
                    if (MyFormat != null) // this is critical for documents sections since the step portion is stored separately
                    {
                        return  (MyFormat.MyStepSectionLayoutData.BreakOnSections ? SectionPagination.Separate : SectionPagination.Continuous);
                    }
                    else
                    {
                        // The parent's format is used when the section has no format of its own.
                        return (MyDefaultFormat.MyStepSectionLayoutData.BreakOnSections ? SectionPagination.Separate : SectionPagination.Continuous);
                    }
                }
                else return (SectionPagination)int.Parse(secsectionvalue);
            }
            set
            {
                // Stores nothing when the choice equals the inherited or format default, so the
                // section keeps following its ancestors. Only a real override is written. For
                // example, if the format breaks on sections, Separate clears the entry and
                // Continuous stores "1". Works from either a Section or a SectionInfo when there
                // is no ancestor value.
                string defsectionvalue = _Xp.ParentValue("Section", "Pagination");
                if (defsectionvalue.Equals(string.Empty))
                {
                    defsectionvalue = (((_Section != null) ? _Section.MySectionInfo : _SectionInfo).ActiveFormat.MyStepSectionLayoutData.BreakOnSections) 
                        ? ((int)SectionPagination.Separate).ToString() 
                        : ((int)SectionPagination.Continuous).ToString() ;
                }

                // Comparison is on integer text, so Continuous compares as "1".
                if (defsectionvalue.Equals(((int)value).ToString()))
                    _Xp["Section", "Pagination"] = string.Empty;
                else
                    _Xp["Section", "Pagination"] = ((int)value).ToString();
                OnPropertyChanged("Section_Pagination");
            }
        }

        /// <summary>
        /// Gets whether you link enhanced
        /// </summary>
        [Description("Section LinkEnhanced")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("View Settings")]
        [DisplayName("Include in Background/Deviation")]
        public string Section_LnkEnh
        {
            get
            {
                // Shares the Step/LnkEnh entry with LinkEnhanced, so a write through either
                // property changes both.
                return _Xp["Step", "LnkEnh"];
            }
            set
            {
                _Xp["Step", "LnkEnh"] = value;
                OnPropertyChanged("Section_LnkEnh");
            }
        }
        /// <summary>
        /// Gets whether you are included on the table of contents
        /// </summary>
        [DisplayName("Include On Table Of Contents")]
        [Description("Section TOC")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("General")]
        public string Section_TOC
        {
            get
            {
                var tocvalue = _Xp["Section", "TOC"];
                // A missing or empty entry reads as "N"; Placekeeper and PhoneList follow the same
                // pattern.
                return (tocvalue == null || tocvalue == "") ? "N" : tocvalue;            
            }
            set
            {
                _Xp["Section", "TOC"] = value;
                OnPropertyChanged("Section_TOC");
            }
        }

        [Category("General")]
        [Description("Section TOC Grouping Title")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Table of Contents Grouping Title")]
        public string Section_TOC_Group_Title
        {
            get
            {
                var groupTitle = _Xp["Section", "TOC_Group_Title"];
                // Only null is mapped to an empty title; a stored empty string is returned as it
                // is.
                return (groupTitle == null) ? "" : groupTitle;
            }
            set
            {
                _Xp["Section", "TOC_Group_Title"] = value;
                OnPropertyChanged("Section_TOC_Group_Title");
            }       
        }

        /// <summary>
        /// Gets whether the section is included in the Placekeeper
        /// </summary>
        [Category("General")]
        [DisplayName("Placekeeper")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Include in Placekeeper")]
        public string Section_Placekeeper
        {
            get
            {
                var phonevalue = _Xp["Section", "Placekeeper"];
                return (phonevalue == null || phonevalue == "") ? "N" : phonevalue;             
            }
            set
            {
                _Xp["Section", "Placekeeper"] = value;
                OnPropertyChanged("Section_Placekeeper");               
            }
         }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Include PhoneList")]
        [DisplayName("PhoneList")]
        public string Section_PhoneList
        {
            get
            {
                var phonevalue = _Xp["Section", "PhoneList"];
                return (phonevalue == null || phonevalue == "") ? "N" : phonevalue; 
            }
            set
            {
                _Xp["Section", "PhoneList"] = value;
                OnPropertyChanged("Section_PhoneList");
            }                        
        }

        [RefreshProperties(RefreshProperties.All)]
        [Description("Section PrintHdr")]
        [Category("Section")]
        [DisplayName("Section PrintHdr")]
        public string Section_PrintHdr
        {
            get
            {
                string printHdrValue = _Xp["Section", "PrintHdr"];
                // Defaults to "Y", unlike the other Y/N section settings here.
                return (printHdrValue == null || printHdrValue == "") ? "Y" : printHdrValue; 
            }
            set
            {
                _Xp["Section", "PrintHdr"] = value;
                OnPropertyChanged("Section_PrintHdr");
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Section OriginalSteps")]
        [Browsable(false)]
        [Description("Section OriginalSteps")]
        public string Section_OriginalSteps
        {
            get
            {
                // OriginalSteps and NumPages pass their stored text through with no default.
                return _Xp["Section", "OriginalSteps"];
            }
            set
            {
                _Xp["Section", "OriginalSteps"] = value;
                OnPropertyChanged("Section_OriginalSteps");
            }
        }

        // Column Layout
        [DisplayName("Section NumPages")]
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Section NumPages")]
        [Category("Section")]
        public string Section_NumPages
        {
            get
            {
                return _Xp["Section", "NumPages"];

            }
            set
            {
                _Xp["Section", "NumPages"] = value;
                OnPropertyChanged("Section_NumPages");
            }
        }

        [Description("Section ColumnMode")]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Format")]
        [DisplayName("Columns")]
        public SectionColumnMode Section_ColumnMode
        {
            get
            {
                // Resolution order is the section's own entry, then the ancestor value, then the
                // procedure's Format_Columns, and last the format's PMode. The procedure is
                // consulted only when the format's purchase options include neither
                // EnhancedDeviations nor EnhancedBackgrounds.
                string secsectionvalue = _Xp["Section", "ColumnMode"];

                if (secsectionvalue == String.Empty)
                    secsectionvalue = _Xp.ParentValue("Section", "ColumnMode");

                if (secsectionvalue == String.Empty)
                {
                    // For a Section, the SectionInfo is loaded by ItemID.
                    SectionInfo si = _SectionInfo ?? SectionInfo.Get(_Section.ItemID);
                    if (si != null)
                    {
                        // The section's own format is used when present, else the parent's format.
                        E_PurchaseOptions o = (MyFormat ?? MyDefaultFormat).PlantFormat.FormatData.PurchaseOptions.Value;
                        bool isEnhanced = ((o & E_PurchaseOptions.EnhancedDeviations) == E_PurchaseOptions.EnhancedDeviations)
                          || ((o & E_PurchaseOptions.EnhancedBackgrounds) == E_PurchaseOptions.EnhancedBackgrounds);

                        if (!isEnhanced)
                        {
                            // A Format_Columns value outside the four listed cases falls through
                            // to the PMode lookup.
                            switch (si.MyProcedure.ProcedureConfig.Format_Columns)
                            {
                                case FormatColumns.OneColumn: return SectionColumnMode.One;
                                case FormatColumns.TwoColumn: return SectionColumnMode.Two;
                                case FormatColumns.ThreeColumn: return SectionColumnMode.Three;
                                case FormatColumns.FourColumns: return SectionColumnMode.Four;
                            }
                        }
                    }
                    int pmode = 0;
                    if (MyFormat != null) // this is critical for documents sections since the step portion is stored separately
                    {
                        pmode = MyFormat.MyStepSectionLayoutData.PMode.Value;
                    }
                    else
                    {
                        pmode = MyDefaultFormat.MyStepSectionLayoutData.PMode.Value;
                    }
                    // A PMode of 0 means One; any other value is cast directly, so 2 gives Two.
                    if (pmode == 0)
                    {
                        return SectionColumnMode.One;
                    }
                    return (SectionColumnMode)pmode;
                }
                else
                    return (SectionColumnMode)int.Parse(secsectionvalue);
            }
            set
            {
                // Works out the default to compare against. With no ancestor value it uses the
                // format's PMode, from the section's own format or else the active format. If
                // pmode is still 0, including when an ancestor value exists, it uses the
                // procedure's Format_Columns and defaults to One. The default text then comes from
                // pmode, or "2" if pmode stays 0. For example, with PMode 2, choosing Two clears
                // the entry so the setting keeps following its defaults, while choosing Three
                // stores "3".
                string formatsectionvalue = _Xp.ParentValue("Section", "ColumnMode");

                int pmode = 0;
                if (formatsectionvalue.Equals(string.Empty))
                {
                    if (MyFormat == null)
                    {
                        FormatInfo defFormat = _Section == null ? _SectionInfo.ActiveFormat : SectionInfo.Get(_Section.ItemID).ActiveFormat;
                        pmode = defFormat.MyStepSectionLayoutData.PMode.Value;
                    }
                    else
                        pmode = MyFormat.MyStepSectionLayoutData.PMode.Value;

                }
                if (pmode == 0)
                {
                    SectionInfo si = _SectionInfo ?? SectionInfo.Get(_Section.ItemID);
                    if (si != null)
                    {
                        switch (si.MyProcedure.ProcedureConfig.Format_Columns)
                        {
                            case FormatColumns.OneColumn: pmode = (int)SectionColumnMode.One; break;
                            case FormatColumns.TwoColumn: pmode = (int)SectionColumnMode.Two; break;
                            case FormatColumns.ThreeColumn: pmode = (int)SectionColumnMode.Three; break;
                            case FormatColumns.FourColumns: pmode = (int)SectionColumnMode.Four; break;
                            default: pmode = (int)SectionColumnMode.One; break;
                        }
                    }
                }
                formatsectionvalue = (pmode > 0) ? pmode.ToString() : "2";
                if (formatsectionvalue.Equals(((int)value).ToString()))
                    _Xp["Section", "ColumnMode"] = string.Empty;
                else
                    _Xp["Section", "ColumnMode"] = ((int)value).ToString();
                OnPropertyChanged("Section_ColumnMode");
            }
        }
        // END Column Layout

        [Category("Format")]
        [DisplayName("Checkoff List Selection")]
        [Description("Checkoff List Selection")]
        public int Section_CheckoffListSelection
        {
            get
            {
                    // Stored as integer text; a missing or empty entry reads as 0, and the setter
                    // writes the number's text, so 0 is stored as "0".
                    String value = _Xp["Section", "CheckoffSelection"];
                    if ((value != null) && !value.Equals(string.Empty))
                        return Convert.ToInt32(value);
                    else
                        return 0;
            }
            set
            {
                String val = value.ToString();
                _Xp["Section", "CheckoffSelection"] = val;
            }
        }
        [Description("Checkoff Header Selection")]
        [Category("Format")]
        [DisplayName("Checkoff Header Selection")]
        [RefreshProperties(RefreshProperties.All)]
        public int Section_CheckoffHeaderSelection
        {
            get { 
                // Same integer-text rule as the checkoff list selection: missing or empty reads as
                // 0.
                String value = _Xp["Section", "CheckoffHeading"];
                   if ((value != null) && !value.Equals(string.Empty))
                        return Convert.ToInt32(value);
                    else
                        return 0;
             }
            set { String val = value.ToString();

            _Xp["Section", "CheckoffHeading"] = val; }
        }


        [DisplayName("SubSection Edit")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("SubSection Edit")]
        [Category("SubSection")]
        public string SubSection_Edit
        {
            get
            {
                string val = _Xp["SubSection", "Edit"];
                // A missing or empty entry falls back to DefaultSubSectionEdit.
                return (val != null && val != "") ? val : DefaultSubSectionEdit;
            }
            set
            {
                _Xp["SubSection", "Edit"] = value;
                OnPropertyChanged("SubSection_Edit");
            }
        }
        [Browsable(true)]
        [DisplayName("DefaultSubSection Edit")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("DefaultSubSection Edit")]
        [Category("SubSection")]
        public string DefaultSubSectionEdit
        {
            get
            {
                // Gives "N" when the section has child sections, counted through Sections for a
                // SectionInfo or through HasSubsections for a Section; otherwise "Y".
                if (_SectionInfo != null && _SectionInfo.Sections != null && _SectionInfo.Sections.Count > 0)
                    return "N";
                if (_Section != null && HasSubsections)
                    return "N";
                return "Y";
            }
        }

        private bool HasSubsections
        {
            get
            {
                // Needs a Section and is true when any of its content parts has a FromType of 2.
                foreach (ContentPart cp in _Section.MyContent.ContentParts)
                {
                    if (cp.FromType == 2) return true;
                }
                return false;
            }
        }

        [DisplayName("SubSection AutoIndent")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("SubSection AutoIndent")]
        [Category("SubSection")]
        [Browsable(true)]
        public string SubSection_AutoIndent
        {
            get
            {
                // The default is "Y" unless the active format's SectData sets
                // DefaultNoSubAutoIndent; a stored non-empty value always overrides the default.
                string DefAutoIndentYesNo = "Y";
                if ((_Section != null && _Section.MySectionInfo.ActiveFormat.PlantFormat.FormatData.SectData.DefaultNoSubAutoIndent) ||
                    (_SectionInfo != null && _SectionInfo.ActiveFormat.PlantFormat.FormatData.SectData.DefaultNoSubAutoIndent))
                    DefAutoIndentYesNo = "N";
                string val = _Xp["SubSection", "AutoIndent"];
                return (val != null && val != "") ? val : DefAutoIndentYesNo;
            }
            set
            {
                _Xp["SubSection", "AutoIndent"] = value;
                OnPropertyChanged("SubSection_AutoIndent");
            }
        }
        [Category("LibraryDocument")]
        [Browsable(false)]
        [DisplayName("LibraryDocument Comment")]
        [Description("LibraryDocument Comment")]
        [RefreshProperties(RefreshProperties.All)]
        public string LibDoc_Comment
        {
            get { return _Xp["LibraryDocument", "Comment"]; }
            set
            {
                _Xp["LibraryDocument", "Comment"] = value;
                OnPropertyChanged("LibDoc_Comment");
            }
        }

        [Description("Scope Applicability")]
        [RefreshProperties(RefreshProperties.All)]
        [DisplayName("Applicability")]
        [Category("Master/Slave Settings")]
        public BigNum MasterSlave_Applicability
        {
            get
            {
                // Builds a new BigNum from the stored text on each read; the setter stores the
                // value's FlagList, or null when the value is null.
                string val = Xp["MasterSlave", "Applicability"];
                return new BigNum(val);
            }
            set
            {
                if (value != null) Xp["MasterSlave", "Applicability"] = value.FlagList;
                else Xp["MasterSlave", "Applicability"] = null;
                OnPropertyChanged("MasterSlave_Applicability");
            }
        }

        [Description("Scope Applicability")]
        [Category("Enhanced Document Settings")]
        [DisplayName("LinkEnhanced")]
        [RefreshProperties(RefreshProperties.All)]
        public string LinkEnhanced
        {
            // Reads and writes the same Step/LnkEnh entry as Section_LnkEnh.
            get { return _Xp["Step", "LnkEnh"]; }
            set
            {
                if (value != null) _Xp["Step", "LnkEnh"] = value;
                else _Xp["Step", "LnkEnh"] = null;
                OnPropertyChanged("Edit_LnkEnh");
            }
        }

        public EnhancedDocuments MyEnhancedDocuments
        {
            get
            {
                // Loaded from the XML on first access only; later changes to the XML are not
                // re-read unless the setter replaces the list.
                if (_MyEnhancedDocuments == null)
                {
                    _MyEnhancedDocuments = EnhancedDocuments.Load(_Xp);
                }
                return _MyEnhancedDocuments;
            }
            set
            {
                _MyEnhancedDocuments = value;
            }
        }

        public void AddEnhancedDocument(int type, int itemid)
        {
            // Adds without checking for an existing entry of the same type, then writes the whole
            // list back into the XML.
            MyEnhancedDocuments.Add(type, itemid);
            SaveEnhancedDocuments();
        }

        public void SaveEnhancedDocuments()
        {
            // With no entries, every Enhanced node is removed from the parent of the first one
            // found, and nothing is added.
            if (MyEnhancedDocuments == null || MyEnhancedDocuments.Count == 0)
            {
                //Delete all XML Enhanced nodes
                List<XmlNode> listnodes = new List<XmlNode>();
                foreach (XmlNode node in _Xp.XmlContents.SelectNodes("//Enhanced")) listnodes.Add(node);
                if (listnodes.Count > 0)
                {
                    XmlNode parent = listnodes[0].ParentNode;
                    foreach (XmlNode node in listnodes) parent.RemoveChild(node);
                }
                return;
            }
            // Works on a copy so matched entries can be removed without changing
            // MyEnhancedDocuments.
            EnhancedDocuments tasksave = new EnhancedDocuments();
            foreach (EnhancedDocument ed in MyEnhancedDocuments) tasksave.Add(ed); // copy to List
            // Each existing node is matched to an entry by Type, its ItemID is rewritten when it
            // differs, and the entry is dropped from the copy. Nodes whose Type is not in the list
            // stay as they are. With two entries of one type, the node matches only the first, and
            // the second is appended as another node.
            foreach (XmlNode node in _Xp.XmlContents.SelectNodes("//Enhanced"))
            {
                EnhancedDocument ed = tasksave.GetByType(int.Parse(node.Attributes["Type"].Value));
                if (ed != null)
                {
                    if (int.Parse(node.Attributes["ItemID"].Value) != ed.ItemID)
                        node.Attributes["ItemID"].Value = ed.ItemID.ToString();
                    tasksave.Remove(ed);
                }
            }
            // Entries left unmatched are appended under the root element as new Enhanced elements
            // with Type and ItemID attributes. For example, a list of Type 1 with ItemID 20 and
            // Type 2 with ItemID 30, over XML holding only Type 1 with ItemID 10, rewrites that
            // ItemID to 20 and appends a node for Type 2.
            foreach (EnhancedDocument ed in tasksave)
            {
                XmlNode node = _Xp.XmlContents.CreateNode(XmlNodeType.Element, "Enhanced", _Xp.XmlContents.NamespaceURI);
                XmlNode newnode = _Xp.XmlContents.DocumentElement.AppendChild(node);
                XmlAttribute attr;
                attr = newnode.Attributes.Append(_Xp.XmlContents.CreateAttribute("Type"));
                attr.Value = ed.Type.ToString();
                attr = newnode.Attributes.Append(_Xp.XmlContents.CreateAttribute("ItemID"));
                attr.Value = ed.ItemID.ToString();
            }
        }
    }

    /// <summary>
    /// A list of enhanced-document links with helpers to add by type and item id, load from the
    /// config XML, and find the first link of a given type.
    /// </summary>
    public class EnhancedDocuments : List<EnhancedDocument>
    {
        public void Add(int type, int itemID) { Add(new EnhancedDocument(type, itemID)); }
        public static EnhancedDocuments Load(XMLProperties _Xp)
        {
            EnhancedDocuments ed = new EnhancedDocuments();
            // Reads every Enhanced element anywhere in the XML; each must carry integer Type and
            // ItemID attributes for the parse to succeed.
            foreach (XmlNode node in _Xp.XmlContents.SelectNodes("//Enhanced"))
            {
                ed.Add(int.Parse(node.Attributes["Type"].Value), int.Parse(node.Attributes["ItemID"].Value));
            }
            return ed;
        }
        public EnhancedDocument GetByType(int type)
        {
            // Returns the first entry with the given type, or null when none matches.
            foreach (EnhancedDocument ed in this) if (ed.Type == type) return ed;
            return null;
        }
    }

    /// <summary>
    /// A plain pair of a document type and an item id, as held in one Enhanced element.
    /// </summary>
    public class EnhancedDocument
    {
        private int _Type;
        private int _ItemID;

        #region Properties
        public int Type { get { return _Type; } set { _Type = value; } }
        public int ItemID { get { return _ItemID; } set { _ItemID = value; } }
        #endregion
        #region Constructors
        public EnhancedDocument() { }
        public EnhancedDocument(int type, int itemID) { Type = type; ItemID = itemID; }
        #endregion

        /// <summary>
        /// Type 1 with ItemID 42 gives "1.ItemID=42".
        /// </summary>
        public override string ToString() { return String.Format("{0}.ItemID={1}", Type, ItemID); }
    }
}

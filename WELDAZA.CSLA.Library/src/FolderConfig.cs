using System;
using System.ComponentModel;
using System.Drawing;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Exposes one folder's Config XML to a property grid. Built from a Folder it is editable; built
    /// from a FolderInfo or from Config text it is read-only. A setting the folder lacks is taken
    /// from its parent folders.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class FolderConfig : ConfigDynamicTypeDescriptor, INotifyPropertyChanged
    {
        private XMLProperties _Xp;
        private Folder _Folder;
        private FolderInfo _FolderInfo;
        internal override bool IsReadOnly { get { return _Folder == null; } }
        [Browsable(false)]
        public bool ParentLookup
        {
            get { return _Xp.ParentLookup; }
            set { _Xp.ParentLookup = value; }
        }
        public FolderConfig(Folder folder)
        {
            _Folder = folder;
            _Xp = new XMLProperties(folder.Config);
            if (folder.ParentID != folder.FolderID) _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        public FolderConfig(FolderInfo folderInfo)
        {
            _FolderInfo = folderInfo;
            _Xp = new XMLProperties(folderInfo.Config);
            if (folderInfo.ParentID != folderInfo.FolderID) _Xp.LookInAncestor += new XMLPropertiesEvent(Xp_LookInAncestor);
            _Xp.ParentLookup = true;
        }
        /// <summary>
        /// From Config text alone: only this text's own values are seen.
        /// </summary>
        public FolderConfig(string xml)
        {
            _Xp = new XMLProperties(xml);
        }
        /// <summary>
        /// The parent folders, nearest first; the top folder is its own parent and ends the walk.
        /// </summary>
        private string Xp_LookInAncestor(object sender, XMLPropertiesArgs args)
        {
            if (!args.AncestorLookup && !ParentLookup) return string.Empty;
            FolderInfo fi = (_Folder != null) ? _Folder.MyFolderInfo : _FolderInfo;
            while (fi != null && fi.ParentID != fi.FolderID)
            {
                fi = fi.MyParent;
                if (fi == null) break;
                string val = fi.FolderConfig.GetValue(args.Group, args.Item);
                if (val != string.Empty) return val;
            }
            return string.Empty;
        }
        public string GetValue(string group, string item)
        {
            return _Xp[group, item];
        }
        public void SetValue(string group, string item, string newvalue)
        {
            _Xp[group, item] = newvalue;
            OnPropertyChanged(group + "_" + item);
        }
        [Browsable(false)]
        public Folder MyFolder { get { return _Folder; } }

        [Category("General")]
        [DisplayName("Name")]
        [Description("Name")]
        public string Name
        {
            get { return (_Folder != null) ? _Folder.Name : (_FolderInfo != null) ? _FolderInfo.Name : null; }
            set { if (_Folder != null) _Folder.Name = value; }
        }
        [Category("General")]
        [DisplayName("Title")]
        [Description("Title")]
        public string Title
        {
            get { return (_Folder != null) ? _Folder.Title : (_FolderInfo != null) ? _FolderInfo.Title : null; }
            set { if (_Folder != null) _Folder.Title = value; }
        }
        /// <summary>
        /// True when no other child of this folder's parent has the name; the parent's child
        /// folders are read again, so folders added since count.
        /// </summary>
        public bool CheckUniqueName(string name)
        {
            if (_Folder == null || _Folder.ParentID == _Folder.FolderID) return true;
            FolderInfo parent = FolderInfo.Get(_Folder.ParentID);
            parent.RefreshChildFolders();
            foreach (FolderInfo sibling in parent.ChildFolders)
                if (sibling.FolderID != _Folder.FolderID && sibling.Name == name) return false;
            return true;
        }
        [Category("Format")]
        [DisplayName("Format")]
        [Description("Format")]
        [TypeConverter(typeof(FormatList))]
        public string FormatSelection
        {
            get
            {
                if (_Folder != null && _Folder.MyFormat != null) return _Folder.MyFormat.FullName;
                if (_FolderInfo != null && _FolderInfo.MyFormat != null) return _FolderInfo.MyFormat.FullName;
                return null;
            }
            set { if (_Folder != null) _Folder.MyFormat = FormatList.ToFormat(value); }
        }
        [Category("Format")]
        [DisplayName("Column Layout")]
        [Description("Column Layout")]
        public FormatColumns Format_Columns
        {
            get { return EnumValue<FormatColumns>(_Xp["Format", "Columns"]); }
            set { _Xp["Format", "Columns"] = ((int)value).ToString(); OnPropertyChanged("Format_Columns"); }
        }
        [Category("Defaults")]
        [DisplayName("Background Color")]
        [Description("Background color of the folder in the tree")]
        public Color Default_BkColor
        {
            get
            {
                string s = _Xp["Default", "BkColor"];
                return s == string.Empty ? Color.White : ColorTranslator.FromHtml(s);
            }
            set { _Xp["Default", "BkColor"] = ColorTranslator.ToHtml(value); OnPropertyChanged("Default_BkColor"); }
        }
        /// <summary>
        /// Set on the top folder once the stored RO images have been compressed.
        /// </summary>
        [Browsable(false)]
        public bool Images_zipped
        {
            get { return BoolValue(_Xp["Images", "zipped"]); }
            set { _Xp["Images", "zipped"] = value ? "True" : "False"; OnPropertyChanged("Images_zipped"); }
        }
        [Category("Security")]
        [DisplayName("Group")]
        [Description("Default group of this folder's users")]
        public int Security_Group
        {
            get { return IntValue(_Xp["Security", "Group"]); }
            set { _Xp["Security", "Group"] = value.ToString(); OnPropertyChanged("Security_Group"); }
        }
        [Category("Graphics")]
        [DisplayName("Default File Extension")]
        [Description("Default file extension of RO graphics")]
        public string Graphics_defaultext
        {
            get { return _Xp["Graphics", "defaultext"]; }
            set { _Xp["Graphics", "defaultext"] = value; OnPropertyChanged("Graphics_defaultext"); }
        }
        [Category("Print Settings")]
        [DisplayName("Watermark")]
        [Description("Watermark")]
        public PrintWatermark Print_Watermark
        {
            get { return EnumValue<PrintWatermark>(_Xp["PrintSettings", "Watermark"]); }
            set { _Xp["PrintSettings", "Watermark"] = ((int)value).ToString(); OnPropertyChanged("Print_Watermark"); }
        }
        [Category("Print Settings")]
        [DisplayName("Disable Automatic Duplexing")]
        [Description("Disable Automatic Duplexing")]
        public bool Print_DisableDuplex
        {
            get { return BoolValue(_Xp["PrintSettings", "disableduplex"]); }
            set { _Xp["PrintSettings", "disableduplex"] = value ? "True" : "False"; OnPropertyChanged("Print_DisableDuplex"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar")]
        [Description("Change Bar Use")]
        public PrintChangeBar Print_ChangeBar
        {
            get { return EnumValue<PrintChangeBar>(_Xp["PrintSettings", "ChangeBar"]); }
            set { _Xp["PrintSettings", "ChangeBar"] = ((int)value).ToString(); OnPropertyChanged("Print_ChangeBar"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar Location")]
        [Description("Change Bar Location")]
        public PrintChangeBarLoc Print_ChangeBarLoc
        {
            get { return EnumValue<PrintChangeBarLoc>(_Xp["PrintSettings", "ChangeBarLoc"]); }
            set { _Xp["PrintSettings", "ChangeBarLoc"] = ((int)value).ToString(); OnPropertyChanged("Print_ChangeBarLoc"); }
        }
        [Category("Print Settings")]
        [DisplayName("Change Bar Text")]
        [Description("Change Bar Text")]
        public PrintChangeBarText Print_ChangeBarText
        {
            get { return EnumValue<PrintChangeBarText>(_Xp["PrintSettings", "ChangeBarText"]); }
            set { _Xp["PrintSettings", "ChangeBarText"] = ((int)value).ToString(); OnPropertyChanged("Print_ChangeBarText"); }
        }
        [Category("Print Settings")]
        [DisplayName("User Change Bar Message1")]
        [Description("User Change Bar Message1")]
        public string Print_UserCBMess1
        {
            get { return _Xp["PrintSettings", "usercbmess1"]; }
            set { _Xp["PrintSettings", "usercbmess1"] = value; OnPropertyChanged("Print_UserCBMess1"); }
        }
        [Category("Print Settings")]
        [DisplayName("User Change Bar Message2")]
        [Description("User Change Bar Message2")]
        public string Print_UserCBMess2
        {
            get { return _Xp["PrintSettings", "usercbmess2"]; }
            set { _Xp["PrintSettings", "usercbmess2"] = value; OnPropertyChanged("Print_UserCBMess2"); }
        }
        [Category("System Print")]
        [DisplayName("Pen Width")]
        [Description("Pen Width")]
        public int SysPrint_StrokeWidth
        {
            get { return IntValue(_Xp["SystemPrint", "StrokeWidth"]); }
            set { _Xp["SystemPrint", "StrokeWidth"] = value.ToString(); OnPropertyChanged("SysPrint_StrokeWidth"); }
        }
        [Category("System Print")]
        [DisplayName("Bold Pen Width")]
        [Description("Bold Pen Width")]
        public int SysPrint_StrokeWidthBold
        {
            get { return IntValue(_Xp["SystemPrint", "StrokeWidthBold"]); }
            set { _Xp["SystemPrint", "StrokeWidthBold"] = value.ToString(); OnPropertyChanged("SysPrint_StrokeWidthBold"); }
        }
        [Category("System Print")]
        [DisplayName("Underline Width")]
        [Description("Underline Width")]
        public int SysPrint_UWidth
        {
            get { return IntValue(_Xp["SystemPrint", "UnderlineWidth"]); }
            set { _Xp["SystemPrint", "UnderlineWidth"] = value.ToString(); OnPropertyChanged("SysPrint_UWidth"); }
        }
        [Category("System Print")]
        [DisplayName("Vertical Offset")]
        [Description("Vertical Offset")]
        public int SysPrint_VOffset
        {
            get { return IntValue(_Xp["SystemPrint", "VerticalOffset"]); }
            set { _Xp["SystemPrint", "VerticalOffset"] = value.ToString(); OnPropertyChanged("SysPrint_VOffset"); }
        }
        public override string ToString()
        {
            // A config with no settings returns an empty string rather than an empty root element.
            string s = _Xp.ToString();
            if (s == "<Config/>" || s == "<Config></Config>") return string.Empty;
            return s;
        }
    }
}

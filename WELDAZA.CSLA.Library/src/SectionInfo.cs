using System;
using System.Data.SqlClient;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Section type business object (read only root object).
    /// </summary>
    [Serializable()]
    public class SectionInfo : ItemInfo, IVEDrillDownReadOnly
    {
        /// <summary>
        /// Not serialized; it is rebuilt on first access through SectionConfig.
        /// </summary>
        [NonSerialized]
        private SectionConfig _SectionConfig;
        /// <summary>
        /// true if this section is a step section that has step C/Os
        /// </summary>
        public bool HasStepCheckOffs
        {
            get
            {
                // Walks every descendant once and caches the answer. RefreshFields does not clear
                // this cache.
                if (!_HasStepCheckOffs.HasValue)
                {
                    _HasStepCheckOffs = GetStepCheckOff(this);
                }
                return _HasStepCheckOffs.Value;
            }
        }

        /// <summary>
        /// True if the section has a checkoff list selected (list only - not column initials) or a step level check off
        /// </summary>
        public bool HasInitials
        {
            get
            {
                SectionConfig SC = this.MyConfig as SectionConfig;
                // A list selection above 1 counts; 0 and 1 do not. Otherwise the result depends on
                // step check-offs.
                int initi = SC.Section_CheckoffListSelection;
                return  (initi > 1   ||   this.HasStepCheckOffs);
            }
        }

        /// <summary>
        /// Depth-first over every part of every item, stopping at the first step whose
        /// Step_CheckOffIndex is above 1. An item with no ContentParts ends its branch.
        /// </summary>
        private static bool GetStepCheckOff(ItemInfo ii)
		{
            if (ii is StepInfo && ((ii as StepInfo).MyConfig as StepConfig).Step_CheckOffIndex > 1)
                return true;
            else if (ii.MyContent.ContentParts != null)
            {
                foreach (PartInfo cpi in ii.MyContent.ContentParts)
                {
                    foreach (ItemInfo lii in cpi.MyItems) 
                        if (GetStepCheckOff(lii))
                            return true;
                }
            }
            return false;
		}

        /// <summary>
        /// Used for formatting section tabs
        /// </summary>
        public override void SetupTags()
        {
            // Tab uses the section-number font and the header uses the section-header font of the
            // active format. CleanText is padded to 20 characters, so "3.2" gets 17 trailing
            // spaces.
            _MyTab = new Tab(ActiveFormat.PlantFormat.FormatData.SectData.SectionNumber.Font);
            string tabNumber = GetSectionTab(false);
            _MyTab.Text = tabNumber;
            _MyTab.CleanText = tabNumber.PadRight(20);
            MyHeader = new MetaTag(ActiveFormat.PlantFormat.FormatData.SectData.SectionHeader.Font);
            // A section gets no header text and no footer.
            MyHeader.Text = null;
            MyFooter = null;
            _TagsSetup = true;
        }

        private string GetSectionTab(bool underline)
        {
            // This is a bail out .  We should not be formatting section tabs for steps.
            // when the bug that allows this is discovered we will need to dig into the 
            // denominator=0 problem.
            if (DisplayNumber == null || DisplayNumber == "" || !IsStepSection)  // caused a nice denominator = 0 exception
                return DisplayNumber;
            else if (MyDocStyle.SpecialStepsFoldout) 
                return DisplayNumber;
            else if (ActiveFormat.PlantFormat.FormatData.SectData.StepSectionData.StepSectionLayoutData.TieTabToLevel)
            {
                // When tabs tie to the level, the number is used as is and is underlined only on
                // request.
                return underline ? "\\ul " + DisplayNumber + "\\ul0 " : DisplayNumber;
            }
            else if (DisplayNumber.LastIndexOf('.') == DisplayNumber.Length - 1)
                return DisplayNumber;
            else
            {
                string retVal = null;
                string mainStep = DisplayNumber != null && DisplayNumber != "" ? DisplayNumber.Substring(0, 1) : null;
                // secNum -1 means the first character plus "."; -2 means the trimmed number as is;
                // anything else builds prefix "." secNum.
                int secNum = GetSectionNum();
                // We are in the beginningNeed to get the beginning of the sectionnumber of the section we are in before we dive down to our children.
                if (secNum == -1)
                {
                    // A leading space is skipped, so " 4" gives "4.".
                    if (mainStep[0]== ' ') 
                        mainStep = DisplayNumber != null && DisplayNumber.TrimStart() != "" ? DisplayNumber.TrimStart().Substring(0, 1) : null;
                    retVal = mainStep + ".";
                }
                else if (secNum == -2) // a non-Numeric subtab - like 1.A
                {
                    if (underline)
                        retVal = "\\ul " + DisplayNumber.Trim() + "\\ul0 ";
                    else
                        retVal = DisplayNumber.Trim();
                }
                else
                {
                    // The prefix is everything before the first ".", so "12.3" gives prefix "12"
                    // and tab "12.3".
                    string pnum = DisplayNumber.IndexOf(".") > -1 ? DisplayNumber.Substring(0, DisplayNumber.IndexOf(".")) : DisplayNumber;
                    if (underline)
                        retVal = "\\ul " + pnum + "." + secNum.ToString() + "\\ul0 ";
                    else
                        retVal = pnum + "." + secNum.ToString();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns the number after the first ".": "3.2" gives 2 and "3." gives 0. Returns -1 for
        /// no ".", a "-" after it as in "3.2-1", a letter-led section ending in ".", or other
        /// non-numbers. Returns -2 for a subtab like "1.A" under parent section "1".
        /// </summary>
        private int GetSectionNum()
        {
            int idx = -1;
            if (DisplayNumber != null && DisplayNumber != "" && (idx = DisplayNumber.IndexOf(".") ) > -1)  // we take a first level only looking at the beginning of the sectionnumber.
            {
                string sstr = idx + 1 < DisplayNumber.Length ? DisplayNumber.Substring(idx + 1) : null; // there is only one . so idx+1 points to the next portion of the sectionnumber.
                if ( IsSection && sstr == null && char.IsLetter(DisplayNumber.TrimStart(),0)) // tabbing doesn't allow non-step non-level step tabbing - its not even a step section.
                    return -1;
                if (sstr != null && sstr.IndexOf('-') >= 0)
                {
                    return -1;
                }
                else if (sstr == null)  // nothing after the . likely level tab.
                    return 0;
                else 
                {
                    int retVal;
                    if (sstr != null && int.TryParse(sstr, out retVal))  
                        return retVal;
                    else
                    {
                        // this must be a non-numeric subtab - like SOP 1.A
                        // need to determine if the parent is also a section
                        if (this.IsSection && this.ActiveParent.IsSection)
                        {
                            // don;t think this will ever get called with parent proc, but just in case
                            string pDisplayNumber = (ActiveParent as SectionInfo).DisplayNumber.Trim();
                            if (this.DisplayNumber.StartsWith(pDisplayNumber)) // if they are related with non numeric formatting.
                                return -2;
                        }
                        return -1;
                    }
                }
            }
            else
                return -1;
        }



        /// <summary>
        /// Determine if this parent has an actual sectionnumber.
        /// </summary>
        /// <returns>true/false if actual sectionnumber</returns>
        public bool TrueSectionNum()
        {
            // False when there is no "." or nothing follows it, as with "3" or "3.". "3.12" gives
            // true and "3.A2" gives false.
            int idx = DisplayNumber.IndexOf(".");
            if (idx < 0 || idx + 1 == DisplayNumber.Length)  // There is no . or the . is the last character
                return false;
            for (int i = idx + 1; i < DisplayNumber.Length - 1 ; i++)
                if (DisplayNumber[i] < '0' || DisplayNumber[i] > '9')
                    return false;
            return true;
        }

        /// <summary>
        /// Get the section header index into header list.
        /// </summary>
        /// <returns>Section header index into header list.</returns>
        public int CheckOffHeadingIndex()
        {
            // Returns -1 when the format has no check-off header list, when its MaxIndex is 0, or
            // when the config is not a SectionConfig. Otherwise the stored selection is returned
            // as is.
            if (ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffHeaderList == null ||
                ActiveFormat.PlantFormat.FormatData.ProcData.CheckOffData.CheckOffHeaderList.MaxIndex == 0)
                return -1;

            SectionConfig SC = MyConfig as SectionConfig;

            if (SC == null ) return -1;

            return SC.Section_CheckoffHeaderSelection;
        }

		/// <summary>
		/// Is this section going to be separately paginated?  And if so it should be put into its own document.
		/// </summary>
		/// <returns>true/false for separately paginated.</returns>
		public bool IsSeparatePagination()
		{
			// Separate is the default. A missing config, or any exception while reading
			// Section_Pagination, also yields Separate.
			WELDAZA.CSLA.Library.SectionConfig.SectionPagination p = WELDAZA.CSLA.Library.SectionConfig.SectionPagination.Separate;

			try
			{
				if (SectionConfig != null)
					p = SectionConfig.Section_Pagination;
			}
			catch (Exception )
			{
				p = WELDAZA.CSLA.Library.SectionConfig.SectionPagination.Separate;
			}

            if (p == WELDAZA.CSLA.Library.SectionConfig.SectionPagination.Separate)
                return true;
            else
                return false;
		}

        /// <summary>
        /// Refreshes fields and any extensions.
        /// </summary>
        /// <param name="tmp">Item we are refreshing values from.</param>
        protected override void RefreshFields(Item tmp)
        {
            base.RefreshFields(tmp);
            ExtensionRefreshFields(tmp);
            // The config is read again, so what the section's properties saved is seen at once.
            _SectionConfig = null;
        }

        private bool? _HasStepCheckOffs = null;

        #region Factory Methods

        private SectionInfo()
        {
        }

        /// <summary>
        /// Used by the procedure tree fetches for child rows whose Type / 10000 is 1.
        /// </summary>
        public SectionInfo(SafeDataReader dr) : base(dr, true) { }

        /// <summary>
        /// Get the ItemInfo from the server.
        /// </summary>
        /// <param name="itemID">ItemID of desired ItemInfo.</param>
        /// <returns>Desired SectionInfo.</returns>
        public static SectionInfo Get(int itemID)
        {
            try
            {
                // Checked in the cache first. The cache may hold other ItemInfo types for this ID,
                // and only a SectionInfo is taken.
                SectionInfo item = GetCachedByPrimaryKey(itemID);
                if (item == null)
                {
                    item =
                      DataPortal.Fetch<SectionInfo>(
                        new ItemInfo.PKCriteria(itemID));
                    AddToCache(item);
                }
                if (item.ErrorMessage == "No Record Found")
                    item = null;
                return item;
            }
            catch (Exception ex)
            {
                throw new DbCslaException("Error on Item.Get", ex);
            }
        }

        /// <summary>
        /// Get the desired itemID from the local cache.
        /// </summary>
        /// <param name="itemID">ItemID of desired object.</param>
        /// <returns>SectionInfo from the cache.</returns>
        protected static SectionInfo GetCachedByPrimaryKey(int itemID)
        {
            // Each ItemID string maps to a list of cached objects. Returns the first SectionInfo
            // in it, or null.
            ConvertListToDictionary();
            string cacheKey = itemID.ToString();
            if (_CacheByPrimaryKey.ContainsKey(cacheKey))
            {
                foreach (ItemInfo obj in _CacheByPrimaryKey[cacheKey])
                    if (obj is SectionInfo)
                        return obj as SectionInfo;
            }
            return null;
        }

        /// <summary>
        /// Take this.ItemID and move it to another parent at the proper sibling location.
        /// </summary>
        /// <param name="pInfo">Parent info to move the section to.</param>
        /// <param name="index">The index to move the section to.</param>
        public void MoveSection(IVEDrillDownReadOnly pInfo, int index)
        {
            MoveItem(pInfo, index);
        }

        #endregion
        /// <summary>
        /// Get the section object from the info object.
        /// </summary>
        /// <returns>Section with itemID of the SectionInfo.</returns>
        public Section Get()
        {
            // The editable Section is stored in _Editable as well as being returned.
            this._Editable = Section.Get(ItemID);
            return (Section)this._Editable;
        }
        /// <summary>
        /// This is the data object for SectionConfig, it is not saved in the database, but this 
        /// object makes it easy to set it.
        /// </summary>
        public SectionConfig SectionConfig
        {
            get
            {
                // Built lazily. Unlike Section.SectionConfig, no PropertyChanged handler is
                // attached here.
                if (_SectionConfig == null) 
                    _SectionConfig = new SectionConfig(this);
                return _SectionConfig;
            }
        }

        /// <summary>
        /// Just so that use do not have to do an adapter than inherits from PartConfig.
        /// </summary>
        public ConfigDynamicTypeDescriptor MyConfig
        {
            get { return this.SectionConfig; }
            set
            {
                // The assigned value is ignored. Setting only drops the cached config, so the next
                // get rebuilds it.
                _SectionConfig = null;
            }
        }
    }
}

/*
 * Lets a user assign the steps of a procedure's original-steps section to one of its foldout
 * sections. Setting MyItemInfo clears the cached main step section and rebuilds both lists:
 * foldout sections go into the list box, and the main section's steps go into the checked list,
 * each checked when its step config already names the selected foldout. Changing the foldout
 * selection rechecks the same steps against the new foldout. The save button writes back only the
 * steps whose assignment changed, storing the foldout's ItemID in each step's config, or 0 to
 * clear it.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WELDAZA.CSLA.Library;
using Jaldalin.Base.Library;

namespace Jaldalin.Controls.Library
{
    public partial class DisplayFoldoutMaint : UserControl
    {
        private DevComponents.DotNetBar.Controls.GroupPanel groupFoldouts;
        private ListBox listBoxFoldouts;
        private DevComponents.DotNetBar.Controls.GroupPanel groupSteps;
        private LabelX lblStepSelect;
        private ButtonX btnSave;
        private PanelEx pnlButtons;
        private CheckedListBox lstCBSteps;
        /// <summary>
        /// Item whose procedure supplies the sections; while it is null, FillInControls does
        /// nothing.
        /// </summary>
        private ItemInfo _MyItemInfo;
        /// <summary>
        /// Cache for MainStepSection, reset to null whenever MyItemInfo changes so the next read
        /// rescans the new procedure.
        /// </summary>
        private SectionInfo _MainStepSection;
        private ItemInfo _firstStep;
        private ItemInfo _lastStep;
        private bool _Initializing;

        public DisplayFoldoutMaint()
        {
            InitializeComponent();
            FillInControls();
        }

        public ItemInfo MyItemInfo
        {
            get { return _MyItemInfo; }
            set
            {
                _MyItemInfo = value;
                // Cleared before refilling so MainStepSection is found again for the new procedure
                // instead of reusing the old one.
                _MainStepSection = null;
                FillInControls();

            }
        }
        private void FillInControls()
        {
            if (MyItemInfo != null)
            {
                // avoid exception due to no sections (or no section of the original steps to assign foldouts in)
                if (MyItemInfo.MyProcedure.Sections == null || MyItemInfo.MyProcedure.Sections.Count == 0 || MainStepSection == null)
                    return;

                _Initializing = true;
                ProcedureInfo pi = MyItemInfo.MyProcedure;
                listBoxFoldouts.Items.Clear();
                lstCBSteps.Items.Clear();

                // The prefix match ignores case, so both "Foldout 1" and "FOLDOUT-A" qualify.
                foreach (SectionInfo si in pi.Sections)
                    if (si.DisplayText.ToUpper().StartsWith("FOLDOUT"))
                        listBoxFoldouts.Items.Add(si);
                // Selecting index 0 raises SelectedIndexChanged, but the step list was just
                // cleared, so that handler finds nothing; FillInSteps then sets the check states.
                if (listBoxFoldouts.Items.Count > 0)
                    listBoxFoldouts.SelectedIndex = 0;
                else
                {
                    // A plain string is added as a placeholder, and the step list is left empty.
                    listBoxFoldouts.Items.Add("No Foldouts Exist");
                    return;
                }
                FillInSteps();
                _Initializing = false;
            }
        }
        private void FillInSteps()
        {
            SectionInfo si = listBoxFoldouts.SelectedItem as SectionInfo;
            // Steps are walked as a chain from Steps[0] through each item's first NextItems entry,
            // so they appear in that sibling order.
            for(ItemInfo item = MainStepSection.Steps != null && MainStepSection.Steps.Count > 0 ? MainStepSection.Steps[0]:null; item != null;
                item = item.NextItem != null && item.NextItems.Count > 0 ? item.NextItems[0] : null )
            {
                StepConfig sc = item.MyConfig as StepConfig;
                if (sc != null)
                {
                    // A step is checked only when it already points at this foldout; a step
                    // assigned to another foldout shows unchecked.
                    if (sc.Step_FloatingFoldout == si.ItemID)
                    {
                        lstCBSteps.Items.Add(item, CheckState.Checked);
                    }
                    else
                        lstCBSteps.Items.Add(item, CheckState.Unchecked);
                }
                else
                    lstCBSteps.Items.Add(item, CheckState.Unchecked);
            }
        }

        public SectionInfo MainStepSection
        {
            get
            {
                if (_MainStepSection == null)
                {
                    // There is no break, so if several sections are marked "Y" the last one wins;
                    // if none is, the result stays null and the scan repeats on the next read.
                    foreach (SectionInfo si in MyItemInfo.MyProcedure.Sections)
                    {
                        SectionConfig sc = si.MyConfig as SectionConfig;
                        if (sc.Section_OriginalSteps == "Y")
                            _MainStepSection = si;
                    }
                }
                return _MainStepSection;
            }
        }

        private void listBoxFoldouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            SectionInfo si = listBoxFoldouts.SelectedItem as SectionInfo;
            int z = 0;
            // z always equals loop, so each step's check state is recomputed from its stored
            // config, discarding unsaved clicks made for the previous foldout.
            for (int loop = 0; loop < lstCBSteps.Items.Count; loop++)
            {
                ItemInfo item = lstCBSteps.Items[loop] as ItemInfo;
                StepConfig sc = item.MyConfig as StepConfig;
                if (sc != null)
                    lstCBSteps.SetItemChecked(z, sc.Step_FloatingFoldout == si.ItemID);
                else
                    lstCBSteps.SetItemChecked(z, false);
                z++;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SectionInfo si = listBoxFoldouts.SelectedItem as SectionInfo;
            int z=0;
            for (int loop = 0; loop < lstCBSteps.Items.Count; loop++)
            {
                bool Change = false;
                ItemInfo item = lstCBSteps.Items[loop] as ItemInfo;
                StepConfig sc = item.MyConfig as StepConfig;
                // A checked step is assigned to this foldout, with a config created if the step
                // has none; a step holding 12 while foldout 7 is selected becomes 7.
                if (lstCBSteps.GetItemChecked(z))
                {
                    // need to update this one
                    if (sc == null || (sc!=null && sc.Step_FloatingFoldout != si.ItemID) )
                    {
                        if (sc == null) sc = new StepConfig(item);
                        sc.Step_FloatingFoldout = si.ItemID;
                        Change=true;
                    }
                }
                else
                {
                    // An unchecked step is cleared only if it points at this foldout; with 12
                    // stored and 7 selected, the step keeps 12.
                    if (sc != null && sc.Step_FloatingFoldout == si.ItemID)
                    {
                        sc.Step_FloatingFoldout = 0;
                        Change=true;
                    }
                }
                z++;
                if (Change)
                {
                    // An editable Item is fetched for the step, its content config is replaced
                    // with the serialized StepConfig and stamped with the time and user, and then
                    // it is saved; the using block disposes it afterwards.
                    using (WELDAZA.CSLA.Library.Item it = item.Get())
                    {
                        it.MyContent.Config = sc.ToString();
                        it.MyContent.DTS = DateTime.Now;
                        it.MyContent.UserID = ObvolorSettings.UserID;
                        it.Save();
                    }
                }
            }
        }
    }
}

/*
 * Keeps a most-recently-used list of items, newest at the front and capped at MaxItems, and
 * converts it to and from a StringCollection of "id~title~tooltip" strings for settings. Adding an
 * item moves any entry with the same ItemID to the front and subscribes to the item's
 * BeforeDelete, so deleting the item removes its entry and raises AfterRemove. Each entry caches
 * its ItemInfo, a menu title taken from the item's path and a tooltip built from its folder chain,
 * and Refresh rebuilds these. Parsing a saved string reloads the item; if the stored title or
 * tooltip no longer matches, the user is asked once whether to keep such entries, and the answer
 * is kept in a static field.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Text;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    public class MostRecentItemList : List<MostRecentItem>
    {
        public event ItemInfoEvent AfterRemove;
        internal void OnAfterRemove(object sender)
        {
            if (AfterRemove != null)
                AfterRemove(sender);
        }

        public int MaxItems
        {
            get { return _MaxItems; }
            set { _MaxItems = value; }
        }
        private int _MaxItems = 10;
        // Any item added to the list is inserted at the front of the list - this is NOT the default List behavior
        // Any 'duplicate' entries are removed - positional item index + ItemInfo
        public MostRecentItem Add(MostRecentItem myMRI)
        {
            // Refresh runs first so every entry's cached ItemInfo, title and tooltip are rebuilt
            // before the list is searched and changed.
            Refresh();
            MostRecentItem found = null;
            // Matching uses ItemID only, and the last match wins.
            foreach (MostRecentItem mri in this)
                if (mri.ItemID == myMRI.ItemID) found = mri;
            if (found != null)
            {
                // Unsubscribing before removal stops the dropped entry's item from later removing
                // the re-added entry through this handler.
                found.MyItemInfo.BeforeDelete -= new ItemInfoEvent(MyItemInfo_BeforeDelete);
                Remove(found);
            }
            Insert(0, myMRI);
            // The oldest entries sit at the end and are trimmed there: with MaxItems 10 and 11
            // entries after the insert, RemoveAt(10) drops the last one. A MaxItems of zero or
            // less means no cap.
            if (MaxItems > 0) while (Count > MaxItems) RemoveAt(MaxItems);
            myMRI.MyItemInfo.BeforeDelete += new ItemInfoEvent(MyItemInfo_BeforeDelete);
            return myMRI;
        }

        public void Refresh()
        {
            foreach (MostRecentItem mri in this) mri.Refresh();
        }

        /// <summary>
        /// Removes the entry whose ItemID matches the item being deleted, then raises AfterRemove
        /// with a null sender even when no entry matched.
        /// </summary>
        private void MyItemInfo_BeforeDelete(object sender)
        {
            ItemInfo ii = sender as ItemInfo;
            if (ii != null)
            {
                MostRecentItem found = null;
                foreach (MostRecentItem mri in this)
                    if (mri.ItemID == ii.ItemID) found = mri;
                if (found != null) Remove(found);
                OnAfterRemove(null);
            }
        }

        // Create a new MRI from the ItemInfo and add it to the list
        public MostRecentItem Add(int itemID)
        {
            ItemInfo myItem = ItemInfo.Get(itemID);
            // A missing item shows a warning and returns null without changing the list.
            if (myItem == null)
            {
                MessageBox.Show("This step no longer exists", "Invalid Most Recent Item", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return Add(new MostRecentItem(myItem));
        }

        // Create a new MRI from the ItemInfo and add it to the list
        public MostRecentItem Add(ItemInfo myItem)
        {
            return Add(new MostRecentItem(myItem));
        }

        // Parse a string into an MRI and add it to the list
        public MostRecentItem Add(string s)
        {
            MostRecentItem mri = MostRecentItem.ParseString(s);
            // ParseString returns null when the item is gone or stale text was rejected, and
            // nothing is added then.
            if (mri != null) Add(mri);
            return mri;
        }

        // Create a new MRI from the IVEDrillDownReadonly interface and add it to the list
        public MostRecentItem Add(IVEDrillDownReadOnly myDrillDown)
        {
            // Only ItemInfo instances, including derived types, are accepted. Any other drill-down
            // object gives null.
            if (typeof(ItemInfo).IsAssignableFrom(myDrillDown.GetType()))
                return Add(new MostRecentItem((ItemInfo)myDrillDown));
            else return null;
        }

        // Static method to build an MRI from a StringCollection
        public static MostRecentItemList GetMRILst(StringCollection list)
        {
            return GetMRILst(list, 10);
        }
        public static MostRecentItemList GetMRILst(StringCollection list, int maxItems)
        {
            MostRecentItemList olist = new MostRecentItemList();
            olist.MaxItems = maxItems;
            if (list != null)
            {
                // Note: The stringcollection data is in oldest to latest order
                for (int index = list.Count - 1; index >= 0; index--)
                {
                    olist.Add(list[index]);
                }
            }
            return olist;
        }

        // Convert the MRI to a StringCollection
        public StringCollection ToSettings()
        {
            // An empty list yields null, not an empty collection.
            if (Count == 0) return null;
            Refresh();
            StringCollection list = new StringCollection();
            foreach (MostRecentItem mri in this)
                list.Add(mri.ToString());
            return list;
        }
    }

    public class MostRecentItem
    {
        public MostRecentItem(ItemInfo myItem)
        {
            MyItemInfo = myItem;
        }

        /// <summary>
        /// The item is not serialized. The getter reloads it from _ItemID when needed.
        /// </summary>
        [NonSerialized]
        private ItemInfo _MyItemInfo;
        public ItemInfo MyItemInfo
        {
            get
            {
                if (_MyItemInfo == null) _MyItemInfo = ItemInfo.Get(_ItemID);
                return _MyItemInfo;
            }
            set
            {
                // Setting the item also sets ItemID and recomputes the title and tooltip, so a
                // null value throws here.
                _ItemID = value.ItemID;
                _MyItemInfo = value; _MenuTitle = GetMenuTitle();
                _ToolTip = GetToolTip(_MyItemInfo);
            }
        }

        internal void Refresh()
        {
            // Assigning through the setter reuses the cached item, or loads it by ID if it is
            // null, and recomputes the title and tooltip.
            MyItemInfo = MyItemInfo;
        }

        private int _ItemID;
        public int ItemID { get { return _ItemID; } set { _ItemID = value; } }

        private string _MenuTitle;
        public string MenuTitle
        {
            get { if (_MenuTitle == null) _MenuTitle = GetMenuTitle(); return _MenuTitle; }
            set { _MenuTitle = value; }
        }
        private string GetMenuTitle() 
        {
			return MyItemInfo.Path;
        }

        private string _ToolTip;
        public string ToolTip { get { if (_ToolTip == null) _ToolTip = GetToolTip(MyItemInfo); return _ToolTip; } 
            set { _ToolTip = value; } 
        }

        private static string GetToolTip(ItemInfo item)
        {
            // The cast assumes the procedure's ActiveParent is a DocVersionInfo, and it throws
            // otherwise.
            DocVersionInfo dv = (DocVersionInfo)item.MyProcedure.ActiveParent;
            StringBuilder sb = new StringBuilder();
            int itemLevel = BuildPath(dv.MyFolder, ref sb);
            return sb.ToString();
        }

        /// <summary>
        /// The root folder, which has no parent, adds nothing. Each other folder is written on its
        /// own line after its ancestors. Every call returns 0, so PadLeft adds no indentation: root
        /// &gt; A &gt; B gives "A\nB\n".
        /// </summary>
        private static int BuildPath(FolderInfo folderInfo, ref StringBuilder sb)
        {
            if (folderInfo.MyParent == null) return 0;
            else
            {
                int tab = BuildPath(folderInfo.MyParent, ref sb);
                sb.Append(string.Format("{0}{1}\n", "".PadLeft(tab * 2), folderInfo.Name));
                return tab;
            }
        }

        public override string ToString()
        {
            // ParseString reads this format back as field 0 the ID, field 1 the title and field 2
            // the tooltip.
            return string.Format("{0}~{1}~{2}", _ItemID, MenuTitle, ToolTip);
        }

        /// <summary>
        /// 0 means the user has not been asked yet, 1 means discard stale entries and 2 means
        /// retain them.
        /// </summary>
        private static int _RetainBadMRIs = 0;
        private static ItemInfo GetCorrectItemInfoType(int itemId)
        {
            // The temporary item only decides which subtype to fetch and is disposed afterwards.
            // The fallback after the block fetches a plain ItemInfo again.
            using (ItemInfo temp = ItemInfo.Get(itemId))
            {
                if (temp == null) return null;
                if (temp.IsProcedure) return ProcedureInfo.Get(itemId);
                if (temp.IsSection) return SectionInfo.Get(itemId);
                if (temp.IsStep) return StepInfo.Get(itemId);
            }
            return ItemInfo.Get(itemId);
        }
        public static MostRecentItem ParseString(string str) 
        {
            string[] fields = str.Split("~".ToCharArray()); 
            // int.Parse throws if the first field is not numeric.
            int itemId = int.Parse(fields[0]);
            ItemInfo item = GetCorrectItemInfoType(itemId);
            if (item == null) return null;
            // A stale title or tooltip drops the entry unless the user chose to retain. A retained
            // entry gets a fresh title and tooltip, because the constructor recomputes them.
            if (fields.Length > 1 && fields[1] != item.Path && !RetainBadMRIs()) return null;
            if (fields.Length > 2 && fields[2] != GetToolTip(item) && !RetainBadMRIs()) return null;
            return new MostRecentItem(item); 
        }

        private static bool RetainBadMRIs()
        {
            // The prompt appears only on the first stale entry, and later calls reuse the stored
            // answer.
            if (_RetainBadMRIs == 0)
            {
                DialogResult result = MessageBox.Show("Do you want to retain old Recently Used Entries?", "Retain Recent Locations", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                _RetainBadMRIs = result == DialogResult.Yes ? 2 : 1;
            }
            return _RetainBadMRIs == 2;
        }
        
    }
}

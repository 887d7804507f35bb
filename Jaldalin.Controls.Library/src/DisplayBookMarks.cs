/*
 * Shows a persisted bookmark list in a list box and lets the user add, remove, clear and open
 * bookmarks. SetupBookMarks must run first: it loads the list from the BookMarks setting and binds
 * it. Every change goes through RefreshBookMarkData, which rebinds the list box, updates the
 * button states and saves the list back to settings. The current item for Set Bookmark comes from
 * MyEditItem, and clicking an entry opens it through MyDisplayTabControl.
 */
using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    public partial class DisplayBookMarks : UserControl
    {
        public DisplayBookMarks()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shared by all handlers and null until SetupBookMarks runs, so AddBookMark or the buttons
        /// fail before setup.
        /// </summary>
        MostRecentItemList _MyBookMarks;
        DisplayTabControl _MyDisplayTabControl;
        public DisplayTabControl MyDisplayTabControl
        {
            get { return _MyDisplayTabControl; }
            set
            {
                if (value == null) return;
                _MyDisplayTabControl = value;
            }
        }

        EditItem _MyEditItem;
        public EditItem MyEditItem
        {
            get { return _MyEditItem; }
            set
            {
                if (value == null) return;
                // Returns early when the new item has the same ItemID as the current one, so
                // _MyEditItem keeps its earlier value.
                if (_CurItemInfo!=null && _CurItemInfo.ItemID == value.MyItemInfo.ItemID) return;
                _MyEditItem = value;
                _CurItemInfo = MyEditItem.MyItemInfo;
            }
        }

        ItemInfo _CurItemInfo=null;
        bool _Initalizing = false;

        public void SetupBookMarks()
        {
            // Loading only once keeps later calls from replacing the list and attaching
            // AfterRemove again.
            if (_MyBookMarks == null)
            {
                _MyBookMarks = MostRecentItemList.GetMRILst(Jaldalin.Controls.Library.Properties.Settings.Default.BookMarks, 0);
                _MyBookMarks.AfterRemove += new ItemInfoEvent(_MyBookMarks_AfterRemove);
            }
            lbxBookMarks.SelectedValueChanged += new EventHandler(lbxBookMarks_SelectedValueChanged);
            RefreshBookMarkData();
        }

        void  _MyBookMarks_AfterRemove(object sender)
        {
            RefreshBookMarkData();
        }

        private void RefreshBookMarkData()
        {
            // Without first clearing DataSource, assigning the same list object again would not
            // reload the items.
            lbxBookMarks.DataSource = null;
            // Mono's binding keeps the list's last position, which a remove or clear leaves past its end.
            lbxBookMarks.BindingContext = new BindingContext();
            lbxBookMarks.DisplayMember = "MenuTitle";
            lbxBookMarks.DataSource = _MyBookMarks;
            btnClrBookMrks.Enabled = lbxBookMarks.Items.Count > 0;
            // Uses whatever selection the new binding leaves, so Remove starts disabled after an
            // empty rebind.
            btnRmvCurBookMrk.Enabled = lbxBookMarks.SelectedIndex > -1;
            SaveBookMarks();
        }

        private void SaveBookMarks()
        {
            // Writes the whole list back after each change, so bookmarks persist across runs.
            Jaldalin.Controls.Library.Properties.Settings.Default.BookMarks = _MyBookMarks.ToSettings();
            Jaldalin.Controls.Library.Properties.Settings.Default.Save();
        }

        void lbxBookMarks_SelectedValueChanged(object sender, EventArgs e)
        {
            btnRmvCurBookMrk.Enabled = lbxBookMarks.SelectedIndex >= 0;
        }

        public void AddBookMark(ItemInfo itm)
        {
            _MyBookMarks.Add(itm);
            RefreshBookMarkData();
        }

        private void btnSetBookMrk_Click(object sender, EventArgs e)
        {
            if (_CurItemInfo == null)
            {
                MessageBox.Show("Cannot set a bookmark on this item.");
                return;
            }
            _MyBookMarks.Add(_CurItemInfo);
            RefreshBookMarkData();
        }

        private void btnRmvCurBookMrk_Click(object sender, EventArgs e)
        {
            // The list box is bound straight to _MyBookMarks, so SelectedIndex is also the
            // position in that list.
            _MyBookMarks.RemoveAt(lbxBookMarks.SelectedIndex);
            RefreshBookMarkData();
        }

        private void btnClrBookMrks_Click(object sender, EventArgs e)
        {
            _MyBookMarks.Clear();
            RefreshBookMarkData();
        }

        private void lbxBookMarks_Click(object sender, EventArgs e)
        {
            // SelectedValue returns the bound item itself because no ValueMember is set.
            MostRecentItem mri = lbxBookMarks.SelectedValue as MostRecentItem;
            if (mri != null)
                MyDisplayTabControl.OpenItem(mri.MyItemInfo);
        }
    }
}

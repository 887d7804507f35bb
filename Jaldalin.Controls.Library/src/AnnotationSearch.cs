/*
 * Lets the user pick an annotation type from a drop-down and lists that type's annotations below
 * it. Choosing a result makes it the current annotation in the linked AnnotationDetails and opens
 * its item in the tab control. SetupAnnotationSearch must run before any result is chosen, because
 * the selection handler uses the details and tab control it stores. Hovering over a result shows
 * that item's path as a tooltip.
 */
using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
    public partial class AnnotationSearch : UserControl
    {
        private AnnotationDetails _AnnotationDetails = null;
        private DisplayTabControl _TabControl;
        /// <summary>
        /// Stays true while the results list is rebound, so that selection changes raised by the
        /// rebinding are ignored.
        /// </summary>
        private bool _LoadingList = false;
        public bool LoadingList
        {
            get { return _LoadingList; }
            set { _LoadingList = value; }
        }
        /// <summary>
        /// -1 means no row is recorded, so the next hovered row always sets the tooltip.
        /// </summary>
        private int LastResultsMouseOverIndex = -1;

        public AnnotationSearch()
        {
            InitializeComponent();
        }

        private void cbAnnoType_SelectedValueChanged(object sender, EventArgs e)
        {
            UpdateAnnotationSearchResults();
        }

        private void lbResults_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!_LoadingList)
            {
                _AnnotationDetails.CurrentAnnotation = lbResults.SelectedValue as AnnotationInfo;
                if (_AnnotationDetails.CurrentAnnotation != null)
                    _TabControl.OpenItem(_AnnotationDetails.CurrentAnnotation.MyItem);
                _AnnotationDetails.FindCurrentAnnotation();                
            }
        }

        private void lbResults_MouseMove(object sender, MouseEventArgs e)
        {
            int i = lbResults.IndexFromPoint(e.Location);
            // The tooltip is only reset when the pointer moves onto a different row.
            if (i != -1 && i != LastResultsMouseOverIndex)
            {
                AnnotationInfo item = lbResults.Items[i] as AnnotationInfo;
                toolTip1.SetToolTip(lbResults, item.MyItem.Path);
                LastResultsMouseOverIndex = i;
            }
        }

        public void SetupAnnotationSearch(AnnotationDetails annotationDetails, DisplayTabControl tc)
        {
            _AnnotationDetails = annotationDetails;
            cbAnnoType.DisplayMember = "Name";
            cbAnnoType.DataSource = AnnotationTypeInfoList.Get();
            lbResults.MouseMove += new MouseEventHandler(lbResults_MouseMove);
            _TabControl = tc;
        }

        public void UpdateAnnotationSearchResults()
        {
            AnnotationTypeInfo annoType = cbAnnoType.SelectedValue as AnnotationTypeInfo;
            _LoadingList = true;
            lbResults.DisplayMember = "SearchText";
            lbResults.DataSource = annoType.AnnotationTypeAnnotations;
            // Clears the selection after binding, so no annotation counts as chosen until the user
            // picks one.
            lbResults.SelectedIndex = -1;
            LastResultsMouseOverIndex = -1;
            _LoadingList = false;
        }
    }
}

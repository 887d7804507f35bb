// Contains the page data layout for creating the Page VG images for PDF and HTML
// output

namespace VG
{
    /// <summary>
    /// Page object contains page layout structure for a graphic object.
    /// </summary>
    public class Page
    {
        private bool _Portrait = true;
        private float _LeftMargin = 0;
        private float _TopMargin = 0;
        private float _RightMargin = 0;
        private float _BottomMargin = 0;

        /// <summary>
        /// publicly available page information
        /// </summary>
        public bool Portrait
        {
            get
            {
                return _Portrait;
            }
            set
            {
                _Portrait = value;
            }
        }
        /// <summary>
        /// In landscape mode the left margin is also used as the base from which x coordinates are
        /// subtracted, so the drawing rotates.
        /// </summary>
        public float LeftMargin
        {
            get
            {
                return _LeftMargin;
            }
            set
            {
                _LeftMargin = value;
            }
        }
        public float TopMargin
        {
            get
            {
                return _TopMargin;
            }
            set
            {
                _TopMargin = value;
            }
        }
        public float RightMargin
        {
            get
            {
                return _RightMargin;
            }
            set
            {
                _RightMargin = value;
            }
        }
        public float BottomMargin
        {
            get
            {
                return _BottomMargin;
            }
            set
            {
                _BottomMargin = value;
            }
        }



        /// <summary>
        /// Create a Page structure
        /// </summary>
        /// <param name="portrait"></param>
        /// <param name="leftMargin"></param>
        /// <param name="topMargin"></param>
        /// <param name="rightMargin"></param>
        /// <param name="bottomMargin"></param>
        public Page(bool portrait, float leftMargin, float topMargin, float rightMargin, float bottomMargin)
        {
            _Portrait = portrait;
            _LeftMargin = leftMargin;
            _TopMargin = topMargin;
            _RightMargin = rightMargin;
            _BottomMargin = bottomMargin;
        }

        /// <summary>
        /// Create a Page structure
        /// </summary>
        /// <param name="portrait"></param>
        /// <param name="leftMargin"></param>
        /// <param name="topMargin"></param>
        public Page(bool portrait, float leftMargin, float topMargin)
        {
            _Portrait = portrait;
            _LeftMargin = leftMargin;
            _TopMargin = topMargin;
        }

    }
}

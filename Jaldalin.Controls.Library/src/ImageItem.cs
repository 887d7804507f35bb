/*
 * Displays and edits one image step inside a step panel. The picture can come from stored image
 * bytes, a clipboard paste, a chosen file, or an RO figure whose link text sits in a hidden
 * StepRTB. The constructors and RefreshDisplay decode the stored bytes, decompressing them when
 * the image config records a data size. They size the picture box from the config's point size or
 * from the image's own size, scaled by DPI/72. User changes (paste, file load, SizeImage resize,
 * RO insert) set IsDirty and the _pastedNew or _newSize fields, which SaveContents later reads to
 * write either the image bytes and config, or the RO link text and step config, through an
 * editable Item. AddImageIfNeeded is static and stores an image on a new item before any ImageItem
 * exists for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Csla;
using Csla.Data;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;
using DS = DevComponents.DotNetBar;
using Image = System.Drawing.Image;


namespace Jaldalin.Controls.Library
{
    /// <summary>
    /// An EditItem with no editable text: most text, find, tab and expand members return fixed
    /// values or do nothing, and the visible content is the picture box placed at (7,5) inside the
    /// control.
    /// </summary>
    public class ImageItem : EditItem
    {
        /// <summary>
        /// Static, so it is shared by every ImageItem. The control is this many pixels wider than
        /// its picture box; for example, a 400-pixel picture gives a 418-pixel item.
        /// </summary>
        static int _ImageMargin = 18;
        /// <summary>
        /// Name stored with the image. Its extension picks the encoding in imageToByteArray and
        /// decides whether TIFF/BMP compression is tried; the name "paste.jpg" marks clipboard
        /// images.
        /// </summary>
        string FileName = null;
        public enum E_ImageSource { None, Clipboard, File, RoFigure };
        /// <summary>
        /// Chooses the save path in SaveContents: File or Clipboard save image bytes, RoFigure
        /// saves the hidden RTB text, and None saves nothing.
        /// </summary>
        E_ImageSource InsType = E_ImageSource.None;
        /// <summary>
        /// Set by paste, file load, resize and RO edits; SaveContents returns at once while it is
        /// false and clears it after saving.
        /// </summary>
        bool _IsDirty = false;
        private StepRTB _MyStepRTB;
        private PictureBox _MyPictureBox;
        private Label lblTab;
        public override StepRTB MyStepRTB { get { return _MyStepRTB; } }

        /// <summary>
        /// Stored config size converted to screen pixels; for example, 144 points at 96 DPI gives
        /// 144*96/72 = 192.
        /// </summary>
        int _origCfgHt = 0;           // ori configured height
        int _origCfgWd = 0;           // ori configured width

        /// <summary>
        /// When true, SetWidthsAndHeights ignores the stored config size and SaveImage starts from
        /// a fresh ImageConfig.
        /// </summary>
        bool _pastedNew = false;      // true if clipboard paste or file open new image
        /// <summary>
        /// Pixel size the user gave in SizeImage; zero means no pending resize. SaveImage resets
        /// both to zero after a successful save.
        /// </summary>
        int _newSizeWd = 0;           // machine current wd changed by user
        int _newSizeHt = 0;

        /// <summary>
        /// Width the table layout reserves: the picture plus the shared margin.
        /// </summary>
        public override int TableWidth { get { return _MyPictureBox.Width + ImageMargin; } }
        /// <summary>
        /// Item positions are measured from the tab label's left edge, so the getter adds
        /// lblTab.Left and the setter subtracts it; with the label at 0 both equal the control's
        /// own Left.
        /// </summary>
        public override int ItemLeft
        {
            get { return this.Left + lblTab.Left; } // to handle back color mouseover
            set { this.Left = value - lblTab.Left; }
        }

        public override Point ItemLocation // to handle back color mouseover
        {
            get { return new Point(this.Location.X + lblTab.Left, this.Location.Y); }
            set { this.Location = new Point(value.X - lblTab.Left, value.Y); }
        }

        /// <summary>
        /// Setter example: value 400, margin 18 and label left 0 give Width 418, which matches
        /// TableWidth for a 400-pixel picture.
        /// </summary>
        public override int ItemWidth { get { return this.Width - lblTab.Left; } set { this.Width = ImageMargin + value + lblTab.Left; } }

        /// <summary>
        /// The getter reads the picture box, but the setter sizes the whole control from the
        /// label's left and width rather than from the margin.
        /// </summary>
        public override int ContentWidth { get { return _MyPictureBox.Width; } set { this.Width = value + lblTab.Left + lblTab.Width; } }
        /// <summary>
        /// Border thickness is how much the picture box's outer width exceeds its client width;
        /// with the default PictureBox border style it is zero.
        /// </summary>
        public override int BorderWidth { get { return _MyPictureBox.Width - _MyPictureBox.ClientRectangle.Width; } }
        public override Point ContentLocation { get { return new Point(this.Location.X + _MyPictureBox.Left, this.Location.Y); } set { this.Location = new Point(value.X - _MyPictureBox.Left, value.Y); } }
        public override int ContentLeft { get { return this.Left + _MyPictureBox.Left; } }
        /// <summary>
        /// Placement depends on ItemWidth, so any size change must happen before this is called;
        /// the constructors call it only after the picture has been sized.
        /// </summary>
        public override void AdjustTableWidthAndLocation()
        {
            // Height is based on the _MyPictureBox height
            this.Width = this.Width;

            this.Height = this.Height;

            ItemLocation = TableLocation(MyStepSectionLayoutData, ItemWidth);
        }
        //Image Annotations Tool Tip
        public override void SetToolTip(string tip)
        {
            //get the SuperTooltip
            DS.SuperTooltipInfo sinfo = new DS.SuperTooltipInfo("", "", tip, null, null, DS.eTooltipColor.System);
            //set the minimum tooltip size to 24x24 but with a width to display the text
            _MyToolTip.MinimumTooltipSize = new Size(0, 24);
            //tool tips stay active 3 secs
            _MyToolTip.TooltipDuration = 3;
            //make the supertoolTip display
            _MyToolTip.SetSuperTooltip(MyPictureBox, sinfo);

        }

        //Refresh
        public override void RefreshContent()
        {
            // Recolors, reloads the stored image and turns CanExpand off, in that order;
            // RefreshDisplay returns early when the content has no image record, leaving the
            // current picture.
            IdentifyMe(false);
            RefreshDisplay(false);
            SetExpandAndExpander(MyItemInfo);
        }
        //Refresh the ordinal
        public override void RefreshOrdinal()
        {
            TabFormat = null;
        }
        //Do nothing if image resized
        public override void HandleResize()
        {
            //Do Nothing For Image
        }

        //Has no text so does nothing
        public override void MatchExpanded()
        {
            //Cannot Match Expanded on an image
        }
        //Places the focus on the picture box of the image
        public override void ItemSelect()
        {
            // Disposing is checked so focus is not given to a control being torn down; that
            // attempt is logged with the item ID instead, and scrolling runs either way.
            if (!_MyPictureBox.Disposing)
            {
                _MyPictureBox.Focus();
            }
            else EditItem._MyLog.WarnFormat("Attempt to give Focus to Disposed Object {0}", this.MyID);

            //wait until Focus is set for ctrl+F5 before scrolling to this item
            ScrollToCenter();
        }
        //Focus to item and highlight
        public override void ItemShow()
        {
            _MyPictureBox.Focus();

            //make sure that this active item is visible on the screen
            ScrollToCenter();
        }
        //Give active color
        public override void SetActive()
        {
            this.BackColor = MyStepPanel.ActiveColor;
        }
        public override void SetText()
        {
            // The method name is pushed and popped as a pair, so the two calls must stay balanced
            // around any early return added here.
            LastMethodsPush("SetText");
            if (MyItemInfo != null)
                IdentifyMe(false);
            LastMethodsPop();
        }

        public override void SetExpandAndExpander(ItemInfo itemInfo)
        {
            // CanExpand ignores writes and always reads false.
            CanExpand = false;
        }
        public override void SaveCurrentAndContents()
        {
            SaveContents();
        }
        //Refresh the display
        public override void RefreshDisplay(bool activeMode)
        {
            // Content with no image record, such as an RO figure, keeps whatever the picture box
            // already shows.
            if (MyItemInfo.MyContent.MyImage == null) return;
            FileName = MyItemInfo.MyContent.MyImage.FileName;
            // Only the name "paste.jpg", in any letter case, marks a clipboard image; every other
            // name counts as a file.
            InsType = FileName.ToUpper() == "PASTE.JPG" ? E_ImageSource.Clipboard : E_ImageSource.File;
            // Decodes through byteArrayToImage, which decompresses first when the config records a
            // data size.
            Image img = byteArrayToImage(MyItemInfo.MyContent.MyImage.Data);
            MyPictureBox.Image = img;
            MyPictureBox.Visible = true;
            ImageConfig cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
            // A zero Image_Height means no size was configured, and the _origCfg fields keep their
            // earlier values. Example: 144 x 108 points at 96 DPI become 192 x 144 pixels.
            if (cfg != null && cfg.Image_Height != 0)
            {
                _origCfgWd = cfg.Image_Width * MyStepPanel.DPI / 72;
                _origCfgHt = cfg.Image_Height * MyStepPanel.DPI / 72;
            }
            // Applies the configured size, or the image's own size when none is set or a new image
            // was pasted.
            SetWidthsAndHeights(img);
            // Re-enables the ribbon's buttons and menus now that a picture is shown.
            MyStepPanel.MyStepTabPanel.MyStepTabRibbon.SetButtonAndMenuEnabling(true);
        }
        public override void ToggleEditView(E_ViewMode vwMode)
        {
            // No rich text box, so nothing to toggle
        }
        //Gets Image Tab Number/Does not set it
        public override string TabFormat
        {
            // Always null, and the setter ignores its value, so RefreshOrdinal and RefreshTab,
            // which assign null, change nothing for an image.
            get { return null; }
            set { }
        }
        //Determines if image is expanded
        public override bool Expanded
        {
            // Reads as always expanded and ignores writes, so an image never toggles between
            // expanded and collapsed.
            get { return true; }
            set { }
        }
        //Determines if image can be expanded
        public override bool CanExpand
        {
            get { return false; }
            set { }
        }
        //Sets the image tab left
        public override int TabLeft
        {
            // The tab label is hidden, but its Left still offsets ItemLeft, ItemLocation and
            // ItemWidth, so changing it moves the item.
            get { return lblTab.Left; }
            set { lblTab.Left = value; }
        }
        //Determines the images tab font
        public override Font TabFont
        {
            // Taken from the hidden StepRTB; assignments are ignored.
            get { return MyStepRTB.Font; }
            set { }
        }
        //The tab text 
        public override string TabText
        {
            get { return lblTab.Text; }
        }
        //gets the location of the tab
        public override Point TabLocation
        {
            get { return lblTab.Location; }
        }
        //Method that gets the Content Font
        //Images have no font - this does noting
        public override Font ContentFont
        {
            get { return MyStepRTB.Font; }
            set { }
        }
        //Gets the top of the picture box
        public override float ContentTop
        {
            // Measured inside this control, so it is 5 with the layout built in
            // InitializeComponent.
            get { return MyPictureBox.Top; }
        }
        /// <summary>
        /// Images hold no searchable text, so replace returns OK without changing or prompting and
        /// find reports no match.
        /// </summary>
        public override DialogResult ReplaceText(string rpltxt, string fndstr, bool caseSensitive, bool matchWholeWord, bool reverse, bool prompt, IWin32Window fndrpldlg)
        {
            return DialogResult.OK;
        }
        //Used to find text
        public override bool FindText(string str, bool caseSensitive, bool matchWholeWord, bool reverse)
        {
            return false;
        }
        public override void PositionToEnd()
        {
        }
        public override void PositionToStart()
        {
        }
        //Gets the selected text from the find/replace functionality
        public override string SelectedTextForFind
        {
            get
            {
                return null;
            }
        }
        //Does nothing Image has no text
        public override bool SpellCheckNext()
        {
            // Returns true without checking anything.
            return true;
        }
        //Controls whether the image is empty
        public override bool Empty
        {
            // Empty means no picture is loaded. The setter does not read the assigned value, so
            // any assignment, true or false, clears the picture.
            get
            {
                return MyPictureBox.Image == null;
            }
            set
            {
                MyPictureBox.Image = null;
            }
        }
        //Resets the tab number
        public override void RefreshTab()
        {
            TabFormat = null;
        }
        //Sets up the header for the editor
        public override void SetupHeader(ItemInfo itemInfo)
        {
            //Image has no text - therefore header has no meaning
            //Nothing to do here
        }
        //Image has no text - therefore nothing is shown
        public override void ShowExpanded()
        {
            // No expansion for Images, so do nothing
        }
        //Picture box - that is where the image goes for display
        public PictureBox MyPictureBox
        {
            get { return _MyPictureBox; }
        }
        //Sets the image margin
        public static int ImageMargin
        {
            get { return _ImageMargin; }
            set { _ImageMargin = value; }
        }

        public bool IsDirty { get { return _IsDirty; } set { _IsDirty = value; } }

        /// <summary>
        /// Designer constructor: it builds the child controls only, and no item, panel or handlers
        /// are attached.
        /// </summary>
        public ImageItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens an existing item. SetupEditItem runs first so that MyStepPanel, needed for DPI, is
        /// set before sizing. Stored bytes are shown as a picture; otherwise the content is treated
        /// as an RO figure whose link text HandleRoImage resolves.
        /// </summary>
        public ImageItem(ItemInfo itemInfo, StepPanel myStepPanel, EditItem myParentEditItem, ChildRelation myChildRelation, bool expand)
        {

            InitializeComponent();

            MyItemInfo = itemInfo;
            SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, null, false);

            // Both the image record and its bytes must exist for the picture path.
            if (MyItemInfo.MyContent.MyImage != null && MyItemInfo.MyContent.MyImage.Data != null)
            {
                FileName = MyItemInfo.MyContent.MyImage.FileName;
                InsType = FileName.ToUpper() == "PASTE.JPG" ? E_ImageSource.Clipboard : E_ImageSource.File;
                Image img = byteArrayToImage(MyItemInfo.MyContent.MyImage.Data);
                MyPictureBox.Image = img;
                MyPictureBox.Visible = true;
                ImageConfig cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
                if (cfg != null && cfg.Image_Height != 0)
                {
                    _origCfgWd = cfg.Image_Width * MyStepPanel.DPI / 72;
                    _origCfgHt = cfg.Image_Height * MyStepPanel.DPI / 72;
                }
                SetWidthsAndHeights(img);
            }
            else
            {
                HandleRoImage(); // method refreshes RTB
                // Keeps the formatted low-level text as the RTB's original, so SaveContents can
                // later compare and save RO link edits.
                DisplayText dt = new DisplayText(MyItemInfo, E_EditPrintMode.Format, E_ViewMode.Edit, false,
                E_FieldToEdit.LowLevelData, true, null, null, false);
                MyStepRTB.OrigDisplayText = dt;
                InsType = E_ImageSource.RoFigure;
            }
            // Placement runs after sizing, and handlers are attached last so events raised during
            // setup do not reach this item.
            AdjustTableWidthAndLocation();

            AddEventHandlers();

            MyStepRTB.RemoveEventHandlers();    // StepRTB was used to SaveLLData for RO Figures
            MyStepRTB.Visible = false;
        }
        /// <summary>
        /// Takes pixel sizes and sets Zoom so the image scales to fit. The control grows by the
        /// margin in width and by 10 pixels in height; for example, 300 x 200 gives a 318 x 210
        /// control.
        /// </summary>
        public void SizeImage(int wd, int ht)
        {
            // this is called when user does Format Load Step Properties & resizes the picture with the mouse
            MyPictureBox.Width = wd;    // if not divisible by DPI/72 file with have a wiggly look
            MyPictureBox.Height = ht;
            MyPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.Width = MyPictureBox.Width + ImageMargin;
            this.Height = MyPictureBox.Height + 10;
            // The new size is kept in pixels; SaveContents and SaveImage turn it into points.
            _newSizeWd = wd;
            _newSizeHt = ht;
          // Items whose menu name (or type, when there is no menu name) contains "AER" keep their
          // position; all others are re-placed for the new width.
          if(!(MyItemInfo.FormatStepData.StepEditData.TypeMenu.MenuItem ?? MyItemInfo.FormatStepData.Type).ToUpper().Contains("AER"))
            ItemLocation = TableLocation(MyStepSectionLayoutData, ItemWidth);
            IsDirty = true;         // User must manually do F3/Save otherwise the NEW size will be lost
        }

        /// <summary>
        /// Sizes the picture box and the control. By default, image pixels are treated as points: a
        /// 300 x 150 image at 96 DPI gives 400 x 200, and integer division truncates, so 301*96/72
        /// gives 401. A stored config height overrides this unless _pastedNew is set.
        /// </summary>
        private void SetWidthsAndHeights(Image img)
        {
            // default to machine size
            int wd = (img.Width * MyStepPanel.DPI / 72);
            int ht = (img.Height * MyStepPanel.DPI / 72);

            // check for ImageConfig data of ACTUAL configured size
            if (MyItemInfo.MyContent.MyImage != null)
            {
                ImageConfig imgCfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
                if (!_pastedNew && imgCfg != null && imgCfg.Image_Height != 0)
                {
                    // because pasted images have the ImgConfig data of their ORIGINAL size
                    wd = (imgCfg.Image_Width * MyStepPanel.DPI / 72);
                    ht = (imgCfg.Image_Height * MyStepPanel.DPI / 72);
                }
            }
            // The control gets 10 pixels of height below the picture, and Zoom keeps the aspect
            // ratio inside the box.
            MyPictureBox.Visible = true;
            MyPictureBox.Width = wd;
            MyPictureBox.Height = ht;
            MyPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.Width = MyPictureBox.Width + ImageMargin;
            this.Height = MyPictureBox.Height + 10;
        }

        /// <summary>
        /// Inserts a new item. Stored bytes are shown as usual, and content text containing "RO" in
        /// any case is treated as an RO figure. Otherwise insType decides whether to open a file
        /// dialog, read the clipboard, or only prepare the RTB text.
        /// </summary>
        public ImageItem(ItemInfo itemInfo, StepPanel myStepPanel, EditItem myParentEditItem, ChildRelation myChildRelation, bool expand, EditItem nextEditItem, E_ImageSource insType)
        {
            InitializeComponent();

            MyItemInfo = itemInfo;

            if (MyItemInfo.MyContent.MyImage != null && MyItemInfo.MyContent.MyImage.Data != null)
            {
                // SetupEditItem runs in every branch before anything reads MyStepPanel.
                SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, nextEditItem, false);

                FileName = MyItemInfo.MyContent.MyImage.FileName;
                InsType = FileName.ToUpper() == "PASTE.JPG" ? E_ImageSource.Clipboard : E_ImageSource.File;
                Image img = byteArrayToImage(MyItemInfo.MyContent.MyImage.Data);
                MyPictureBox.Image = img;
                MyPictureBox.Visible = true;
                ImageConfig cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
                if (cfg != null && cfg.Image_Height != 0)
                {
                    _origCfgWd = cfg.Image_Width * MyStepPanel.DPI / 72;
                    _origCfgHt = cfg.Image_Height * MyStepPanel.DPI / 72;
                }
                SetWidthsAndHeights(img);
            }
            else
            {
                // Any text containing the letters RO, in any case, takes this branch.
                if (MyItemInfo.MyContent.Text != null && MyItemInfo.MyContent.Text.ToUpper().Contains("RO"))
                {
                    SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, nextEditItem, false);
                    HandleRoImage(); // method refreshes RTB
                    DisplayText dt = new DisplayText(MyItemInfo, E_EditPrintMode.Format, E_ViewMode.Edit, false,
                    E_FieldToEdit.LowLevelData, true, null, null, false);
                    MyStepRTB.OrigDisplayText = dt;
                    InsType = E_ImageSource.RoFigure;
                }
                else
                {
                    InsType = insType;
                    FileName = null;

                    SetupEditItem(itemInfo, myStepPanel, myParentEditItem, myChildRelation, expand, nextEditItem, false);
                    // need to see ImageConfig BEFORE data exists!
                    MyPictureBox.Width = 100;
                    MyPictureBox.Height = 100;
                    this.Width = 100 + ImageMargin;
                    this.Height = 100;

                    if (insType == E_ImageSource.File)
                    {
                        // On success the dialog loads, sizes and marks the image dirty; on cancel
                        // the placeholder stays and nothing is saved.
                        ImageFileDialog();
                    }
                    else if (insType == E_ImageSource.Clipboard)
                    {
                        Image img = Clipboard.GetImage();
                        if (img != null)    // We've already tested for this before calling constructor
                        {
                            MyPictureBox.Image = img;
                            SetWidthsAndHeights(img);

                            string ext = GetImageFormatExtension(img);
                            // The name marks the image as pasted for RefreshDisplay and selects
                            // JPEG encoding on save.
                            FileName = "paste." + ext;
                            IsDirty = true;
                        }
                    }
                    else
                    {
                        // For None or RoFigure requests, only the RTB's original text is prepared.
                        DisplayText dt = new DisplayText(MyItemInfo, E_EditPrintMode.Format, E_ViewMode.Edit, false,
                        E_FieldToEdit.LowLevelData, true, null, null, false);
                        MyStepRTB.OrigDisplayText = dt;
                    }
                }
            }

            AdjustTableWidthAndLocation();

            this.Controls.Add(_MyPictureBox);

            AddEventHandlers();

            MyStepRTB.RemoveEventHandlers();    // StepRTB was used to SaveLLData for RO Figures
            MyStepRTB.Visible = false;
        }

        /// <summary>
        /// Lets the user pick a file. A file that fails to load shows a message and leaves the
        /// picture, name and dirty flag unchanged. The full path becomes FileName, so its extension
        /// drives the encoding on save.
        /// </summary>
        private void ImageFileDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "c:\\";
            openFileDialog.Filter = "Image files (*.jpg;*.tif;*.bmp;*.png)|*.jpg;*.tif;*.bmp;*.png|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 0;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Image img = Image.FromFile(openFileDialog.FileName);
                    if (img != null)
                    {
                        FileName = openFileDialog.FileName;
                        MyPictureBox.Image = img;
                        SetWidthsAndHeights(img);
                        IsDirty = true;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not create image, check file type.", "Error on Image File Selection");
                }
            }
        }

        /// <summary>
        /// Returns "jpg" for every image; the img argument is not read.
        /// </summary>
        private static string GetImageFormatExtension(Image img)
        {
            //Tested on arbitrary paste of copied image, always jpg when created in Paint
            string ext = "jpg";
            return ext;
        }

        /// <summary>
        /// Resolves the RO figure linked in the content text. It gets the RO lookup from the
        /// procedure's first document version association and extracts a key from the link text.
        /// The newline-separated value it looks up supplies parts 0, 2 and 3, read as file name,
        /// hex line count and hex width, and the result is then displayed.
        /// </summary>
        public void HandleRoImage()
        {
            string imageText = null;
            ProcedureInfo proc = MyItemInfo.MyProcedure;
            DocVersionInfo dvi = proc.MyDocVersion;
            ROFstInfo rofst = dvi.DocVersionAssociations[0].MyROFst;
            ROFSTLookup lookup = rofst.GetROFSTLookup(dvi);
            // Escaped hyphens are turned into plain hyphens before matching.
            string linkInfoText = MyItemInfo.MyContent.Text.Replace("\\u8209?", "-");
            // When the text holds more than one [END> marker, it is cut at the first "\v " after
            // the first marker, so only the first link is parsed.
            int endIndex = linkInfoText.IndexOf("[END>");
            if (endIndex > 0)
            {
                int nextEndIndex = linkInfoText.IndexOf("[END>", endIndex + 3);
                if (nextEndIndex > -1)
                {
                    linkInfoText = linkInfoText.Substring(0, linkInfoText.IndexOf("\\v ", endIndex + 3));
                }
            }
            // Remaining "\v " markers are removed so the link pattern sees one continuous string.
            linkInfoText = linkInfoText.Replace("\\v ", "");
            // Group 3 holds everything after "#Link:", the letters that follow it and a colon; for
            // "a#Link:Xy:p q r", group 3 is "p q r" and the second token is "q".
            Match match = Regex.Match(linkInfoText, "(.*)[#]Link:([A-Za-z]*):(.*)");
            string vals = null;
            if (match.Length > 0)
            {
                // This branch slices the last 16 characters into 8-, 4- and 4-character fields
                // placed after the remaining text.
                if (match.Groups.Count < 4)
                {
                    vals = string.Format("{0}\n{1}\n{2}n{3}",
                        linkInfoText.Substring(0, linkInfoText.Length - 16),
                        linkInfoText.Substring(linkInfoText.Length - 16, 8),
                        linkInfoText.Substring(linkInfoText.Length - 8, 4),
                        linkInfoText.Substring(linkInfoText.Length - 4, 4));
                    vals = vals.Replace("\\u8209?", "-").Replace("\\u9586?", "\\");
                }
                else
                {
                    // The second space-separated token of group 3 is looked up; if that gives null
                    // or "?", the first 12 characters of the token are tried instead.
                    string[] subs = match.Groups[3].Value.Split(" ".ToCharArray());
                    vals = lookup.GetRoValue(subs[1]);
                    if (vals == null || vals == "?") vals = lookup.GetRoValue(subs[1].Substring(0, 12));
                }
            }
            GC.Collect();
            // A null or "?" value means nothing was resolved, so the picture is left as it is.
            if (vals != null && vals != "?")
            {
                string imageFileName = null;
                string[] parts = vals.Split("\n".ToCharArray());
                // The fields are hex: parts[3] "28" is 40, multiplied by CharsToTwips for the
                // width, and parts[2] "A" is 10 lines, giving a height of 120.
                int width = (int)(int.Parse(parts[3], System.Globalization.NumberStyles.AllowHexSpecifier) * MyItemInfo.FormatStepData.Font.CharsToTwips);
                int lines = int.Parse(parts[2], System.Globalization.NumberStyles.AllowHexSpecifier);
                int height = lines * 12;
                try
                {
                    imageFileName = parts[0];
                    // The image is looked up first by ROFst id and file name, then through the
                    // ROFst itself; imageText stays null if neither finds it.
                    ROImageInfo roImage = ROImageInfo.GetByROFstID_FileName(rofst.ROFstID, parts[0]);
                    if (roImage != null) imageText = vals;
                    else
                    {
                        roImage = rofst.GetROImageByFilename(parts[0], MyItemInfo);
                        if (roImage != null) imageText = vals;
                    }
                    AddROImageToScreen(width, height, imageText);
                }
                catch (Exception)
                {
                    // Any failure in lookup or display shows the file name taken from the value.
                    string msg = string.Format("Could not display image {0}.", imageFileName);
                    MessageBox.Show(msg);
                }
            }
        }

        /// <summary>
        /// Abort callback for GetThumbnailImage; returning false means thumbnail creation is never
        /// cancelled.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Draws the RO image: it finds the image by file name, decompresses the stored bytes to
        /// the recorded size, decodes them and puts a scaled thumbnail in the picture box.
        /// </summary>
        public void AddROImageToScreen(int w, int h, string imageText)
        {
            string[] vals = imageText.Split("\n".ToCharArray());
            ItemInfo procItem = MyItemInfo.MyProcedure;
            DocVersionInfo dvi = procItem.ActiveParent as DocVersionInfo;
            ROFstInfo rofst = dvi.DocVersionAssociations[0].MyROFst;
            ROImageInfo roImage = ROImageInfo.GetByROFstID_FileName(rofst.ROFstID, vals[0]);
            if (roImage == null) roImage = rofst.GetROImageByFilename(vals[0], MyItemInfo);
            if (roImage != null)
            {
                Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                ROImageConfig rc = new ROImageConfig(roImage);
                // Image_Size is the length passed to Decompress.
                int size = Convert.ToInt32(rc.Image_Size);
                byte[] content = roImage.Content;
                byte[] decompressed = ROImageInfo.Decompress(content, size);
                MemoryStream ms = new MemoryStream(decompressed);
                Image img = Image.FromStream(ms);
                StepConfig sc = new StepConfig(MyItemInfo as StepInfo);
                SizeF imgSize;
                // With no stored step size, the image's size in inches is fitted into w x h with
                // its aspect ratio kept. Example: 600 x 300 pixels at 100 DPI is 6 x 3 inches;
                // with w 1440 and h 120, the scale is min(240, 40) = 40, giving 240 x 120.
                if (sc.Step_ImageHeight == 0)
                {
                    imgSize = new SizeF(img.Width / img.HorizontalResolution, img.Height / img.VerticalResolution);
                    float scale = Math.Min(w / imgSize.Width, h / imgSize.Height);
                    imgSize.Width *= scale;
                    imgSize.Height *= scale;
                }
                else
                {
                    // Otherwise the size SaveContents stored in points is used directly.
                    imgSize = new SizeF(sc.Step_ImageWidth, sc.Step_ImageHeight);
                }
                // The thumbnail, not the source image, is shown and sized by SetWidthsAndHeights.
                Image thumbnail = img.GetThumbnailImage((int)imgSize.Width, (int)imgSize.Height, myCallback, IntPtr.Zero);
                MyPictureBox.Image = thumbnail;
                SetWidthsAndHeights(thumbnail);
            }
        }

        /// <summary>
        /// Ignored while the panel is changing its displayed item, so focus moves during that
        /// switch do not reselect this image.
        /// </summary>
        private void ImageItem_Enter(object sender, EventArgs e)
        {
            if (MyStepPanel.DisplayItemChanging) return;
            SetMenu("OpenContextMenu");
            MyStepPanel.SelectedEditItem = this;
        }

        /// <summary>
        /// Wires content, focus, click, keyboard, resize and mouse events for the control and its
        /// picture box, plus the hidden RTB's RO insert and save events; each item constructor
        /// calls it once, at the end.
        /// </summary>
        private void AddEventHandlers()
        {
            MyItemInfo.MyContent.Changed += new ContentInfoEvent(MyContent_Changed);
            this.Enter += new EventHandler(ImageItem_Enter);
            MyPictureBox.Enter += new EventHandler(ImageItem_Enter);
            this.Click += new EventHandler(ImageItem_Click);
            MyPictureBox.Click += new EventHandler(ImageItem_Click);
            MyPictureBox.PreviewKeyDown += new PreviewKeyDownEventHandler(ImageItem_PreviewKeyDown);
            MyPictureBox.KeyDown += new KeyEventHandler(ImageItem_KeyDown);
            MyStepRTB.RoInsert += new StepRTBRoEvent(MyStepRTB_RoInsert);
            MyStepRTB.DoSaveContents += new StepRTBEvent(MyStepRTB_DoSaveContents);
            MyPictureBox.Resize += new EventHandler(MyPictureBox_Resize);
            MyPictureBox.MouseDown += new MouseEventHandler(MyPictureBox_MouseDown);
        }

        void MyPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button shows the image context menu.
            SetMenu("OpenContextMenu");
        }

        void MyPictureBox_Resize(object sender, EventArgs e)
        {
            // Keeps the control 7 pixels taller than the picture's bottom edge; with top 5 and
            // height 100 that is 112. The check avoids a redundant Height assignment.
            if (this.Height != _MyPictureBox.Height + _MyPictureBox.Top + 7)
            {
                LastMethodsPush(string.Format("MyPictureBox_Resize {0}", _MyPictureBox.Height));
                this.Height = _MyPictureBox.Height + _MyPictureBox.Top + 7;
                LastMethodsPop();
            }
        }

        /// <summary>
        /// Mirror of AddEventHandlers; it removes each handler subscribed there.
        /// </summary>
        private void RemoveEventHandlers()
        {
            MyItemInfo.MyContent.Changed -= new ContentInfoEvent(MyContent_Changed);
            this.Enter -= new EventHandler(ImageItem_Enter);
            MyPictureBox.Enter -= new EventHandler(ImageItem_Enter);
            this.Click -= new EventHandler(ImageItem_Click);
            MyPictureBox.Click -= new EventHandler(ImageItem_Click);
            MyPictureBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(ImageItem_PreviewKeyDown);
            MyPictureBox.KeyDown -= new KeyEventHandler(ImageItem_KeyDown);
            MyStepRTB.RoInsert -= new StepRTBRoEvent(MyStepRTB_RoInsert);
            MyStepRTB.DoSaveContents -= new StepRTBEvent(MyStepRTB_DoSaveContents);
            MyPictureBox.Resize -= new EventHandler(MyPictureBox_Resize);
            MyPictureBox.MouseDown -= new MouseEventHandler(MyPictureBox_MouseDown);
        }

        private void ImageItem_Click(object sender, EventArgs e)
        {
            // Same guard as ImageItem_Enter, but no context menu is set.
            if (MyStepPanel.DisplayItemChanging) return;
            MyStepPanel.SelectedEditItem = this;
        }

        private void ImageItem_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only Up and Down are handled, moving to the neighboring item; the picture box has no
            // cursor, so position (0,0) is passed.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    MyStepPanel.CursorMovement(this, new Point(0, 0), E_ArrowKeys.Up);
                    break;
                case Keys.Down:
                    MyStepPanel.CursorMovement(this, new Point(0, 0), E_ArrowKeys.Down);
                    break;
            }
        }

        private void ImageItem_KeyDown(object sender, KeyEventArgs e)
        {

            // Only Ctrl+V is acted on; every other key passes through unhandled.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.V:
                        // In View mode (read-only), Ctrl+V is swallowed without pasting.
                        if (MyStepPanel.VwMode == E_ViewMode.View)
                        {
                            e.Handled = true;
                            return;
                        }
                        // An RO figure has no stored image record, so pasting is refused here
                        // instead of replacing the link.
                        if (InsType == E_ImageSource.RoFigure && MyItemInfo.MyContent.MyImage == null)
                        {
                            MessageBox.Show("Cannot replace an existing RO figure/image. Use the Step Properties panel/RO tab.", "Warning, no paste/replace for RO images.");
                            e.Handled = true;
                            return;
                        }
                        PasteImage();
                        e.Handled = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Pastes the clipboard picture. With an existing stored image, only Yes at the prompt
        /// replaces it; No and Cancel keep it. With no stored image, content used by an RO is
        /// refused, and anything else is replaced without asking.
        /// </summary>
        public void PasteImage()
        {
            bool replace = false;
            Image img = Clipboard.GetImage();
            if (img == null)
            {
                MessageBox.Show(this, "The clipboard does not contain image data.", "Cannot paste.", MessageBoxButtons.OK);
            }
            else
            {
                if (MyItemInfo.MyContent.MyImage != null)
                {
                    if (img != null)
                        if (MessageBox.Show(this, "Do you want to replace the existing image?", "Confirm Image Replace", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            replace = true;
                        }
                }
                else
                {
                    if (MyItemInfo.MyContent.ContentRoUsageCount > 0 && img != null)
                    {
                        MessageBox.Show("Cannot replace an existing RO figure/image. Use the Step Properties panel/RO tab.", "Warning, no paste/replace for RO images.");
                        return;
                    }
                    if (img != null) replace = true;
                }
                if (replace)
                {
                    // Marks the paste as new, so sizing uses the image's own dimensions and
                    // SaveImage writes a fresh config.
                    IsDirty = true;
                    _pastedNew = true;
                    MyPictureBox.Image = img;
                    SetWidthsAndHeights(img);
                    string ext = GetImageFormatExtension(img);
                    FileName = "paste." + ext;
                }
            }
        }

        private void MyStepRTB_RoInsert(object sender, StepRTBRoEventArgs args)
        {
            int loc = MyStepRTB.SelectionStart + args.ValText.Length;
            // An RO was inserted into the hidden RTB: the item becomes an RO figure, the link text
            // is written in, and the figure is redrawn from it.
            IsDirty = true;
            InsType = E_ImageSource.RoFigure;
            MyStepRTB.UpdateStepRtb(args.LinkText, args.ValText);
            HandleRoImage();
        }

        private void MyStepRTB_DoSaveContents(object sender, EventArgs args)
        {
            // Forces a save even if nothing else marked the item dirty, then redraws the figure.
            IsDirty = true;
            InsType = E_ImageSource.RoFigure;
            SaveCurrentAndContents();
            HandleRoImage();
        }

        private void SetMenu(string contentMenu)
        {
            // null clears the ribbon context menu, "OpenContextMenu" shows the image menu, and any
            // other value does nothing.
            if (contentMenu == null)
                MyStepPanel.MyStepTabPanel.MyStepTabRibbon.ClearContextMenu();
            else if (contentMenu == "OpenContextMenu")
                MyStepPanel.MyStepTabPanel.MyStepTabRibbon.SetContextMenuImage(this);
        }

        public override void SetFocus()
        {
            MyPictureBox.Focus();
        }
        public override void SaveContents()
        {
            // The RTB is hidden on every call, even when nothing is saved.
            MyStepRTB.Visible = false;
            if (!_IsDirty)
                return;

            // File and Clipboard images save bytes and RO figures save link text; None saves
            // nothing but still clears the dirty flag below.
            if (InsType != E_ImageSource.None && InsType != E_ImageSource.RoFigure)
            {
                SaveImage();
            }
            else if (InsType == E_ImageSource.RoFigure)
            {
                DisplayText dt = new DisplayText(MyItemInfo, E_EditPrintMode.Format, E_ViewMode.Edit, false,
                E_FieldToEdit.LowLevelData, true, null, null, false);
                // The original text is created here only when no constructor has set one.
                if (MyStepRTB.OrigDisplayText == null)
                {
                    MyStepRTB.OrigDisplayText = dt;
                }
                // An empty RTB gets the content's starting text, so Save has something to write.
                if (MyStepRTB.Text == "")
                {
                    MyStepRTB.AddRtfText(dt.StartText);
                }
                if (MyStepRTB.OrigDisplayText.Save(MyStepRTB) && _newSizeHt != 0)
                { // only save IF new image was loaded although formerly this could always update the ImageConfig for old files
                    StepConfig sc = new StepConfig(MyItemInfo as StepInfo);
                    // Converts pixels back to points; for example, 200 / (96/72) = 150, and the
                    // cast truncates any fraction.
                    sc.Step_ImageWidth = (int)(_newSizeWd / (MyStepPanel.DPI / 72f));
                    sc.Step_ImageHeight = (int)(_newSizeHt / (MyStepPanel.DPI / 72f));
                    // The config is written through an editable Item, which is disposed after
                    // saving.
                    using (Item item = MyItemInfo.Get())
                    {
                        item.MyContent.Config = sc.ToString();  // this causes a record WRITE even if data did not change!!
                        item.Save();
                    }
                }
            }

            IsDirty = false;
        }
        /// <summary>
        /// Writes the picture to the item's image record. It encodes by FileName's extension,
        /// compresses TIFF/BMP when that is smaller, updates the config, stamps time and user,
        /// saves, then sets change-bar data. Any exception shows a message and keeps the pending
        /// size.
        /// </summary>
        public void SaveImage()
        {
            try
            {
                byte[] imageBArr;
                int ogb;
                bool isCompressed;
                ImageConfig cfg;
                using (Item item = MyItemInfo.Get())
                {
                    imageBArr = imageToByteArray(MyPictureBox.Image, FileName);
                    // An unsupported extension has already shown a message, so nothing is written.
                    if (imageBArr == null)
                        return;

                    // ogb keeps the uncompressed length, which the config must hold so
                    // byteArrayToImage can decompress the bytes.
                    ogb = imageBArr.Length;
                    isCompressed = false;
                    if (FileName.ToUpper().EndsWith(".TIFF") || FileName.ToUpper().EndsWith(".TIF") || FileName.ToUpper().EndsWith(".BMP"))
                    {   // COMPRESS only useful data for images
                        byte[] imageCompArr = ROImageInfo.Compress(imageBArr);
                        // Compressed bytes are kept only if strictly smaller; otherwise the raw
                        // bytes are stored and no data size is recorded.
                        if (ogb > imageCompArr.Length)
                        {
                            imageBArr = imageCompArr;
                            isCompressed = true;
                        }
                    }

                    /* scenarios
                     * new image is pasted (or loaded), updates need sizes
                     * instance was pasted and NOT yet saved then ICfg isn't necc.
                     */

                    cfg = null;
                    // A newly pasted or loaded image starts from a fresh config, which holds the
                    // data size only when compressed. Width, height and data size of the previous
                    // image are dropped, so the new image displays at its own size (or the size
                    // the user gave it, set below) and its bytes are read as they were stored.
                    if (_pastedNew)
                    {   // at least need to set size 
                        cfg = new ImageConfig();
                        if (isCompressed) cfg.Image_DataSize = ogb;
                        item.MyContent.MyImage.Config = cfg.ToString();
                    }
                    if (_newSizeHt != 0)
                    { 
                        if (MyItemInfo.MyContent.MyImage == null && cfg == null) cfg = new ImageConfig();
                        else if (cfg == null) cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
                        // Adding 0.51 rounds to the nearest point: 201 / (96/72) = 150.75 gives
                        // 151, while 200 gives 150.
                        cfg.Image_Width = (int)(0.51f + _newSizeWd / (MyStepPanel.DPI / 72f));
                        cfg.Image_Height = (int)(0.51f + _newSizeHt / (MyStepPanel.DPI / 72f));
                        if (isCompressed)
                            cfg.Image_DataSize = ogb;
                        item.MyContent.MyImage.Config = cfg.ToString();
                    }
                    else
                        if (isCompressed)
                    {
                        // With no resize but compressed bytes, the existing config is kept and
                        // only its data size is updated.
                        if (MyItemInfo.MyContent.MyImage == null && cfg == null) cfg = new ImageConfig();
                        else if (cfg == null) cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
                        cfg.Image_DataSize = ogb;
                        item.MyContent.MyImage.Config = cfg.ToString();
                    }

                    // Bytes, name, type and timestamps are set on the editable item and saved
                    // together.
                    item.MyContent.MyImage.Data = imageBArr;
                    item.MyContent.MyImage.FileName = FileName;
                    item.MyContent.MyImage.ImageType = 1;
                    item.MyContent.MyImage.DTS = DateTime.Now;
                    item.MyContent.MyImage.UserID = ObvolorSettings.UserID;
                    item.MyContent.DTS = DateTime.Now;
                    item.MyContent.UserID = ObvolorSettings.UserID;
                    item.Save();
                }

                StepConfig stcfg = MyItemInfo.MyConfig as StepConfig;
                // A change id is recorded only when the format enables change ids and the edit is
                // not flagged as editorial.
                if (MyItemInfo.ActiveFormat.PlantFormat.FormatData.ProcData.ChangeBarData.ChangeIds &&    // don't create Unapproved Chg Bar CHANGES unless flag (other than "0") is available
                    !MyStepPanel.MyStepTabPanel.MyDisplayTabControl.EditorialChange)
                {
                    if (stcfg == null) stcfg = new StepConfig();
                    stcfg.Step_ChangeID = MyStepPanel.MyStepTabPanel.MyDisplayTabControl.ChgId;
                }
                if (stcfg != null)
                stcfg.Step_CBOverride = null;     // User had to manually Do this if they really wanted it
                // Clears the hidden RTB's undo history after the save.
                MyStepRTB.ClearUndo();
            }
            catch (Exception)
            {
                MessageBox.Show("The image could not be saved.", "Image Save", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // Reached only on success; the pending size is cleared so the next save does not
            // reapply it.
            _newSizeHt = 0; _newSizeWd = 0;
        }

        public static byte[] imageToByteArray(Image imageIn, string fname)
        {
            // The format comes from the extension after the last dot, upper-cased. A name without
            // a dot uses the whole name. An unlisted extension shows a message and returns null,
            // which callers treat as nothing to save.
            string ext = fname.Substring(fname.LastIndexOf(".") + 1).ToUpper();
            // Gif is only the initial value, and every case that reaches the save sets fmt itself.
            System.Drawing.Imaging.ImageFormat fmt = System.Drawing.Imaging.ImageFormat.Gif;
            switch (ext)
            {
                case "JPG":
                case "JPEG":
                    fmt = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
                case "TIFF":
                case "TIF":
                    fmt = System.Drawing.Imaging.ImageFormat.Tiff;
                    break;
                case "WMF":
                    fmt = System.Drawing.Imaging.ImageFormat.Wmf;
                    break;
                case "BMP":
                    fmt = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
                case "EMF":
                    fmt = System.Drawing.Imaging.ImageFormat.Emf;
                    break;
                case "GIF":
                    fmt = System.Drawing.Imaging.ImageFormat.Gif;
                    break;
                case "ICO":
                    fmt = System.Drawing.Imaging.ImageFormat.Icon;
                    break;
                case "PNG":
                    fmt = System.Drawing.Imaging.ImageFormat.Png;
                    break;
                default:
                    MessageBox.Show("Invalid File Type");
                    return null;
            }
            // Encodes into a fresh stream in the chosen format and returns the stream's whole
            // contents.
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, fmt);
            return ms.ToArray();
        }
        //Convert byte array to image
        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            // The config is read from this item's stored image, not from the bytes passed in; a
            // positive data size means the bytes are compressed and gives their original length.
            ImageConfig cfg = new ImageConfig(MyItemInfo.MyContent.MyImage);
            if (cfg.Image_DataSize > 0) byteArrayIn = ROImageInfo.Decompress(byteArrayIn, cfg.Image_DataSize);
            MemoryStream ms2 = new MemoryStream(byteArrayIn);
            // The stream is not disposed here, because an image decoded with Image.FromStream
            // needs its stream to stay open while the image is in use.
            Image returnImage = Image.FromStream(ms2);
            return returnImage;
        }

        /// <summary>
        /// Fills a newly created item's image record before any ImageItem is built for it. It
        /// offers the clipboard image (Yes) or a file dialog (No, or an empty clipboard), then
        /// encodes, optionally compresses and saves the image. Cancelling the dialog returns
        /// quietly.
        /// </summary>
        public static void AddImageIfNeeded(ItemInfo newItemInfo)
        {
            string fname = null;

            Image img = Clipboard.GetImage();
            if (img != null)
            {
                DialogResult resp = MessageBox.Show("Clipboard has an image, use this (select Yes) or select a file (select No)?", "Insert Image Before/After", MessageBoxButtons.YesNo);
                string ext;
                if (resp == DialogResult.Yes)
                {
                    ext = GetImageFormatExtension(img);
                    fname = "paste." + ext;
                }
                else img = null;
            }
            if (img == null)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "Image files (*.jpg;*.tif;*.bmp;*.png)|*.jpg;*.tif;*.bmp;*.png|All files (*.*)|*.*";
                openFileDialog.FilterIndex = 0;
                openFileDialog.RestoreDirectory = true;

                DialogResult resp = openFileDialog.ShowDialog();
                if (resp == DialogResult.OK)
                {
                    try
                    {
                        img = Image.FromFile(openFileDialog.FileName);
                    }
                    catch (Exception)
                    {
                        img = null;
                    }
                    if (img != null) fname = openFileDialog.FileName;
                }
                // fname stays null when the dialog was not confirmed or the file failed to load; a
                // message appears for any dialog result other than Cancel.
                if (fname == null)
                {
                    if (resp != DialogResult.Cancel)
                    {
                        string msg = string.Format("Could not display image {0}.", openFileDialog.FileName);
                        MessageBox.Show(msg);
                    }
                    return;
                }
            }
            byte[] imageBArr = imageToByteArray(img, fname);
            if (imageBArr == null)
                return;
            int ogb = imageBArr.Length;
            bool isCompressed = false;
            if (fname.ToUpper().EndsWith(".TIFF") || fname.ToUpper().EndsWith(".TIF") || fname.ToUpper().EndsWith(".BMP"))
            {
                byte[] imageCompArr = ROImageInfo.Compress(imageBArr);
                if (ogb > imageCompArr.Length)
                {
                    imageBArr = imageCompArr;
                    isCompressed = true;
                }
            }
            // Unlike SaveImage, no width or height is stored here, so the image first displays at
            // its own size.
            using (Item item = newItemInfo.Get())
            {
                ImageConfig icfg = null;
                if (isCompressed)
                {
                    icfg = new ImageConfig();
                    icfg.Image_DataSize = ogb;
                    item.MyContent.MyImage.Config = icfg.ToString();
                }
                item.MyContent.MyImage.Data = imageBArr;
                item.MyContent.MyImage.FileName = fname;
                item.MyContent.MyImage.ImageType = 1;
                item.MyContent.MyImage.DTS = DateTime.Now;
                item.MyContent.MyImage.UserID = ObvolorSettings.UserID;
                item.MyContent.DTS = DateTime.Now;
                item.MyContent.UserID = ObvolorSettings.UserID;
                item.Save();
            }
        }

        public override void IdentifyMe(bool highlight)
        {
            // Gray marks a highlight. Otherwise, focus on the picture or the control shows the
            // active color; failing that, annotations select the annotation color over the panel
            // color.
            if (highlight) this.BackColor = Color.Gray;
            else {if (MyPictureBox.Focused || this.Focused)this.BackColor = MyStepPanel.ActiveColor;
            else
                this.BackColor = MyItemInfo.ItemAnnotationCount == 0 ? MyStepPanel.PanelColor : MyStepPanel.AnnotationColor;
            }
        }

        /// <summary>
        /// Child items are disposed before the base control, and the Changed handlers on the item's
        /// content and the procedure's content are detached last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _BeingDisposed = true;
            DisposeOfChildren(MyAfterEditItems);
            DisposeOfChildren(MyBeforeEditItems);
            DisposeOfChildren(MyRNOEditItems);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            MyItemInfo.MyContent.Changed -= new ContentInfoEvent(MyContent_Changed);
            MyItemInfo.MyProcedure.MyContent.Changed -= new ContentInfoEvent(MyContent_Changed); // only used for RO images
        }

        private void DisposeOfChildren(List<EditItem> children)
        {
            // A null child list is skipped, and each child in a non-null list is disposed in
            // order.
            if (children == null) return;
            foreach (EditItem ei in children)
                ei.Dispose();
            children = null;
        }
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private DevComponents.DotNetBar.SuperTooltip _MyToolTip;

        /// <summary>
        /// Builds the hidden StepRTB (placed at y -20 and set to edit low-level data), the hidden
        /// tab label and the picture box at (7,5). It also sets a default picture tooltip, which
        /// SetToolTip later replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._MyPictureBox = new System.Windows.Forms.PictureBox();
            this._MyStepRTB = new Jaldalin.Controls.Library.StepRTB(this.components);
          
            _MyStepRTB.Location = new Point(0, -20);
            this.lblTab = new System.Windows.Forms.Label();
         
            _MyToolTip = new DevComponents.DotNetBar.SuperTooltip();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.SuspendLayout();
            // 
            // _MyToolTip
            // 
            this._MyToolTip.SetSuperTooltip(this._MyPictureBox, new DevComponents.DotNetBar.SuperTooltipInfo("Figure", "", "The image size can be adjusted from the Tags tab on the Step Properties panel",
                null, null, DevComponents.DotNetBar.eTooltipColor.Office2007Blue, true, true, new System.Drawing.Size(150, 80)));

            // 
            // _MyPictureBox
            // 
            this._MyPictureBox.Location = new System.Drawing.Point(7, 5);
            this._MyPictureBox.Name = "_MyPictureBox";
          
            // 
            // lblTab
            // 
            this.lblTab.BackColor = System.Drawing.Color.Transparent;
            this.lblTab.Location = new System.Drawing.Point(0, 0);
            this.lblTab.Name = "lblTab";
            this.lblTab.Size = new System.Drawing.Size(61, 23);
            this.lblTab.TabIndex = 3;
            this.lblTab.Visible = false;
            //
            // _MyStepRTB
            //
            _MyStepRTB.Visible = false;
            _MyStepRTB.FieldToEdit = E_FieldToEdit.LowLevelData;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
                this.Controls.Add(this._MyStepRTB);      
                this.Controls.Add(this._MyPictureBox);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ImageItem";
            this.Size = new System.Drawing.Size(419, 25);
         
            this.ResumeLayout(false);
        }
    }
}

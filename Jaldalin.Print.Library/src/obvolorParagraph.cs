using System;
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jaldalin.Base.Library;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Print.Library
{
    /// <summary>
    /// An item of a step section laid out for print: its tab, its text (RTF through
    /// Rtf2iTextSharp), its table or figure, the cautions and notes above it (boxed when the format gives
    /// them a box), its RNOs in the right column and its substeps below. Offsets are in points
    /// from the top of the section's first page; ToPdf places them on pages, starting a new page
    /// when an item no longer fits above the bottom margin.
    /// </summary>
    public class obvolorParagraph : obvolorPrintObject
    {
        private static string _Prefix = string.Empty;
        public static string Prefix { get { return _Prefix; } set { _Prefix = value; } }
        private ItemInfo _MyItemInfo;
        public ItemInfo MyItemInfo { get { return _MyItemInfo; } set { _MyItemInfo = value; } }
        private obvolorTab _MyTab;
        public obvolorTab MyTab { get { return _MyTab; } set { _MyTab = value; } }
        private obvolorBox _MyBox;
        public obvolorBox MyBox { get { return _MyBox; } set { _MyBox = value; } }
        private obvolorTable _MyGrid;
        public obvolorTable MyGrid { get { return _MyGrid; } set { _MyGrid = value; } }
        private List<obvolorParagraph> _ChildrenAbove = new List<obvolorParagraph>();
        public List<obvolorParagraph> ChildrenAbove { get { return _ChildrenAbove; } }
        private List<obvolorParagraph> _ChildrenRight = new List<obvolorParagraph>();
        public List<obvolorParagraph> ChildrenRight { get { return _ChildrenRight; } }
        private List<obvolorParagraph> _ChildrenBelow = new List<obvolorParagraph>();
        public List<obvolorParagraph> ChildrenBelow { get { return _ChildrenBelow; } }
        private iTextSharp.text.Image _MyImage;
        private float _ImageWidth;
        private float _YBottomForBox = 0;
        public float YBottomForBox { get { return _YBottomForBox; } set { _YBottomForBox = value; } }
        private float _YBottomMost;
        /// <summary>
        /// The lowest offset reached by this item and everything laid out with it.
        /// </summary>
        public float YBottomMost { get { return _YBottomMost; } set { _YBottomMost = value; } }

        public obvolorParagraph(obvolorParagraph parent, PdfContentByte cb, ItemInfo itemInfo, float xoff, float yoff, float rnoOffset, int columnMode, FormatInfo formatInfo)
        {
            MyParent = parent;
            MyContentByte = cb;
            _MyItemInfo = itemInfo;
            XOffset = xoff;
            DocStyle docStyle = itemInfo.MyDocStyle;
            float left = (float)(docStyle.Layout.LeftMargin ?? 72);
            float right = left + (float)(docStyle.Layout.PageWidth ?? (612 - 2 * left));
            float columnWidth = (right - left) / Math.Max(1, columnMode);
            // The RNO column starts one column width right of the step's column.
            if (rnoOffset == 0) rnoOffset = columnMode > 1 ? columnWidth : 0;
            if (itemInfo.IsStep)
            {
                // Cautions and notes come above the step, at its left edge, a blank line before what follows them.
                yoff = AddChildren(cb, itemInfo.Cautions, _ChildrenAbove, xoff, yoff, rnoOffset, columnMode, formatInfo) + (itemInfo.Cautions == null ? 0 : SixLinesPerInch);
                yoff = AddChildren(cb, itemInfo.Notes, _ChildrenAbove, xoff, yoff, rnoOffset, columnMode, formatInfo) + (itemInfo.Notes == null ? 0 : SixLinesPerInch);
                // A boxed item keeps a line above its text for the box's top.
                bool boxed = itemInfo.FormatStepData != null && itemInfo.FormatStepData.StepLayoutData.STBoxindex != null;
                float yBox = yoff;
                YOffset = boxed ? yoff + SixLinesPerInch : yoff;
                float xText = xoff;
                VE_Font font = itemInfo.FormatStepData == null ? itemInfo.GetItemFont() : itemInfo.FormatStepData.Font;
                // A figure has no tab, as in the step editor.
                Tab tab = itemInfo.IsFigure ? null : itemInfo.MyTab;
                if (tab != null && !string.IsNullOrEmpty(tab.CleanText) && tab.CleanText.Trim() != "")
                {
                    _MyTab = new obvolorTab(cb, this, tab.Text ?? tab.CleanText, tab.CleanText, xoff, YOffset, tab.MyFont ?? font, false, "Arial Unicode MS", false);
                    _MyTab.XOffset = xoff;
                    xText = xoff + _MyTab.Width + 6;
                }
                float textRight = itemInfo.IsInRNO || columnMode <= 1 ? right : left + columnWidth * (ColumnOf(itemInfo) + 1) - 6;
                Width = Math.Max(36, textRight - xText);
                XOffset = xText;
                if (itemInfo.MyContent.MyGrid != null)
                {
                    _MyGrid = new obvolorTable(itemInfo.MyContent.MyGrid.Data, font);
                    _MyGrid.MyPdfPTable.TotalWidth = Math.Min(_MyGrid.Width, Width);
                    Height = _MyGrid.Height + SixLinesPerInch;
                }
                else if (itemInfo.MyContent.MyImage != null)
                {
                    // A figure: its size from the image's settings (points), within the column.
                    _MyImage = iTextSharp.text.Image.GetInstance(itemInfo.MyContent.MyImage.Data);
                    ImageConfig imageConfig = new ImageConfig(itemInfo.MyContent.MyImage);
                    float imageWidth = imageConfig.Image_Width > 0 ? imageConfig.Image_Width : _MyImage.Width;
                    float imageHeight = imageConfig.Image_Height > 0 ? imageConfig.Image_Height : _MyImage.Height;
                    if (imageWidth > Width) { imageHeight *= Width / imageWidth; imageWidth = Width; }
                    _ImageWidth = imageWidth;
                    Height = imageHeight + SixLinesPerInch;
                }
                else
                {
                    PromsPrinter printer = MyPageHelper == null ? null : MyPageHelper.MyPromsPrinter;
                    DisplayText dt = new DisplayText(itemInfo, E_EditPrintMode.Print, E_ViewMode.View, true, E_FieldToEdit.StepText, false, null, null,
                        printer != null && printer.RemoveTrailingHardReturnsAndManualPageBreaks);
                    Rtf = AddFontTable(font) + dt.StartText + "}";
                    HasIndent = Rtf.Contains("\x0005");
                }
                yoff = YOffset + Height;
                _YBottomMost = yoff;
                if (boxed)
                {
                    _MyBox = new obvolorBox(this);
                    _MyBox.MyParent = this;
                    _MyBox.MyContentByte = cb;
                    _MyBox.MyBox = formatInfo.PlantFormat.FormatData.BoxList[(int)itemInfo.FormatStepData.StepLayoutData.STBoxindex];
                    // The box draws its top 7 points below its offset, and its bottom half a
                    // line below the text.
                    _MyBox.YOffset = yBox;
                    _MyBox.Height = yoff - yBox + SixLinesPerInch / 2;
                    yoff = yBox + 7 + _MyBox.Height;
                }
                // RNOs start level with the step, in the next column; with one column, or in the RNO column, they follow it.
                float yRight = yoff;
                if (columnMode > 1 && !itemInfo.IsInRNO)
                    yRight = AddChildren(cb, itemInfo.RNOs, _ChildrenRight, left + rnoOffset, YOffset, rnoOffset, columnMode, formatInfo);
                else
                    yoff = AddChildren(cb, itemInfo.RNOs, _ChildrenBelow, xText, yoff + (itemInfo.RNOs == null ? 0 : SixLinesPerInch), rnoOffset, columnMode, formatInfo);
                yoff = AddChildren(cb, itemInfo.Tables, _ChildrenBelow, xText, yoff, rnoOffset, columnMode, formatInfo);
                yoff = AddChildren(cb, itemInfo.Steps, _ChildrenBelow, xText, yoff + (itemInfo.Steps == null ? 0 : SixLinesPerInch), rnoOffset, columnMode, formatInfo);
                _YBottomMost = Math.Max(yoff, yRight);
            }
            else
            {
                // A section or procedure prints no text of its own: its steps follow each other.
                YOffset = yoff;
                Width = 0;
                _YBottomMost = AddChildren(cb, itemInfo.Steps, _ChildrenBelow, xoff, yoff, rnoOffset, columnMode, formatInfo);
            }
        }
        private static int ColumnOf(ItemInfo itemInfo)
        {
            return itemInfo.IsInRNO ? 1 : 0;
        }
        private float AddChildren(PdfContentByte cb, ItemInfoList items, List<obvolorParagraph> list, float xoff, float yoff, float rnoOffset, int columnMode, FormatInfo formatInfo)
        {
            if (items == null) return yoff;
            foreach (ItemInfo child in items)
            {
                obvolorParagraph para = new obvolorParagraph(this, cb, child, xoff, yoff, rnoOffset, columnMode, formatInfo);
                list.Add(para);
                yoff = para.YBottomMost + SixLinesPerInch;
            }
            return yoff - SixLinesPerInch;
        }
        public override float Height
        {
            get { return Rtf == null ? _Height : base.Height; }
            set { base.Height = value; }
        }
        /// <summary>
        /// The form the earlier printer calls, with margins passed by value.
        /// </summary>
        public float ToPdf(PdfContentByte cb, float yPageStart, float yTopMargin, float yBottomMargin)
        {
            return ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
        }
        public override float ToPdf(PdfContentByte cb, float yPageStart, ref float yTopMargin, ref float yBottomMargin)
        {
            MyContentByte = cb;
            foreach (obvolorParagraph child in _ChildrenAbove)
                yPageStart = child.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            float yLocation = yPageStart - YOffset;
            bool placed = Rtf != null || _MyGrid != null || _MyImage != null;
            PromsPrinter printer = MyPageHelper == null ? null : MyPageHelper.MyPromsPrinter;
            // A step marked for a page break starts a page, unless the print drops manual page breaks.
            StepConfig config = MyItemInfo.MyConfig as StepConfig;
            bool manualBreak = config != null && config.Step_NewManualPagebreak && (printer == null || !printer.RemoveTrailingHardReturnsAndManualPageBreaks);
            if (placed && MyItemInfo.IsHigh && printer != null && printer.PlaceFoldout(cb, MyItemInfo, yLocation < yTopMargin - 1))
            {
                yPageStart = yTopMargin + YOffset;
                yLocation = yTopMargin;
            }
            if (placed && (yLocation - Height < yBottomMargin || manualBreak) && yLocation < yTopMargin)
            {
                // What no longer fits starts the next page, at its top margin.
                DebugPagination.WriteLine("Page {0}: {1} {2}", cb.PdfWriter.PageNumber + 1, manualBreak ? "page break before" : "no room for", MyItemInfo.ShortPath);
                // The new page of a step faces its foldout too.
                ItemInfo high = MyItemInfo.MyHLS;
                if (printer == null || high == null || !printer.PlaceFoldout(cb, high, true, true))
                    cb.PdfDocument.NewPage();
                yPageStart = yTopMargin + YOffset;
                yLocation = yTopMargin;
                if (MyPageHelper != null) MyPageHelper.ParaBreaks.Add(this);
            }
            string text = System.Text.RegularExpressions.Regex.Replace(MyItemInfo.DisplayText ?? "", @"\\[a-z]+-?[0-9]* ?", "");
            if (placed)
                DebugText.WriteLine("{0}\t{1}\t{2}", MyItemInfo.ItemID, MyItemInfo.ShortPath, text);
            // With links saved, each item is a destination and its transitions link to their targets in this procedure,
            // or in another procedure's PDF of the same print of all procedures; its ROs open in the RO editor.
            if (placed && printer != null && printer.SaveLinks)
            {
                cb.LocalDestination("ItemID" + MyItemInfo.ItemID, new PdfDestination(PdfDestination.FITH, yLocation + SixLinesPerInch));
                // The text lies below yLocation, a line for each twelve points of its height.
                float yLow = yLocation - Height - 2, yHigh = yLocation;
                if (MyItemInfo.MyContent.ContentTransitionCount > 0)
                    foreach (TransitionInfo tran in MyItemInfo.MyContent.ContentTransitions)
                    {
                        ItemInfo to = tran.MyItemToID;
                        if (to == null || to.MyProcedure == null || MyItemInfo.MyProcedure == null) continue;
                        if (to.MyProcedure.ItemID == MyItemInfo.MyProcedure.ItemID)
                            cb.LocalGoto("ItemID" + to.ItemID, XOffset, yLow, XOffset + Width, yHigh);
                        else if (printer.PdfFileOf(to.MyProcedure) != null)
                            cb.RemoteGoto(printer.PdfFileOf(to.MyProcedure), "ItemID" + to.ItemID, XOffset, yLow, XOffset + Width, yHigh);
                    }
                if (MyItemInfo.MyContent.ContentRoUsageCount > 0)
                    foreach (RoUsageInfo ro in MyItemInfo.MyContent.ContentRoUsages)
                        if (ro.MyRODb != null)
                            cb.SetAction(new PdfAction(ExeInfo.GetROEditorPath(), "\"" + ro.MyRODb.FolderPath + "\" " + ro.ROID, "open", ro.MyRODb.FolderPath),
                                XOffset, yLow, XOffset + Width, yHigh);
            }
            if (_MyTab != null)
                _MyTab.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            if (_MyTab != null && _MyTab.MyMacro != null)
                _MyTab.MyMacro.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            if (_MyGrid != null)
                Rtf2Pdf.GridAt(cb, _MyGrid, XOffset, yLocation, Width, Height, Prefix + MyItemInfo.ItemID, yBottomMargin, false);
            else if (_MyImage != null)
                // FigureAt places the top 12 points above the y it is given; the figure's line of space is above it, as a table's is.
                Rtf2Pdf.FigureAt(cb, _MyImage, XOffset, yLocation - 12 - SixLinesPerInch, _ImageWidth, Height - SixLinesPerInch, Prefix + MyItemInfo.ItemID, yBottomMargin, false);
            else if (Rtf != null)
                Rtf2Pdf.TextAt(cb, IParagraph, XOffset, yLocation, Width, Height, Prefix + MyItemInfo.ItemID, yBottomMargin);
            if (placed)
                DrawChangeBar(cb, yLocation);
            // A high-level step gets a bookmark under its section's.
            if (MyItemInfo.IsHigh && printer != null && printer.MySectionOutline != null)
                new PdfOutline(printer.MySectionOutline, new PdfDestination(PdfDestination.FITH, yLocation + SixLinesPerInch),
                    ((_MyTab == null ? "" : _MyTab.Text + " ") + text).Trim());
            if (_MyBox != null)
                _MyBox.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            foreach (obvolorParagraph child in _ChildrenRight)
                yPageStart = child.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            foreach (obvolorParagraph child in _ChildrenBelow)
                yPageStart = child.ToPdf(cb, yPageStart, ref yTopMargin, ref yBottomMargin);
            return yPageStart;
        }
        /// <summary>
        /// A changed item gets a bar beside its text, in the change-bar column (characters of six
        /// points from the left margin; column 0 is just left of the text), with the chosen text
        /// beside it.
        /// </summary>
        private void DrawChangeBar(PdfContentByte cb, float yLocation)
        {
            ObvolorSvgPageHelper helper = MyPageHelper;
            ChangeBarDefinition cbd = helper == null ? null : helper.ChangeBarDefinition;
            if (cbd == null || cbd.MyChangeBarType == PrintChangeBar.Without || !MyItemInfo.HasChanges) return;
            float left = (float)(MyItemInfo.MyDocStyle.Layout.LeftMargin ?? 72);
            float x = cbd.MyChangeBarColumn == 0 ? XOffset - (_MyTab == null ? 0 : _MyTab.Width) - 9 : left + cbd.MyChangeBarColumn * 6;
            cb.SaveState();
            if (helper.TextLayer != null) cb.BeginLayer(helper.TextLayer);
            cb.SetColorStroke(new BaseColor(PrintOverride.OverrideChangeBarColor(System.Drawing.Color.Black)));
            cb.SetLineWidth(1);
            // The text lies below yLocation, a line for each twelve points of its height.
            cb.MoveTo(x, yLocation);
            cb.LineTo(x, yLocation - Height - 2);
            cb.Stroke();
            string text = cbd.MyChangeBarText == PrintChangeBarText.RevNum ? helper.Rev :
                cbd.MyChangeBarText == PrintChangeBarText.UserDef ? cbd.MyChangeBarMessage :
                cbd.MyChangeBarText == PrintChangeBarText.DateChgID ? helper.RevDate : null;
            if (!string.IsNullOrEmpty(text))
            {
                BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED);
                float y = yLocation - 6;
                foreach (string line in text.Split(new string[] { @"\n" }, StringSplitOptions.None))
                {
                    cb.BeginText();
                    cb.SetFontAndSize(bf, 6);
                    cb.SetTextMatrix(x + 3, y);
                    cb.ShowText(line);
                    cb.EndText();
                    y -= 7;
                }
            }
            if (helper.TextLayer != null) cb.EndLayer();
            cb.RestoreState();
        }
    }
}

namespace PrintMSWord
{
    /// <summary>
    /// How frmAnalyze asks Word (LBApplicationClass) to write the active document to PDF.
    /// </summary>
    public enum PDFMethod
    {
        ToPDF,
        ToPDF2003BG,
        ToPDF2003FG,
        toPDF2007
    }
}

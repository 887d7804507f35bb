/*
 * Declares the stage labels that printing progress can be reported under, along with two handler
 * signatures: one for status events that carry PromsPrintStatusArgs, and one for transition-report
 * events that carry plain EventArgs. The enum only names the stages and holds no logic.
 */
using System;
using log4net;
using Jaldalin.Base.Library;


namespace Jaldalin.Print.Library
{
    public enum PromsPrinterStatusType
    {
        Start,
        General,
        MSWordToPDF,
        PageList,
        Watermark,
        Read16,
        Merge16,
        Open16,
        ReadMSWord,
        MergeMSWord,
        OpenMSWord,
        OpenPDF,
        Merge,
        Total,
        CloseDocument,
        NewPage,
        BuildSVG,
        SetSVG,
        SetPageEvent,
        GetSection,
        Before,
        BuildStep,
        Progress,
        ProgressSetup,
        LoadObvolorParagraph,
        ProgressMax
    }
    public delegate void PromsPrinterStatusEvent(object sender, PromsPrintStatusArgs args);
    public delegate void TransitionReportEvent(object sender, EventArgs args);
}

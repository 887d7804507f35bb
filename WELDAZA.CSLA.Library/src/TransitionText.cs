using System;
using System.Text;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Resolves the text a transition shows from the format's TransFormat of its transition type.
    /// Tokens: {Proc Num}, {Proc Title}, {Sect Num}, {Sect Title}, {Sect Hdr}, {First Step},
    /// {Last Step}, {Step Text}, {Page Num}. Without a TransFormat the step (and range) is named, with
    /// its procedure when that is another one.
    /// </summary>
    public static class TransitionText
    {
        public static string GetResolvedText(ItemInfo fromInfo, int tranType, ItemInfo toInfo, ItemInfo rangeInfo, bool withPageNum)
        {
            if (toInfo == null) return "?";
            if (rangeInfo == null) rangeInfo = toInfo;
            string transFormat = null;
            FormatInfo fmt = fromInfo == null ? null : fromInfo.ActiveFormat;
            if (fmt != null && fmt.PlantFormat != null && fmt.PlantFormat.FormatData != null)
            {
                TransTypeList ttl = fmt.PlantFormat.FormatData.TransData.TransTypeList;
                if (tranType >= 0 && ttl != null && tranType < ttl.MaxIndex)
                    transFormat = ttl[tranType].TransFormat;
            }
            bool otherProc = fromInfo == null || fromInfo.MyProcedure == null || toInfo.MyProcedure == null || fromInfo.MyProcedure.ItemID != toInfo.MyProcedure.ItemID;
            if (string.IsNullOrEmpty(transFormat))
            {
                if (!toInfo.IsStep)
                    transFormat = toInfo.IsProcedure ? "{Proc Num} {Proc Title}" : (otherProc ? "{Proc Num}, " : "") + "{Sect Hdr}";
                else
                {
                    transFormat = (otherProc ? "{Proc Num}, " : "") + "Step {First Step}";
                    if (rangeInfo.ItemID != toInfo.ItemID) transFormat += " thru {Last Step}";
                }
                if (withPageNum) transFormat += " (Page {Page Num})";
            }
            ItemInfo toProc = toInfo.MyProcedure;
            ItemInfo toSect = toInfo.ActiveSection;
            StringBuilder sb = new StringBuilder(transFormat);
            sb.Replace("{Proc Num}", toProc == null ? "" : toProc.DisplayNumber);
            sb.Replace("{Proc Title}", toProc == null ? "" : toProc.DisplayText);
            sb.Replace("{Sect Num}", toSect == null ? "" : toSect.DisplayNumber);
            sb.Replace("{Sect Title}", toSect == null ? "" : toSect.DisplayText);
            sb.Replace("{Sect Hdr}", toSect == null ? "" : (toSect.DisplayNumber + " " + toSect.DisplayText).Trim());
            sb.Replace("{First Step}", StepReference(toInfo));
            sb.Replace("{Last Step}", StepReference(rangeInfo));
            sb.Replace("{Step Text}", toInfo.DisplayText);
            // the page is known only when the procedure is printed
            sb.Replace("{Page Num}", "");
            return sb.ToString().Trim();
        }

        /// <summary>
        /// The step's numbers within its section, for example 3.2 for the second substep of step 3.
        /// </summary>
        private static string StepReference(ItemInfo item)
        {
            if (item == null || !item.IsStep) return "";
            string parent = (item.MyParent != null && item.MyParent.IsStep) ? StepReference(item.MyParent) + "." : "";
            return parent + item.Ordinal.ToString();
        }
    }
}

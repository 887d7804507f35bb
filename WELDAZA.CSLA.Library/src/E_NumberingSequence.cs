namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// These are plain values, not flags. The low nibble picks the mode, so comparisons should use
    /// equality and not bit tests.
    /// </summary>
    public enum E_NumberingSequence : uint
    {
        //PC numbers:
        //  0x000F segmentation
        //  0x00F0 detail mask
        //  0x0F00 to be added to the system mask
        //  0xF000 
        NoPageNum = 0x0000, // don't do any pagination.  Cautions/Notes/Subnotes/Subcautions use next number in order as they appear
        /// <summary>
        /// One means numbering restarts with each step and substep.
        /// </summary>
        WithSteps = 0x0001, // mask(s) used in each step/substep
        WithinEachDocStyle = 0x0002, // mask(s) used in wach Doc Style (i.e. each change in caution/note)
        WithinEachSection = 0x0003,
        WithinEachDocStyle1 = 0x0004, // "Like 6, but change to PL -1 instead of PL"!

        /// <summary>
        /// Values 5 and 6 both combine pagination with caution and note numbering, so changing
        /// either affects both groupings.
        /// </summary>
        GroupedByPagination = 0x0005, // pagination, with caution/note numbering
        GroupedByLevel = 0x0006, // pagination, with caution/note numbering

        /// <summary>
        /// Values 7 to 0x0A extend the earlier modes. Code that matches ranges of values must be
        /// updated when entries are added.
        /// </summary>
        WithStepsAndSecondaryPageNumber = 0x0007,
        WithStepsAndSecondaryPageNumberGroupedByLevel = 0x0008,
        Like6_ButDoesntNeedSubsection = 0x0009,
        Like6_ButDoesntNeedSubsection1 = 0x000A,
        //WithinEachSection has different behavior in EO where Section Title will restart page number if added
        //we render numbers differently this there are restrictions on the text input into section title
        WithinEachSectionNumber = 0x000B,
        // Page-numbering sequences of a section's pages (the Word-section printer, PrintMSWord): Unchanged
        // continues the procedure's page count, the others restart it.
        Unchanged,
        Numbered,
        Lettered,
        LetteredRestart,
        LinearUnique,
        LinearUniqueRestart,
        LinearDocLevelRestart,
        LinearRefLevelRestart,
        LinearProcLevelRestart,
        LinearSectionLevelRestart

        // 0x00?f masks (step numbers), where ? is 0-8
    }
}

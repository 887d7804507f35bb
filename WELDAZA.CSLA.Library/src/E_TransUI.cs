namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Each transition option holds one bit, so the interface choices can be ORed together.
    /// </summary>
    public enum E_TransUI : uint
    {
        /// <summary>
        /// No transition user interface
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Show a transition useing the current procedure
        /// </summary>
        ProcCur = 0x0001,
        /// <summary>
        /// Show a transition using a menu
        /// </summary>
        ProcMenu = 0x0002,
        /// <summary>
        /// Show a transition to a Section
        /// </summary>
        SectCur = 0x0004,
        /// <summary>
        /// Show a transition to a Section using the current procedure as the defultd
        /// </summary>
        SectDefault = 0x0008,
        /// <summary>
        /// Show a transition tto a Section using a Maenu
        /// </summary>
        SectMenuAny = 0x0010,
        /// <summary>
        /// Bits 0x20 and up set how steps are chosen inside a transition.
        /// </summary>
        SectMenuStep = 0x0020,
        StepAllowNone = 0x0040,
        StepFirst = 0x0080,
        StepLast = 0x0100,
        ToProc = 0x0200,
        ToSets = 0x0400,
        ToStp = 0x0800,
        ToSStp = 0x1000,
        ToCaution = 0x2000,
        ToNote = 0x4000,
        AllSS = 0x8000,
        UserRange = 0x10000
    }
}

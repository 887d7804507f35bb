namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Enumerated list of where the editable info is for each text element that needs teo be replaced
    /// </summary>
    public enum E_FieldToEdit : int
    {
        /// <summary>
        /// Values run 0 to 3 in order and are not flags, so only one field can be named.
        /// </summary>
        StepText = 0x0,
        Text = 0x1,
        Number = 0x2,
        PSI =0x3,
        LowLevelData = 0x4,
        Heading = 0x5,
        FormatBuffer = 0x6
    };
}

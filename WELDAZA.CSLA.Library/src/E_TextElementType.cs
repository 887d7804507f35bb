namespace WELDAZA.CSLA.Library
{
    public enum E_TextElementType : uint
    {
        /// <summary>
        /// The note says zero marks plain readonly text, so the default value counts as text.
        /// </summary>
        Text = 0x0, // NOT to be changed- these are readonly items
        Transition = 0x1,
        TransitionRange = 0x2, // to be seen in EO only
        ReferencedObject = 0x3,
        Symbol = 0x4
    }
}

namespace WELDAZA.CSLA.Library
{
    public delegate void TransitionInfoEvent(object sender);
    /// <summary>
    /// Returns the procedure that a transition lookup resolves to.
    /// </summary>
    public delegate ProcedureInfo TransitionLookupEvent(object sender, TransitionLookupEventArgs args);
}

using System;

namespace WELDAZA.CSLA.Library
{
    /// <summary>
    /// Each option owns one bit, so a licence value is the OR of the features bought. For example,
    /// Transfer with STrees gives 0x18.
    /// </summary>
    [Flags]
    public enum E_PurchaseOptions : uint
    {
        /// <summary>
        /// Activates the Approval Stage Change function.
        /// </summary>
        ApproveOne = 1,

        /// <summary>
        /// Most members in this enum have no description; their meaning rests on the code that
        /// tests them.
        /// </summary>
        AccPagination = 0x00000002,

        /// <summary>
        /// Activates the Create New Procedure function.  If your system allows you to add, delete,
        /// and modify objects in an unreviewed working draft, this option is required for the user
        /// to be able to create new procedures. 
        /// </summary>
        LibMaint = 0x0004,

        /// <summary>
        /// Allows the user to transfer procedures in and out of WELDAZA.
        /// </summary>
        Transfer = 0x0008,

        /// <summary>
        /// Allows the creation of Status Trees. 
        /// </summary>
        STrees = 0x10,

        /// <summary>
        /// Allows editing of their date/change summary 
        /// </summary>
        DateChgSumRpt = 0x20,

        /// <summary>
        /// Setpoint usage, Replace and floppy transfer each occupy a single bit like the other
        /// options.
        /// </summary>
        SetpointUsage = 0x40,
     
        Replace = 0x80,

        /// <summary>
        /// A bit must stay at its value once stored, so never renumber these entries.
        /// </summary>
        FloppyTransfer = 0x100,

        /// <summary>
        /// Activates the Approval Stage Change function from a background status tree item.
        /// </summary>
        ApproveGenericBack = 0x200,

        /// <summary>
        /// Distribute approved procedures
        /// </summary>
        DistributeApproved = 0x400,

      /// <summary>
	    /// Allows editing of the outside transitions for each procedure
      /// </summary>
	    OutsideTransitions =	0x800,

      /// <summary>
      /// The user can create new Backgrounds
      /// that are linked as an Enhanced Background to one procedure.
      /// </summary>
      EnhancedBackgrounds = 0x1000,

      /// <summary>
	    /// The user can create Enhanced Deviations
	    /// </summary>
	    EnhancedDeviations =	0x2000,

      /// <summary>
	    /// The user can create a Procedures Table of contents
	    /// </summary>
	    AutoTableOfContents =	0x4000,

      /// <summary>
	    /// The user can utilize auto place keeper
	    /// </summary>
	    AutoPlacekeeper =	0x8000,
	    ProduceAsCASCollection = 0x10000,
	    Mod1 = 0x20000,
	    Mod2 = 0x40000,
	    UnChecked1 = 0x80000,
	    UnChecked2 = 0x100000
  }
}

// Stand-in for the Csla business-object framework (Csla.CommandBase): a command that the data
// portal runs through its DataPortal_Execute.
using System;

namespace Csla
{
    [Serializable]
    public abstract class CommandBase
    {
        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException(GetType().Name + " has no DataPortal_Execute");
        }

        internal void ExecuteOnPortal()
        {
            DataPortal_Execute();
        }
    }
}

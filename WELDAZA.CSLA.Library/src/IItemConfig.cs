/*
 * Implementers must expose a BigNum applicability value that can be read and set.
 */
using Jaldalin.Base.Library;

namespace WELDAZA.CSLA.Library
{
    public interface IItemConfig
    {
        BigNum MasterSlave_Applicability { get; set; }
    }
}

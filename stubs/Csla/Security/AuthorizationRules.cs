// Stand-in for the Csla business-object framework (Csla.Security.AuthorizationRules): the rules
// that allow or deny reading and writing properties by role. The project only hands the object to
// its extension hooks and sets no rule, so every property may be read and written.
using System;

namespace Csla.Security
{
    [Serializable]
    public class AuthorizationRules
    {
        internal AuthorizationRules()
        {
        }
    }
}

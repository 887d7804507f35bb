/*
 * Supplies the default values that new ContentRoUsage objects start with, through an extension
 * object whose virtual members the constructors read; the derived class overrides nothing, so the
 * base defaults apply.
 */
using System;
using Csla;
using Csla.Security;
using Csla.Validation;
using Csla.Data;

namespace WELDAZA.CSLA.Library
{
	public partial class ContentRoUsage
	{
        /// <summary>
        /// Set by a field initializer, so it exists before either constructor body reads DefaultDTS
        /// and DefaultUserID.
        /// </summary>
        private ContentRoUsageExtension _ContentRoUsageExtension = new ContentRoUsageExtension();
        
        #region Custom Partial
        [Serializable]
        class extensionBase
        {
	        public virtual int DefaultContentID { get { return 0; } }
            /// <summary>
            /// Read anew each time, so each new object gets the time at which it was constructed.
            /// </summary>
            public virtual DateTime DefaultDTS { get { return DateTime.Now; } }
            public virtual String DefaultUserID { get { return Jaldalin.Base.Library.ObvolorSettings.UserID; } }

	        public virtual void AddAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
	        public virtual void AddInstanceAuthorizationRules(Csla.Security.AuthorizationRules rules) { }
	        public virtual void AddValidationRules(Csla.Validation.ValidationRules rules) { }
	        public virtual void AddInstanceValidationRules(Csla.Validation.ValidationRules rules) { }
        }
        [Serializable]
        class ContentRoUsageExtension : extensionBase
        {
        }
        #endregion
    }
}

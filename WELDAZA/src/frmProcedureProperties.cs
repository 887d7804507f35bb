using System;
using System.Windows.Forms;
using WELDAZA.CSLA.Library;

namespace WELDAZA
{
    /// <summary>
    /// A procedure's properties; on OK the procedure (whose content holds the config) is saved.
    /// </summary>
    public class frmProcedureProperties : frmPropGrid
    {
        private ProcedureConfig _ProcedureConfig;
        public frmProcedureProperties(ProcedureConfig procedureConfig)
            : base(procedureConfig, "Procedure Properties")
        {
            _ProcedureConfig = procedureConfig;
            btnOK.Click += new EventHandler(btnOK_Click);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_ProcedureConfig.MyProcedure != null)
                _ProcedureConfig.MyProcedure.Save();
        }
    }
}

using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Program.Tests
{
    /// <summary>The procedure's and the procedure set's specific information, when the format defines them.</summary>
    [Collection("Main database")]
    public class SpecificInformationTests
    {
        [Fact]
        public void TextTypedInTheSpecificInformationIsSavedAsTyped()
        {
            // A format whose procedures and procedure sets have one text field each.
            string field = "<Field name=\"UNIT\" type=\"text\" x=\"40\" y=\"5\" width=\"100\" height=\"12\"/>";
            XmlDocument data = new XmlDocument();
            data.LoadXml(FormatInfo.Get(1).Data);
            XmlNode formatData = data.SelectSingleNode("//FormatData");
            Add(formatData.SelectSingleNode("ProcData"), "<PSI Caption=\"PSI\" x=\"40\" y=\"40\">" + field + "</PSI>");
            Add(formatData, "<SI Caption=\"SI\" x=\"40\" y=\"40\">" + field + "</SI>");
            int formatID;
            using (SqlConnection cn = Database.WELDAZA_SqlConnection)
            using (SqlCommand cm = cn.CreateCommand())
            {
                cm.CommandText = "INSERT INTO Formats (ParentID, Name, Description, Data, GenMac, UserID) VALUES (1, 'SI base', 'SI base', @Data, '', 'test')";
                cm.Parameters.AddWithValue("@Data", data.OuterXml);
                cm.ExecuteNonQuery();
                cm.CommandText = "SELECT MAX(FormatID) FROM Formats";
                formatID = Convert.ToInt32(cm.ExecuteScalar());
            }
            // The set has a folder of its own: a draft in the top folder would hide the other folders from the tree.
            DocVersion dv = DocVersion.MakeDocVersion(Folder.MakeFolder(Folder.Get(1), Connection.Get(1), "SI", "SI", "SI", null, null, ""), "SI", "SI", null, Format.Get(formatID), null);
            DocVersionInfo set = DocVersionInfo.Get(dv.VersionID);
            ProcedureInfo proc = Make.Procedure(set, null, "SI-1", "A step");
            // "Unit 2" typed in each dialog's field, then OK.
            Type(new frmPSI(proc));
            Type(new frmSI(set.ActiveFormat.PlantFormat.FormatData.SI, set.Config, false, null, set));
            using (Procedure p = Procedure.Get(proc.ItemID))
                Assert.Equal("Unit 2", p.ProcedureConfig.GetValue("PSI", "UNIT"));
            Assert.Equal("Unit 2", new DocVersionConfig(DocVersion.Get(dv.VersionID).Config).GetValue("SI", "UNIT"));
        }

        [Fact]
        public void WithButtonsOnBottom_OKAndCancelStayBelowATallField()
        {
            XmlDocument def = new XmlDocument();
            def.LoadXml("<SI Caption=\"SI\" ButtonsOnBottom=\"YES\" x=\"40\" y=\"40\"><Field name=\"NOTES\" type=\"text\" x=\"5\" y=\"5\" width=\"100\" height=\"80\"/></SI>");
            DocVersionInfo set = Make.ProcedureSet("SI buttons");
            using (frmSI frm = new frmSI(new SI(def.DocumentElement), set.Config, false, null, set))
            {
                frm.Show();
                int panelBottom = frm.Controls.Find("panelSI", true)[0].Bottom;
                Assert.True(frm.Controls.Find("btnOk", true)[0].Top >= panelBottom);
                Assert.True(frm.Controls.Find("btnCancel", true)[0].Top >= panelBottom);
            }
        }

        static void Add(XmlNode parent, string xml)
        {
            XmlDocumentFragment element = parent.OwnerDocument.CreateDocumentFragment();
            element.InnerXml = xml;
            parent.AppendChild(element);
        }

        static void Type(Form frm)
        {
            using (frm)
            {
                frm.Show();
                StepRTB box = null;
                foreach (Control panel in frm.Controls) foreach (Control c in panel.Controls) box = c as StepRTB ?? box;
                box.Focus();
                box.SelectedText = "Unit 2";
                ((Button)frm.GetType().GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).PerformClick();
            }
        }
    }
}

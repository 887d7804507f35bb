using System.Reflection;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>The Options dialog's paste choices, in the step editor.</summary>
	[Collection("Main database")]
	public class PasteOptionTests
	{
		[Fact]
		public void CtrlVPastesPlainTextWhenTheOptionsAskIt()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Paste option"), null, "PO-1", "Open the valve", "Start the pump");
			// Italic text copied (as a text box copies it: its RTF and its text).
			DataObject copied = new DataObject();
			copied.SetData(DataFormats.Rtf, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\i italic\i0\par}");
			copied.SetData(DataFormats.Text, "italic");
			Clipboard.SetDataObject(copied);
			StepTabRibbon.PastePlainTextSetting = true; // as the program sets it from the options
			try
			{
				using (Form form = new Form())
				{
					form.Size = new System.Drawing.Size(800, 600);
					DisplayTabControl tc = new DisplayTabControl();
					tc.Dock = DockStyle.Fill;
					form.Controls.Add(tc);
					form.Show();
					StepPanel panel = tc.OpenItem(proc.Sections[0].Steps[0]).MyStepTabPanel.MyStepPanel;
					StepRTB rtb = panel.SelectedEditItem.MyStepRTB;
					rtb.Select(rtb.Text.TrimEnd().Length, 0);
					// Ctrl+V, as the box gets it.
					Message msg = new Message();
					object[] args = { msg, Keys.Control | Keys.V };
					typeof(StepRTB).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rtb, args);
					panel.SelectedEditItem = panel._LookupEditItems[proc.Sections[0].Steps[1].ItemID];
				}
			}
			finally { StepTabRibbon.PastePlainTextSetting = false; }
			Assert.Equal("Open the valveitalic", ContentInfo.Get(proc.Sections[0].Steps[0].MyContent.ContentID).Text);
		}
	}
}

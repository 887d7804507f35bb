using System.Drawing;
using System.Windows.Forms;
using Jaldalin.Controls.Library;
using Library.Tests;
using WELDAZA.CSLA.Library;
using Xunit;

namespace Controls.Tests
{
	/// <summary>A figure inserted into a step, in the tab control as the main window opens it.</summary>
	[Collection("Main database")]
	public class FigureTests
	{
		/// <summary>The file is picked in the open dialog as a user picks it: its name typed, then Open.</summary>
		static void PickInOpenDialog(Form form, string file)
		{
			Timer t = new Timer();
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f != form && f.AcceptButton != null)
					{
						t.Stop();
						foreach (Control c in f.Controls)
							if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
						f.AcceptButton.PerformClick();
						return;
					}
			};
			t.Start();
		}

		/// <summary>The step is opened in a tab control on the form and a figure picked from the file is inserted under it.</summary>
		static ImageItem InsertFigure(Form form, ItemInfo step, string file)
		{
			DisplayTabControl tc = new DisplayTabControl();
			form.Controls.Add(tc);
			form.Show();
			StepPanel panel = tc.OpenItem(step).MyStepTabPanel.MyStepPanel;
			PickInOpenDialog(form, file);
			return (ImageItem)panel.SelectedEditItem.AddChildFigure(ImageItem.E_ImageSource.File);
		}

		[Fact]
		public void InsertedFigureIsShownAgainWhenItsProcedureIsReopened()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Figure 1"), null, "OP-61", "Check the tank level");
			ItemInfo step = proc.Sections[0].Steps[0];
			ItemInfo substep = step.InsertChild(E_FromType.Step, 20002, "Vent");
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "figure61.jpeg");
			new Bitmap(40, 20).Save(file);
			// Mono's open dialog starts in the desktop folder and stops on a message box where there is none
			System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
			using (Form form = new Form())
			{
				DisplayTabControl tc = new DisplayTabControl();
				tc.Dock = DockStyle.Fill;
				form.Controls.Add(tc);
				form.Show();
				DisplayTabItem tab = tc.OpenItem(step);
				PickInOpenDialog(form, file);
				EditItem figure = tab.MyStepTabPanel.MyStepPanel.SelectedEditItem.AddChildFigure(ImageItem.E_ImageSource.File);
				Assert.True(figure.Bottom <= tab.MyStepTabPanel.MyStepPanel._LookupEditItems[substep.ItemID].Top); // above the step's substep, as printed
				tc.CloseTabItem(tab);
				// opened again: the figure with its picture, not an RO figure
				ImageItem again = tc.OpenItem(step).MyStepTabPanel.MyStepPanel._LookupEditItems[figure.MyItemInfo.ItemID] as ImageItem;
				Assert.NotNull(again.MyPictureBox.Image);
				// as wide as its picture, as when it was inserted, not cut to the step column
				Assert.Equal(again.TableWidth, again.Width);
				// in edit mode Ctrl+V on the figure pastes a picture (Mono's clipboard gives none: the user is told so)
				bool asked = false;
				Timer t = new Timer();
				t.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
						foreach (Control c in f.Controls)
							if (f != form && c is Button) { asked = true; ((Button)c).PerformClick(); return; }
				};
				t.Start();
				typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(again.MyPictureBox, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
				t.Stop();
				Assert.True(asked);
			}
		}

		[Fact]
		public void ResizedFigureIsSavedAtItsSizeInPoints()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Figure 2"), null, "OP-62", "Check the tank level");
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "figure62.png");
			new Bitmap(40, 20).Save(file);
			System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
			using (Form form = new Form())
			{
				ImageItem figure = InsertFigure(form, proc.Sections[0].Steps[0], file);
				// 240 by 120 pixels at 96 DPI are 180 by 90 points
				figure.SizeImage(240, 120);
				figure.SaveContents();
				// read back as saved (the figure's read-only image keeps the size it was loaded with)
				using (WELDAZA.CSLA.Library.Image saved = WELDAZA.CSLA.Library.Image.Get(figure.MyItemInfo.MyContent.ContentID))
					Assert.Equal("<Config><Image Width=\"180\" Height=\"90\" /></Config>", saved.Config);
				// 300 by 200 pixels at 144 DPI are 150 by 100 points
				figure.MyStepPanel.DPI = 144;
				figure.SizeImage(300, 200);
				figure.SaveContents();
				using (WELDAZA.CSLA.Library.Image saved = WELDAZA.CSLA.Library.Image.Get(figure.MyItemInfo.MyContent.ContentID))
					Assert.Equal("<Config><Image Width=\"150\" Height=\"100\" /></Config>", saved.Config);
			}
		}

		[Fact]
		public void JpegPastedOverACompressedBmpFigureIsSavedWithoutTheBmpsDataSize()
		{
			ProcedureInfo proc = Make.Procedure(Make.ProcedureSet("Figure 3"), null, "OP-63", "Check the tank level");
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "figure63.bmp");
			new Bitmap(40, 20).Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
			System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
			using (Form form = new Form())
			{
				ImageItem figure = InsertFigure(form, proc.Sections[0].Steps[0], file);
				// Mono's clipboard gives no picture: the JPEG is taken in as PasteImage takes a pasted one on Yes
				figure.MyPictureBox.Image = new Bitmap(30, 60);
				typeof(ImageItem).GetField("_pastedNew", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(figure, true);
				typeof(ImageItem).GetField("FileName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(figure, "paste.jpg");
				figure.IsDirty = true;
				figure.SaveContents();
				// read back as saved: the JPEG with a config of its own, no data size left from the packed BMP to unpack it by
				using (WELDAZA.CSLA.Library.Image saved = WELDAZA.CSLA.Library.Image.Get(figure.MyItemInfo.MyContent.ContentID))
				{
					Assert.Equal(new Size(30, 60), System.Drawing.Image.FromStream(new System.IO.MemoryStream(saved.Data)).Size);
					Assert.Equal("<Config />", saved.Config);
				}
			}
		}
	}
}

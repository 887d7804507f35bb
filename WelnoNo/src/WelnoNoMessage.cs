/*
 * Shows a StatusBarFrm on construction and uses only its message and title, leaving the progress
 * bar untouched, as a plain status window.
 */
using System.Windows.Forms;

namespace WelnoNo
{
	public class WelnoNoMessage
	{
		
		private StatusBarFrm StatusMessageBox;


		public WelnoNoMessage()
		{
			StatusMessageBox = new StatusBarFrm();
			// Show is non-modal, so the constructor returns while the window stays open until
			// Dispose.
			StatusMessageBox.Show();

		}

		public WelnoNoMessage(string StatusBoxTitle)
		{
			StatusMessageBox = new StatusBarFrm(StatusBoxTitle);
			StatusMessageBox.Show();

		}


		public string StatusMessage
		{
			set
			{
				StatusMessageBox.StatusMessage = value;	
			}
			get
			{
				return (StatusMessageBox.StatusMessage);
			}
		}


		public string StatusBoxTitle
		{
			get
			{
				return(StatusMessageBox.StatusBoxTitle);
			}
			set
			{
				StatusMessageBox.StatusBoxTitle = value;
			}
		}

		
		public void Dispose()
		{
			StatusMessageBox.Dispose();
		}
	}
}

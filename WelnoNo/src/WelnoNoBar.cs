/*
 * Creates and shows one StatusBarFrm on construction and passes the bar settings, message and
 * title through to it, tracking the last value set in Cnt.
 */
using System.Windows.Forms;

namespace WelnoNo
{
	public class WelnoNoBar
	{


		StatusBarFrm StatBar;
		private int Cnt;

//		This is a simple class to talk to the StatusBarFrm.cs
//		You call this is your winforms class

		public WelnoNoBar()
		{
			
			StatBar = new StatusBarFrm();
			StatBar.Show();
			

		}


		public WelnoNoBar(string Title)
		{
			
			StatBar = new StatusBarFrm(Title);
			StatBar.Show();
		}

		
		
		public void PerformStep( int val)
		{
			BarValue = val;
			StatBar.PerformStep();

		}
		/// <summary>
		/// Raises Cnt by one, sets the bar to it, then adds the bar's Step; with Cnt 4, Step 10 and
		/// Maximum 100, the bar ends at 15.
		/// </summary>
		public void PerformStep()
		{
			Cnt = Cnt + 1;
			BarValue = Cnt;
			StatBar.PerformStep();

		}

		
		public int BarValue
		{
			get
			{
				return ( StatBar.Value );
			}
			set
			{
				StatBar.Value = value;
				// Keeps Cnt matched to the last value set, for use by the parameterless
				// PerformStep.
				Cnt = value;
			}
		}
		
		public int BarMax
		{
			get
			{
				return ( StatBar.Maximum );
			}
			set
			{
				StatBar.Maximum = value;
			}
		}


		public int BarStepValue
		{
			get
			{
				return ( StatBar.Step  );
			}
			set
			{
				StatBar.Step = value;
			}
		}
		

		public string StatMsg
		{
			get
			{
				return( StatBar.StatusMessage ); 
			}
			set
			{
				StatBar.StatusMessage = value;
			}
		}


		public string StatusBoxTitle
		{
			get
			{
				return( StatBar.StatusBoxTitle ); 
			}
			set
			{
				StatBar.StatusBoxTitle = value;
			}
		}


		public void	Dispose()
		{
			StatBar.Dispose();
		}

	}
}

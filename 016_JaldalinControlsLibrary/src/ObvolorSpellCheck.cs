using System;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The spell checker of the step editor. No spell-check engine is served to this build, so
	/// checking reports that none is available.
	/// </summary>
	public class ObvolorSpellCheck
	{
		public void DoSpellCheck()
		{
			MessageBox.Show("No spell checker is installed.", "Spell Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}

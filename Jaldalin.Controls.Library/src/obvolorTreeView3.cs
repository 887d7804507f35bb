using System;
using System.Windows.Forms;

namespace Jaldalin.Controls.Library
{
	/// <summary>The tree of a procedure's steps in the transition panel; its nodes are VETreeNodes.</summary>
	public class obvolorTreeView3 : TreeView
	{
	}
}

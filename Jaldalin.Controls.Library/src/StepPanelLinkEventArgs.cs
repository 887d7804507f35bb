using System;
using System.Text.RegularExpressions;
using WELDAZA.CSLA.Library;

namespace Jaldalin.Controls.Library
{
	/// <summary>
	/// The hidden data of a link in step text, "#Link:Transition[Range]:&lt;format&gt; &lt;transitionID&gt; &lt;to&gt; [&lt;through&gt;]"
	/// or "#Link:ReferencedObject:&lt;usageID&gt; &lt;roid&gt; &lt;rodbid&gt;", and what it names.
	/// </summary>
	public class LinkText
	{
		private string _Link;
		public string Link { get { return _Link; } }
		public LinkText(string link) { _Link = link; }
		private Match LinkMatch { get { return Regex.Match(_Link ?? "", @"#Link:(Transition[^:]*|ReferencedObject):([^ ]*) ([^ \[]*)"); } }
		public bool IsTransition { get { return LinkMatch.Groups[1].Value.StartsWith("Transition"); } }
		/// <summary>The transition the link names (null for an RO or a transition not saved yet).</summary>
		public TransitionInfo MyTransitionInfo
		{
			get
			{
				Match m = LinkMatch;
				int id;
				if (!IsTransition || !int.TryParse(m.Groups[3].Value, out id)) return null;
				return TransitionInfo.Get(id);
			}
		}
	}
	public class StepPanelLinkEventArgs : EventArgs
	{
		private LinkText _MyLinkText;
		public LinkText MyLinkText { get { return _MyLinkText; } }
		public StepPanelLinkEventArgs(string linkText)
		{
			_MyLinkText = new LinkText(linkText);
		}
	}
}

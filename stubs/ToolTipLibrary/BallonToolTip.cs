// Stand-in for ToolTipLibrary's balloon tooltip, which is not available here: a WinForms ToolTip shown as a balloon.
using System.ComponentModel;
using System.Windows.Forms;
namespace ToolTipLibrary
{
	public class BallonToolTip : ToolTip
	{
		public BallonToolTip(IContainer container) : base(container)
		{
			IsBalloon = true;
		}
	}
}

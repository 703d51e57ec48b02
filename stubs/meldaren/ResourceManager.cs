// Stand-in for meldaren's resource manager, which is not available here: it reads the resources of the type it is
// made with and gives every control, and their child controls, the balloon tooltip "<control Name>.ToolTip".
using System;
using System.Windows.Forms;
using ToolTipLibrary;
namespace meldaren.Resources
{
	public class ResourceManager : System.Resources.ResourceManager
	{
		public ResourceManager(Type type) : base(type)
		{
		}

		public void SetPropertiesFromResources(Control.ControlCollection controls, BallonToolTip toolTip)
		{
			foreach (Control control in controls)
			{
				string text = GetString(control.Name + ".ToolTip");
				if (text != null)
					toolTip.SetToolTip(control, text);
				SetPropertiesFromResources(control.Controls, toolTip);
			}
		}
	}
}

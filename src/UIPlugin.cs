/*
 * Reports fixed plugin metadata and creates a new UIControl on each call. Its Typename "AFControl"
 * is the same text UIControl writes as the Type attribute of its Plugin root element.
 */
using System.Windows.Forms;
using System.Drawing;
using DXCTPlugin;
namespace AFControlUI
{
	public class UIPlugin : IUIPlugIn
	{
		#region IUIPlugin Interface
		public string Displayname
		{
			get
			{
				return "AF Control";
			}
		}

		public string Description
		{
			get 
			{
				return "";
			}
		}

		public string Category
		{
			get
			{
				return "unknown";
			}
		}

		public System.Drawing.Icon Displayicon
		{
			get
			{
				return null;
			}
		}

		public string Typename
		{
			get 
			{
				return "AFControl";
			}
		}

		public System.Windows.Forms.Control CreateUIControl()
		{
			return new UIControl();
		}
		#endregion
	
	}
}

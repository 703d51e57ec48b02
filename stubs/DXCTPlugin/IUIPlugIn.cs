// Stand-in for the host program's plug-in contract, which is not available here: only the members that
// AFControlUI's UIPlugin and UIControl implement.
using System.Drawing;
using System.Windows.Forms;
namespace DXCTPlugin
{
	public interface IUIPlugIn
	{
		string Displayname { get; }
		string Description { get; }
		string Category { get; }
		Icon Displayicon { get; }
		string Typename { get; }
		Control CreateUIControl();
	}

	public interface IUIControl
	{
		string Config { get; set; }
	}
}

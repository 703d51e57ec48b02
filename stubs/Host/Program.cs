// Stand-in for the host program that loads this plug-in, which is not available here. It does the host's part only:
// creates the plug-in through IUIPlugIn and shows its control in a window titled with its Displayname. Given the path
// of a config XML file, it sets IUIControl.Config from it before the window shows, and writes Config back to that
// file when the window closes; Config goes to standard output then too.
using System;
using System.IO;
using System.Windows.Forms;
using DXCTPlugin;

namespace Host
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			IUIPlugIn plugin = new AFControlUI.UIPlugin();
			Control control = plugin.CreateUIControl();
			IUIControl uiControl = (IUIControl)control;
			string path = args.Length > 0 ? args[0] : null;
			Form window = new Form();
			window.Text = plugin.Displayname;
			window.ClientSize = control.Size;
			window.Controls.Add(control);
			// On Load the control has its handle, so the timer's ticks come on this thread while Config is set.
			window.Load += delegate
			{
				if (path != null && File.Exists(path))
					uiControl.Config = File.ReadAllText(path);
			};
			window.FormClosed += delegate
			{
				if (path != null)
					File.WriteAllText(path, uiControl.Config);
				Console.WriteLine(uiControl.Config);
			};
			Application.Run(window);
		}
	}
}

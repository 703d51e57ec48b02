/*
 * Tests drive the plug-in the way the host does: they create it through IUIPlugIn, make the
 * control's handle, then work its child controls found by Name and read or set the
 * IUIControl.Config XML. Helpers fetch the stage list, filter list and AF spinner, and Sampler
 * parses Config to read one stage back. The checks cover the panel's contents and tooltips,
 * per-stage editing, the timer that hands on uncommitted AF text, the exact Config text, and how
 * setting Config loads, clamps, skips bad samplers and resets the rest.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DXCTPlugin;
using Xunit;

namespace AFControlUI.Tests
{
	public class UIControlTests
	{
		/// <summary>
		/// Expected text of an untouched stage line; {0:00} pads the stage number to two digits, so
		/// stage 3 reads "Stage: 03".
		/// </summary>
		const string Default = "Stage: {0:00}\tFilter: Point\tMaxAF: 1";

		/// <summary>
		/// The control as the host gets it; its handle is made as when the host shows it, so the
		/// timer's ticks wait for this thread instead of running beside the test.
		/// </summary>
		static Control Open()
		{
			IUIPlugIn plugin = new UIPlugin();
			Control control = plugin.CreateUIControl();
			control.CreateControl();
			return control;
		}

		static ComboBox Stages(Control control) { return (ComboBox)control.Controls["comboBoxStages"]; }
		static ComboBox Filters(Control control) { return (ComboBox)control.Controls["comboBoxFilter"]; }
		static NumericUpDown Af(Control control) { return (NumericUpDown)control.Controls["numericUpDownAF"]; }
		static string Config(Control control) { return ((IUIControl)control).Config; }
		static void SetConfig(Control control, string xml) { ((IUIControl)control).Config = xml; }

		/// <summary>
		/// Reads the sampler at child position id and asserts its ID matches, so it relies on
		/// Config writing one sampler per stage in stage order; Type 2 with AF 16 comes back as
		/// "2/16".
		/// </summary>
		static string Sampler(Control control, int id)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Config(control));
			XmlElement sampler = (XmlElement)doc.DocumentElement.ChildNodes[id];
			Assert.Equal(id.ToString(), sampler.GetAttribute("ID"));
			return sampler.GetAttribute("Type") + "/" + sampler.GetAttribute("AF");
		}

		[Fact]
		public void LoadingThePlugInGivesAControlWhoseConfigNamesItsTypename()
		{
			IUIPlugIn plugin = new UIPlugin();
			Assert.Equal("AF Control", plugin.Displayname);
			Assert.Null(plugin.Displayicon);
			IUIControl control = Assert.IsAssignableFrom<IUIControl>(plugin.CreateUIControl());
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(control.Config);
			Assert.Equal(plugin.Typename, doc.DocumentElement.GetAttribute("Type"));
		}

		[Fact]
		public void ThePanelShowsSixteenStagesFiveFiltersLabelsAndTooltips()
		{
			Control control = Open();
			ComboBox stages = Stages(control);
			Assert.Equal(16, stages.Items.Count);
			for (int i = 0; i < 16; i++)
				Assert.Equal(string.Format(Default, i), stages.Items[i].ToString());
			Assert.Equal(DrawMode.OwnerDrawFixed, stages.DrawMode);
			Assert.Equal(new object[] { "Point", "Linear", "Anisotropic", "PyramidalQuad", "GaussianQuad" }, Filters(control).Items.Cast<object>());
			Assert.Equal(1, Af(control).Minimum);
			Assert.Equal(256, Af(control).Maximum);
			Assert.Equal("Stage:", control.Controls["labelStages"].Text);
			Assert.Equal("Max. AF:", control.Controls["label1"].Text);

			// Reads the tooltip texts straight from UIControl's own resources, the same source the
			// panel is given its tooltips from, and compares them with what the private tooltip
			// field holds.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIControl));
			ToolTip toolTip = (ToolTip)typeof(UIControl).GetField("ballonToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
			foreach (string name in new[] { "comboBoxStages", "comboBoxFilter", "numericUpDownAF" })
			{
				string text = resources.GetString(name + ".ToolTip");
				Assert.NotNull(text);
				Assert.Equal(text, toolTip.GetToolTip(control.Controls[name]));
			}
		}

		[Fact]
		public void EditingAStageUpdatesItsLineAndConfigAndEachStageShowsItsOwnValues()
		{
			Control control = Open();
			// The filter and AF edits land on whichever stage is selected, so stage 3 is picked
			// first.
			Stages(control).SelectedIndex = 3;
			Filters(control).SelectedIndex = 2;
			Af(control).Value = 16;
			Assert.Equal("Stage: 03\tFilter: Anisotropic\tMaxAF: 16", Stages(control).Items[3].ToString());
			Assert.Equal("2/16", Sampler(control, 3));

			// Stage 4 was never edited, so the panel must show the defaults, filter 0 and AF 1,
			// rather than keeping stage 3's values.
			Stages(control).SelectedIndex = 4;
			Assert.Equal(0, Filters(control).SelectedIndex);
			Assert.Equal(1, Af(control).Value);
			Stages(control).SelectedIndex = 3;
			Assert.Equal(2, Filters(control).SelectedIndex);
			Assert.Equal(16, Af(control).Value);
		}

		[Fact]
		public void TypedAfReachesTheStageThroughTheTimer()
		{
			Control control = Open();
			// Typed into the spinner's text box and not committed: only the timer hands it on.
			Af(control).Controls.OfType<TextBox>().Single().Text = "8";
			// Polls for up to three seconds; DoEvents pumps the message loop so the timer's ticks
			// can run on this thread.
			DateTime end = DateTime.Now.AddSeconds(3);
			while (Sampler(control, 0) != "0/8" && DateTime.Now < end)
				Application.DoEvents();
			Assert.Equal("0/8", Sampler(control, 0));
		}

		[Fact]
		public void ConfigWritesSixteenSamplersInStageOrder()
		{
			// The whole Config is compared as one string, so attribute order and formatting count;
			// every untouched stage has Type 0 and AF 1.
			StringBuilder expected = new StringBuilder("<Plugin Type=\"AFControl\">");
			for (int i = 0; i < 16; i++)
				expected.AppendFormat("<Sampler ID=\"{0}\" Type=\"0\" AF=\"1\" />", i);
			Assert.Equal(expected + "</Plugin>", Config(Open()));
		}

		[Fact]
		public void ConfigSetLoadsTheSamplersAndShowsTheSelectedStageAtOnce()
		{
			Control control = Open();
			// Stage 0 is selected when this Config is set, so the lists must show its Type 1 and
			// AF 8 at once, while stage 9 shows only in its line.
			SetConfig(control, "<Plugin Type=\"AFControl\"><Sampler ID=\"9\" Type=\"3\" AF=\"64\"/><Sampler ID=\"0\" Type=\"1\" AF=\"8\"/></Plugin>");
			Assert.Equal("1/8", Sampler(control, 0));
			Assert.Equal("3/64", Sampler(control, 9));
			Assert.Equal("Stage: 09\tFilter: PyramidalQuad\tMaxAF: 64", Stages(control).Items[9].ToString());
			Assert.Equal(1, Filters(control).SelectedIndex);
			Assert.Equal(8, Af(control).Value);

			Control copy = Open();
			// Setting one control's Config on a fresh one must give back identical text.
			SetConfig(copy, Config(control));
			Assert.Equal(Config(control), Config(copy));
		}

		[Fact]
		public void ConfigSetClampsIdTypeAndAf()
		{
			Control control = Open();
			// ID -3 becomes 0, Type 9 becomes 4 and AF 0 becomes 1, giving "4/1"; ID 40 becomes
			// 15, Type -1 becomes 0 and AF 300 becomes 256.
			SetConfig(control, "<Plugin><Sampler ID=\"-3\" Type=\"9\" AF=\"0\"/><Sampler ID=\"40\" Type=\"-1\" AF=\"300\"/></Plugin>");
			Assert.Equal("4/1", Sampler(control, 0));
			Assert.Equal("0/256", Sampler(control, 15));
			Assert.Equal(1, Af(control).Value);
			Stages(control).SelectedIndex = 15;
			Assert.Equal(256, Af(control).Value);
		}

		[Fact]
		public void ConfigSetSkipsAMalformedSamplerAndStartsFromTheDefaults()
		{
			Control control = Open();
			string defaults = Config(control);
			// Stage 2 has an unreadable Type and stage 3 has none; both keep the defaults while
			// the samplers around them still load.
			SetConfig(control, "<Plugin><Sampler ID=\"1\" Type=\"2\" AF=\"4\"/><Sampler ID=\"2\" Type=\"x\" AF=\"4\"/><Sampler ID=\"3\" AF=\"4\"/><Sampler ID=\"5\" Type=\"1\" AF=\"2\"/></Plugin>");
			Assert.Equal("2/4", Sampler(control, 1));
			Assert.Equal("0/1", Sampler(control, 2));
			Assert.Equal("0/1", Sampler(control, 3));
			Assert.Equal("1/2", Sampler(control, 5));

			// A new Config first resets every stage, so stage 1 loses the "2/4" it had before.
			SetConfig(control, "<Plugin><Sampler ID=\"5\" Type=\"3\" AF=\"16\"/></Plugin>");
			Assert.Equal("0/1", Sampler(control, 1));
			Assert.Equal("3/16", Sampler(control, 5));

			// XML that does not close loads nothing, leaving exactly the Config captured before
			// any was set.
			SetConfig(control, "<Plugin><Sampler ID=\"5\"");
			Assert.Equal(defaults, Config(control));
		}
	}
}

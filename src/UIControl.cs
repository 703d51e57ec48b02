/*
 * Edits settings for 16 stages and turns them to and from XML through the Config property. Each
 * stage holds a filter index, that filter's display text and a maximum AF value from 1 to 256. The
 * stage combo box owns the Stage objects. Picking a stage copies its values into the filter combo
 * and the AF spinner, and edits in those controls write back into the selected Stage. AF edits
 * reach UpdateMaxAf from ValueChanged, Leave and a UI-thread timer. Setting Config first resets
 * all stages to defaults, so stages the XML leaves out keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using DXCTPlugin;
using ToolTipLibrary;

namespace AFControlUI
{
	public class UIControl : System.Windows.Forms.UserControl , IUIControl
	{
		/// <summary>
		/// One row of the stage combo box; nr is its index 0..15 and filter indexes
		/// comboBoxFilter.Items.
		/// </summary>
		protected class Stage
		{
			public int nr;
			public int filter;
			public string filterName;
			public int maxaf;

			public Stage(int nr)
			{
				this.nr = nr;
				filter = 0;
				filterName = "Point";
				maxaf = 1;
			}
			public override string ToString()
			{
				// The tabs line up with the tab stops in comboItemFormat when the row is
				// owner-drawn; for example, stage 3 prints as "Stage: 03", then the filter name,
				// then the AF value.
				return string.Format("Stage: {0:00}\tFilter: {1}\tMaxAF: {2}", nr, filterName,maxaf) ;
			}
		}
		
		private System.Windows.Forms.ComboBox comboBoxFilter;
		private System.Windows.Forms.NumericUpDown numericUpDownAF;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelStages;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.ComboBox comboBoxStages;
		protected System.Drawing.StringFormat comboItemFormat = new StringFormat(); 
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Timers.Timer timer;
		private ToolTipLibrary.BallonToolTip ballonToolTip;

		public UIControl()
		{
			// This call is required by the designer.
			InitializeComponent();

            meldaren.Resources.ResourceManager resman =
                new meldaren.Resources.ResourceManager(typeof(UIControl));
            resman.SetPropertiesFromResources(Controls, ballonToolTip);
			// These tab stops are used by comboBoxStages_DrawItem to align the tab-separated
			// columns that Stage.ToString produces.
			comboItemFormat.SetTabStops(0, new float[]{70,100});
			for(int i=0;i<16;i++)
			{
				comboBoxStages.Items.Add(new Stage(i));
			}
			// Selecting index 0 fires comboBoxStages_SelectedIndexChanged, which loads stage 0's
			// defaults into the filter combo and the AF spinner.
			comboBoxStages.SelectedIndex = 0;
		}

		#region IUIControl interface

		public string Config
		{
			get	
			{
				return GetXmlConfig();
			}
			set	
			{
				// Resetting first means broken or partial XML still leaves every stage at its
				// defaults rather than at values from the previous config.
				ResetState();
				LoadXml(value);
			}
		}

		#endregion
		#region XML-Handling

		protected void ResetState()
		{
			comboBoxStages.Items.Clear();
			for(int i=0;i<16;i++)
			{
				comboBoxStages.Items.Add(new Stage(i));
			}
			comboBoxStages.SelectedIndex = 0;

		}

		protected void LoadXml(string xml)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				XmlElement plugin = doc.DocumentElement;
				if (plugin == null)
					return;
				// GetElementsByTagName searches all descendants, not only direct children, and
				// each Sampler is applied in turn. A later Sampler with the same ID overwrites an
				// earlier one.
				XmlNodeList smplist = plugin.GetElementsByTagName("Sampler");
				foreach(XmlElement sampler in smplist)
				{
					LoadSampler(sampler);
				}			
				// The Stage objects were changed in place without changing the selection, so no
				// event fires; this call pushes the selected stage's new values into the editors.
				comboBoxStages_SelectedIndexChanged(comboBoxStages, EventArgs.Empty);
				comboBoxStages.Invalidate();
			}
			catch
			{
				// config ist falsch -> aussteigen, aber defaults nicht vergessen!			
			}
		}


		protected void LoadSampler(XmlElement sampler)
		{
			try
			{
				// A non-numeric attribute makes Convert.ToInt32 throw, and the empty catch then
				// skips only this sampler.
				int ID = Convert.ToInt32(sampler.GetAttribute("ID"));
				if (ID<0)
					ID = 0;
				if (ID>15)
					ID = 15;
				// Type is clamped to the five entries of comboBoxFilter, so 7 becomes 4.
				int type = Convert.ToInt32(sampler.GetAttribute("Type"));
				if (type<0)
					type = 0;
				if (type>4)
					type = 4;
				int af = Convert.ToInt32(sampler.GetAttribute("AF"));
				// Items[ID] cannot go out of range because ID is clamped to 0..15 above, and AF is
				// clamped to the spinner's 1..256 so that selecting the stage can set it.
				if (af<1)
					af = 1;
				if (af>256)
					af = 256;
				Stage st = (Stage)comboBoxStages.Items[ID];
				if (st == null)
					return;
				st.filter = type;
				// The name comes from the filter combo so it matches the text shown when that
				// filter is picked by hand.
				st.filterName = comboBoxFilter.Items[type].ToString();
				st.maxaf = af;
			}
			catch{}
		}


		
		/// <summary>
		/// Writes all 16 stages in index order under one Plugin root whose Type is AFControl.
		/// </summary>
		protected string GetXmlConfig()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement plugin = doc.CreateElement("Plugin");
			plugin.SetAttribute("Type", "AFControl");
			for(int stage=0; stage <16; stage++)
				plugin.AppendChild(GetSamplerElement(doc, stage));
			doc.AppendChild(plugin);
			return doc.InnerXml;
		}

		protected XmlElement GetSamplerElement(XmlDocument doc, int Index)
		{
			XmlElement sampler = doc.CreateElement("Sampler");
			// Relies on Items holding 16 Stage objects in index order, as the constructor and
			// ResetState build them.
			Stage st = (Stage)comboBoxStages.Items[Index];
			if (st == null)
				return sampler;
			sampler.SetAttribute("ID", st.nr.ToString());
			sampler.SetAttribute("Type", st.filter.ToString());
			sampler.SetAttribute("AF", st.maxaf.ToString());
			return sampler;
		}
	
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The timer is not in components, so it is stopped here.
				timer.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UIControl));
            this.comboBoxFilter = new System.Windows.Forms.ComboBox();
            this.numericUpDownAF = new System.Windows.Forms.NumericUpDown();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxStages = new System.Windows.Forms.ComboBox();
            this.labelStages = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFilter = new System.Windows.Forms.Label();
            this.timer = new System.Timers.Timer();
            this.ballonToolTip = new ToolTipLibrary.BallonToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.AccessibleDescription = resources.GetString("comboBoxFilter.AccessibleDescription");
            this.comboBoxFilter.AccessibleName = resources.GetString("comboBoxFilter.AccessibleName");
            this.comboBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxFilter.Anchor")));
            this.comboBoxFilter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFilter.BackgroundImage")));
            this.comboBoxFilter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxFilter.Dock")));
            this.comboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilter.Enabled = ((bool)(resources.GetObject("comboBoxFilter.Enabled")));
            this.comboBoxFilter.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxFilter.Font")));
            this.comboBoxFilter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxFilter.ImeMode")));
            this.comboBoxFilter.IntegralHeight = ((bool)(resources.GetObject("comboBoxFilter.IntegralHeight")));
            this.comboBoxFilter.ItemHeight = ((int)(resources.GetObject("comboBoxFilter.ItemHeight")));
            this.comboBoxFilter.Items.AddRange(new object[] {
            resources.GetString("comboBoxFilter.Items"),
            resources.GetString("comboBoxFilter.Items1"),
            resources.GetString("comboBoxFilter.Items2"),
            resources.GetString("comboBoxFilter.Items3"),
            resources.GetString("comboBoxFilter.Items4")});
            this.comboBoxFilter.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxFilter.Location")));
            this.comboBoxFilter.MaxDropDownItems = ((int)(resources.GetObject("comboBoxFilter.MaxDropDownItems")));
            this.comboBoxFilter.MaxLength = ((int)(resources.GetObject("comboBoxFilter.MaxLength")));
            this.comboBoxFilter.Name = "comboBoxFilter";
            this.comboBoxFilter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxFilter.RightToLeft")));
            this.comboBoxFilter.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxFilter.Size")));
            this.comboBoxFilter.TabIndex = ((int)(resources.GetObject("comboBoxFilter.TabIndex")));
            this.comboBoxFilter.Text = resources.GetString("comboBoxFilter.Text");
            this.comboBoxFilter.Visible = ((bool)(resources.GetObject("comboBoxFilter.Visible")));
            this.comboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilter_SelectedIndexChanged);
            // 
            // numericUpDownAF
            // 
            this.numericUpDownAF.AccessibleDescription = resources.GetString("numericUpDownAF.AccessibleDescription");
            this.numericUpDownAF.AccessibleName = resources.GetString("numericUpDownAF.AccessibleName");
            this.numericUpDownAF.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownAF.Anchor")));
            this.numericUpDownAF.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownAF.Dock")));
            this.numericUpDownAF.Enabled = ((bool)(resources.GetObject("numericUpDownAF.Enabled")));
            this.numericUpDownAF.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownAF.Font")));
            this.numericUpDownAF.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownAF.ImeMode")));
            this.numericUpDownAF.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownAF.Location")));
            this.numericUpDownAF.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.numericUpDownAF.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAF.Name = "numericUpDownAF";
            this.numericUpDownAF.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownAF.RightToLeft")));
            this.numericUpDownAF.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownAF.Size")));
            this.numericUpDownAF.TabIndex = ((int)(resources.GetObject("numericUpDownAF.TabIndex")));
            this.numericUpDownAF.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownAF.TextAlign")));
            this.numericUpDownAF.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownAF.ThousandsSeparator")));
            this.numericUpDownAF.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownAF.UpDownAlign")));
            this.numericUpDownAF.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAF.Visible = ((bool)(resources.GetObject("numericUpDownAF.Visible")));
            this.numericUpDownAF.ValueChanged += new System.EventHandler(this.numericUpDownAF_ValueChanged);
            this.numericUpDownAF.Leave += new System.EventHandler(this.numericUpDownAF_Leave);
            // 
            // labelTitle
            // 
            this.labelTitle.AccessibleDescription = resources.GetString("labelTitle.AccessibleDescription");
            this.labelTitle.AccessibleName = resources.GetString("labelTitle.AccessibleName");
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTitle.Anchor")));
            this.labelTitle.AutoSize = ((bool)(resources.GetObject("labelTitle.AutoSize")));
            this.labelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTitle.Dock")));
            this.labelTitle.Enabled = ((bool)(resources.GetObject("labelTitle.Enabled")));
            this.labelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelTitle.Font")));
            this.labelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelTitle.Image")));
            this.labelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.ImageAlign")));
            this.labelTitle.ImageIndex = ((int)(resources.GetObject("labelTitle.ImageIndex")));
            this.labelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTitle.ImeMode")));
            this.labelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelTitle.Location")));
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTitle.RightToLeft")));
            this.labelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelTitle.Size")));
            this.labelTitle.TabIndex = ((int)(resources.GetObject("labelTitle.TabIndex")));
            this.labelTitle.Text = resources.GetString("labelTitle.Text");
            this.labelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.TextAlign")));
            this.labelTitle.Visible = ((bool)(resources.GetObject("labelTitle.Visible")));
            // 
            // comboBoxStages
            // 
            this.comboBoxStages.AccessibleDescription = resources.GetString("comboBoxStages.AccessibleDescription");
            this.comboBoxStages.AccessibleName = resources.GetString("comboBoxStages.AccessibleName");
            this.comboBoxStages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxStages.Anchor")));
            this.comboBoxStages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxStages.BackgroundImage")));
            this.comboBoxStages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxStages.Dock")));
            this.comboBoxStages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStages.DropDownWidth = 276;
            this.comboBoxStages.Enabled = ((bool)(resources.GetObject("comboBoxStages.Enabled")));
            this.comboBoxStages.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxStages.Font")));
            this.comboBoxStages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxStages.ImeMode")));
            this.comboBoxStages.IntegralHeight = ((bool)(resources.GetObject("comboBoxStages.IntegralHeight")));
            this.comboBoxStages.ItemHeight = ((int)(resources.GetObject("comboBoxStages.ItemHeight")));
            this.comboBoxStages.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxStages.Location")));
            this.comboBoxStages.MaxDropDownItems = ((int)(resources.GetObject("comboBoxStages.MaxDropDownItems")));
            this.comboBoxStages.MaxLength = ((int)(resources.GetObject("comboBoxStages.MaxLength")));
            this.comboBoxStages.Name = "comboBoxStages";
            this.comboBoxStages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxStages.RightToLeft")));
            this.comboBoxStages.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxStages.Size")));
            this.comboBoxStages.TabIndex = ((int)(resources.GetObject("comboBoxStages.TabIndex")));
            this.comboBoxStages.Text = resources.GetString("comboBoxStages.Text");
            this.comboBoxStages.Visible = ((bool)(resources.GetObject("comboBoxStages.Visible")));
            this.comboBoxStages.SelectedIndexChanged += new System.EventHandler(this.comboBoxStages_SelectedIndexChanged);
            this.comboBoxStages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxStages_DrawItem);
            // 
            // labelStages
            // 
            this.labelStages.AccessibleDescription = resources.GetString("labelStages.AccessibleDescription");
            this.labelStages.AccessibleName = resources.GetString("labelStages.AccessibleName");
            this.labelStages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStages.Anchor")));
            this.labelStages.AutoSize = ((bool)(resources.GetObject("labelStages.AutoSize")));
            this.labelStages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStages.Dock")));
            this.labelStages.Enabled = ((bool)(resources.GetObject("labelStages.Enabled")));
            this.labelStages.Font = ((System.Drawing.Font)(resources.GetObject("labelStages.Font")));
            this.labelStages.Image = ((System.Drawing.Image)(resources.GetObject("labelStages.Image")));
            this.labelStages.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStages.ImageAlign")));
            this.labelStages.ImageIndex = ((int)(resources.GetObject("labelStages.ImageIndex")));
            this.labelStages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStages.ImeMode")));
            this.labelStages.Location = ((System.Drawing.Point)(resources.GetObject("labelStages.Location")));
            this.labelStages.Name = "labelStages";
            this.labelStages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStages.RightToLeft")));
            this.labelStages.Size = ((System.Drawing.Size)(resources.GetObject("labelStages.Size")));
            this.labelStages.TabIndex = ((int)(resources.GetObject("labelStages.TabIndex")));
            this.labelStages.Text = resources.GetString("labelStages.Text");
            this.labelStages.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStages.TextAlign")));
            this.labelStages.Visible = ((bool)(resources.GetObject("labelStages.Visible")));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // labelFilter
            // 
            this.labelFilter.AccessibleDescription = resources.GetString("labelFilter.AccessibleDescription");
            this.labelFilter.AccessibleName = resources.GetString("labelFilter.AccessibleName");
            this.labelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFilter.Anchor")));
            this.labelFilter.AutoSize = ((bool)(resources.GetObject("labelFilter.AutoSize")));
            this.labelFilter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFilter.Dock")));
            this.labelFilter.Enabled = ((bool)(resources.GetObject("labelFilter.Enabled")));
            this.labelFilter.Font = ((System.Drawing.Font)(resources.GetObject("labelFilter.Font")));
            this.labelFilter.Image = ((System.Drawing.Image)(resources.GetObject("labelFilter.Image")));
            this.labelFilter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFilter.ImageAlign")));
            this.labelFilter.ImageIndex = ((int)(resources.GetObject("labelFilter.ImageIndex")));
            this.labelFilter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFilter.ImeMode")));
            this.labelFilter.Location = ((System.Drawing.Point)(resources.GetObject("labelFilter.Location")));
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFilter.RightToLeft")));
            this.labelFilter.Size = ((System.Drawing.Size)(resources.GetObject("labelFilter.Size")));
            this.labelFilter.TabIndex = ((int)(resources.GetObject("labelFilter.TabIndex")));
            this.labelFilter.Text = resources.GetString("labelFilter.Text");
            this.labelFilter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFilter.TextAlign")));
            this.labelFilter.Visible = ((bool)(resources.GetObject("labelFilter.Visible")));
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.SynchronizingObject = this;
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
            // 
            // UIControl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.labelFilter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelStages);
            this.Controls.Add(this.comboBoxStages);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.numericUpDownAF);
            this.Controls.Add(this.comboBoxFilter);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "UIControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		private void comboBoxFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Stage st = (Stage)this.comboBoxStages.SelectedItem;
			if (st != null)
			{
				st.filter = comboBoxFilter.SelectedIndex;
				// In a DropDownList combo, Text is the selected entry's text.
				st.filterName = comboBoxFilter.Text;
				comboBoxStages.Invalidate();
			}		
		}

		private void numericUpDownAF_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateMaxAf();
		}

		/// <summary>
		/// Leave and the timer give extra chances to commit a value typed into the spinner, since
		/// typed text may not update Value until it is validated.
		/// </summary>
		private void numericUpDownAF_Leave(object sender, System.EventArgs e)
		{
			UpdateMaxAf();

		}

		private void comboBoxStages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Stage st = (Stage)this.comboBoxStages.SelectedItem;
			if (st == null)
				return;
			this.comboBoxFilter.SelectedIndex = st.filter;
			// If Value changes, ValueChanged runs UpdateMaxAf, which finds it equal to st.maxaf
			// and does nothing.
			this.numericUpDownAF.Value = st.maxaf;		
		}


		private void comboBoxStages_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Index -1 is passed when there is no item to draw.
			if (e.Index == -1)
				return;
			e.DrawBackground();
			using (Brush brush = new SolidBrush(e.ForeColor))
				e.Graphics.DrawString(comboBoxStages.Items[e.Index].ToString(), comboBoxStages.Font, brush, e.Bounds, comboItemFormat);
			e.DrawFocusRectangle();
		}


		/// <summary>
		/// Runs on the UI thread because the timer's SynchronizingObject is this control.
		/// </summary>
		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e){UpdateMaxAf();}
		private void UpdateMaxAf()
		{
			Stage st = comboBoxStages.SelectedItem as Stage; 
			if (st == null)
				return;
			int af = (int)numericUpDownAF.Value;
			// Returning on equal values avoids repainting the stage list on every timer tick.
			if (af == st.maxaf)
				return;
			st.maxaf = af;
			comboBoxStages.Invalidate();
		}
	}
}

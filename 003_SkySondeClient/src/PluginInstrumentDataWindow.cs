using System;
using System.Drawing;
using System.Windows.Forms;
using PluginReference;

namespace SkySonde_Client
{
    /// <summary>
    /// One tab page per enabled plug-in, holding the plug-in's data view. Closing the window by
    /// the user only hides it, so Show() brings back the same window with the same views.
    /// </summary>
    public class PluginInstrumentDataWindow : Form
    {
        private System.Windows.Forms.TabControl pluginTabControl;

        /// <summary>
        /// The size of the largest plug-in view; the window is made big enough for it when loaded.
        /// </summary>
        private Size largestViewSize = Size.Empty;

        public PluginInstrumentDataWindow()
        {
            InitializeComponent();

            // The view of every enabled plug-in is made here, once: a plug-in's ParsePacket
            // writes into its view, so the view has to exist before packets arrive.
            foreach (PluginBase plugin in PluginLoader.EnabledPluginList)
            {
                Panel view = plugin.GetDataViewPanel();
                largestViewSize = new Size(Math.Max(largestViewSize.Width, view.Width), Math.Max(largestViewSize.Height, view.Height));

                TabPage page = new TabPage(plugin.InstrumentName);
                page.Controls.Add(view);
                this.pluginTabControl.TabPages.Add(page);
            }
        }

        private void PluginInstrumentDataWindow_Load(object sender, EventArgs e)
        {
            // The tabs are laid out only by now, so the space they and the page borders take is
            // known here: the window is made big enough for the largest view plus that space.
            Size frame = this.pluginTabControl.Size - this.pluginTabControl.DisplayRectangle.Size;
            this.ClientSize = largestViewSize + frame;
        }

        private void PluginInstrumentDataWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void InitializeComponent()
        {
            this.pluginTabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // pluginTabControl
            // 
            this.pluginTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pluginTabControl.Location = new System.Drawing.Point(0, 0);
            this.pluginTabControl.Name = "pluginTabControl";
            this.pluginTabControl.SelectedIndex = 0;
            this.pluginTabControl.Size = new System.Drawing.Size(400, 300);
            this.pluginTabControl.TabIndex = 0;
            // 
            // PluginInstrumentDataWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.pluginTabControl);
            this.Name = "PluginInstrumentDataWindow";
            this.Text = "Plug-in Instrument Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PluginInstrumentDataWindow_FormClosing);
            this.Load += new System.EventHandler(this.PluginInstrumentDataWindow_Load);
            this.ResumeLayout(false);

        }
    }
}

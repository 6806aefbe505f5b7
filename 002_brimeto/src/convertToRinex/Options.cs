/*
 * Shows the conversion defaults in a property grid on a CfileConversionInfo built from
 * convert2Rinex.fileConversionDefaults. OK puts that object in place of the defaults. Cancel has
 * no handler and only closes the dialog through its DialogResult.
 */
using System;
using System.Windows.Forms;

namespace brimeto.convertToRinex
{
    /// <summary>
    /// The Options dialog: edits a copy of the conversion defaults, which OK makes the defaults and
    /// Cancel drops.
    /// </summary>
    public class Options : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private brimeto.rinex.CfileConversionInfo defaults;

        /// <summary>
        /// Constructor method.
        /// </summary>
        public Options()
        {
            // Built before InitializeComponent because the grid's SelectedObject is set from this
            // field there.
            defaults = new brimeto.rinex.CfileConversionInfo(convert2Rinex.fileConversionDefaults);
            InitializeComponent();
        }

        /// <summary>
        /// Event handler for the OK button.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The edited object itself becomes the defaults. The form is closed by the button's
            // DialogResult.
            convert2Rinex.fileConversionDefaults = defaults;
        }

        private void InitializeComponent()
        {
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.SelectedObject = defaults;
            this.okButton.Text = "OK";
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.buttonPanel.Height = 36;
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.okButton);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(480, 520);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.buttonPanel);
            this.Text = "Options";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        }
    }
}

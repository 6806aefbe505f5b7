/*
 * Builds and fills a modal About dialog. The constructor first runs the static InitializeRuntime
 * step and then InitializeComponent, which creates the controls and applies the designer
 * resources. It then replaces the control texts with strings from a separate named resource set,
 * combined with assembly metadata that the Assembly* methods read by reflection. Clicking the link
 * label opens a fixed web page, and the single button closes the dialog with a Cancel result.
 */
namespace brimeto.convertToRinex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal partial class AboutBox : Form
    {
        private IContainer components;
        /// <summary>
        /// These controls are created in InitializeComponent and stay null until it runs.
        /// </summary>
        private Label labelOpen;
        private Label labelUsing;
        private Label labelVersion;
        private LinkLabel linkLabelHomepage;
        private PictureBox pictureBoxGcs;
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel;
        private TextBox textBoxOpen;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AboutBox()
        {
            ResourceManager resources = default(ResourceManager);
            // The static runtime step runs before any control exists.
            InitializeRuntime();
            lZtVM5AmpZsR7Af4IUP(this);
            // This call must come before the text assignments below, or they would hit null
            // fields. The texts set afterwards replace those the designer resources applied.
            this.InitializeComponent();
            // GetString returns null for a missing key, and concatenating null gives an empty
            // string, so a missing entry leaves only the appended value.
            resources = new ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", typeof(AboutBox).Assembly);
            // The caption is the resource text, a space, then the assembly title. With text "X"
            // and title "Conv", it reads "X Conv".
            this.Text = string.Format(resources.GetString("ABOUT.Text") + " {0}", this.AssemblyTitle());
            this.labelUsing.Text = this.AssemblyProduct();
            this.labelUsing.Text = resources.GetString("USING.Text");
            this.labelVersion.Text = string.Format(resources.GetString("VERSION.Text") + " {0}", this.AssemblyVersion());
            this.labelOpen.Text = resources.GetString("OPEN_BUTTON.Text");
            // The link shows the company from assembly metadata, or nothing when that attribute is
            // absent.
            this.linkLabelHomepage.Text = this.AssemblyCompany();
            this.textBoxOpen.Text = resources.GetString("OPEN_TEXTBOX.Text");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Form_Load(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The container is released only on the explicit disposing path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Column 0 holds the picture, spanning all six rows. Column 1 stacks the texts, link,
        /// read-only box and button in rows 0 to 5. ApplyResources looks resources up by the
        /// designer names such as "label1", not by the field names. The button is both the
        /// AcceptButton and DialogResult.Cancel, so Enter also closes the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = default(ComponentResourceManager);
            resources = new ComponentResourceManager(typeof(AboutBox));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.pictureBoxGcs = new PictureBox();
            this.labelUsing = new Label();
            this.labelVersion = new Label();
            this.labelOpen = new Label();
            this.textBoxOpen = new TextBox();
            this.buttonCancel = new Button();
            this.linkLabelHomepage = new LinkLabel();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGcs)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel.AccessibleDescription = null;
            this.tableLayoutPanel.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel1");
            this.tableLayoutPanel.BackgroundImage = null;
            this.tableLayoutPanel.Controls.Add(this.pictureBoxGcs, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelUsing, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelVersion, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelOpen, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.textBoxOpen, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.buttonCancel, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.linkLabelHomepage, 1, 3);
            this.tableLayoutPanel.Font = null;
            this.tableLayoutPanel.Name = "tableLayoutPanel1";
            //
            // pictureBoxGCS
            //
            this.pictureBoxGcs.AccessibleDescription = null;
            this.pictureBoxGcs.AccessibleName = null;
            resources.ApplyResources(this.pictureBoxGcs, "pictureBoxGCS");
            this.pictureBoxGcs.BackgroundImage = null;
            this.pictureBoxGcs.Font = null;
            this.pictureBoxGcs.ImageLocation = null;
            this.pictureBoxGcs.Name = "pictureBoxGCS";
            this.tableLayoutPanel.SetRowSpan(this.pictureBoxGcs, 6);
            this.pictureBoxGcs.TabStop = false;
            //
            // label2
            //
            this.labelUsing.AccessibleDescription = null;
            this.labelUsing.AccessibleName = null;
            resources.ApplyResources(this.labelUsing, "label2");
            this.labelUsing.Font = null;
            this.labelUsing.MaximumSize = new Size(0, 17);
            this.labelUsing.Name = "label2";
            //
            // label3
            //
            this.labelVersion.AccessibleDescription = null;
            this.labelVersion.AccessibleName = null;
            resources.ApplyResources(this.labelVersion, "label3");
            this.labelVersion.Font = null;
            this.labelVersion.MaximumSize = new Size(0, 17);
            this.labelVersion.Name = "label3";
            //
            // label1
            //
            this.labelOpen.AccessibleDescription = null;
            this.labelOpen.AccessibleName = null;
            resources.ApplyResources(this.labelOpen, "label1");
            this.labelOpen.Font = null;
            this.labelOpen.MaximumSize = new Size(0, 17);
            this.labelOpen.Name = "label1";
            //
            // textBox1
            //
            this.textBoxOpen.AccessibleDescription = null;
            this.textBoxOpen.AccessibleName = null;
            resources.ApplyResources(this.textBoxOpen, "textBox1");
            this.textBoxOpen.BackgroundImage = null;
            this.textBoxOpen.Font = null;
            this.textBoxOpen.Name = "textBox1";
            this.textBoxOpen.ReadOnly = true;
            this.textBoxOpen.TabStop = false;
            //
            // buttonCancel
            //
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            //
            // linkLabel1
            //
            this.linkLabelHomepage.AccessibleDescription = null;
            this.linkLabelHomepage.AccessibleName = null;
            resources.ApplyResources(this.linkLabelHomepage, "linkLabel1");
            this.linkLabelHomepage.Font = null;
            this.linkLabelHomepage.Name = "linkLabel1";
            this.linkLabelHomepage.TabStop = true;
            this.linkLabelHomepage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelHomepage_LinkClicked);
            //
            // AboutBox
            //
            this.AcceptButton = this.buttonCancel;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.Form_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGcs)).EndInit();
            this.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabelHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The page opens in the system's default handler, and a failure to start it is not
            // caught here.
            Process.Start("https://projects.example/gcs-converter");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyCompany()
        {
            // Like the metadata methods below it, this returns the first matching attribute, or an
            // empty string when the assembly has none.
            object[] attributes = (object[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if ((attributes.Length == 0))
            {
                return "";
            }

            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyCopyright()
        {
            object[] attributes = (object[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if ((attributes.Length == 0))
            {
                return "";
            }

            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyDescription()
        {
            object[] attributes = (object[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if ((attributes.Length == 0))
            {
                return "";
            }

            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyProduct()
        {
            object[] attributes = (object[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if ((attributes.Length == 0))
            {
                return "";
            }

            return ((AssemblyProductAttribute)attributes[0]).Product;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyTitle()
        {
            object[] attributes = (object[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            AssemblyTitleAttribute titleAttribute = default(AssemblyTitleAttribute);
            if ((attributes.Length > 0))
            {
                titleAttribute = ((AssemblyTitleAttribute)attributes[0]);
                // An empty title counts as absent and falls through to the file name.
                if ((titleAttribute.Title != ""))
                {
                    return titleAttribute.Title;
                }
            }

            // The fallback strips the folder and extension from the assembly location. For
            // example, ".../Conv.exe" gives "Conv".
            return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public string AssemblyVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            xWbfRQdvYmjg8KV2MP0.EtV4J2deGAfcat7Bk0I.EHlcBsLzuPKBB();
        }
    }
}

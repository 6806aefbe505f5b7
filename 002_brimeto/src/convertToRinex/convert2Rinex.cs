/*
 * Hosts a window that converts receiver data files to RINEX. Opening files builds one
 * conversion-info object and one status object per file and lists the files under a folder node in
 * the tree. The shared CrinexConverter then scans each file, and selecting a node shows that
 * file's info in the property grid. The Options dialog edits the static defaults shared with the
 * converter; they are then copied onto the loaded files and saved to user settings. Convert walks
 * the per-file arrays in order, with converter callbacks writing to the message box and stepping
 * the progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

using brimeto.rinex;
using brimeto.convertToRinex.Properties;

using brimeto.@file;

namespace brimeto.convertToRinex
{
    /// <summary>
    /// This class exposes the Dialog used to convert receiver data files to RINEX.
    /// </summary>
    public class convert2Rinex : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem convertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        /// <summary>
        /// One entry per file from the last open-dialog selection, in the dialog's order; null
        /// until files are first chosen, which applyConversionOptions checks. The property grid
        /// edits these objects directly.
        /// </summary>
        private brimeto.rinex.CfileConversionInfo[] fileConversionInfos;
        /// <summary>
        /// Paths from the open dialog; its length sizes both per-file arrays.
        /// </summary>
        private string[] fileList;
        /// <summary>
        /// Parallel to fileConversionInfos: slot i belongs to the same file and is handed back to
        /// the converter with that file's info during conversion.
        /// </summary>
        private brimeto.@file.CfileStatus[] fileStatusList;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        /// <summary>
        /// Static, so it holds the resource manager of the most recently constructed form; the open
        /// dialog reads its title and filter text through it.
        /// </summary>
        public static System.Resources.ResourceManager m_LocRM;
        /// <summary>
        /// One converter serves both scanning and converting, built with this form's message and
        /// progress callbacks.
        /// </summary>
        private brimeto.rinex.CrinexConverter rinexConverter;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.SplitContainer workSplitContainer;
        private System.Windows.Forms.SplitContainer menuSplitContainer;
        private System.Windows.Forms.SplitContainer fileSplitContainer;
        private System.Windows.Forms.TextBox messageView;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton convertToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.TreeView fileTreeView;

        /// <summary>
        /// Both accessors forward to the static field on CrinexConverter, so the form and the
        /// converter share one defaults object.
        /// </summary>
        static public brimeto.rinex.CfileConversionInfo fileConversionDefaults
        {
            get { return CrinexConverter.fileConversionDefaults; }
            set { CrinexConverter.fileConversionDefaults = value; }
        }

        /// <summary>
        /// Constructor method.
        /// </summary>
        public convert2Rinex()
        {
            // Must run first, since it creates every control that the handlers below use.
            InitializeComponent();
            
            // Created after InitializeComponent, so code run inside InitializeComponent cannot use
            // this resource manager; the resource name is used as it stands.
            m_LocRM = new System.Resources.ResourceManager("THj33d5ihYjF7XSQr1.sGRQsr7wLJ1JOepsBl", System.Reflection.Assembly.GetExecutingAssembly());
            // The callbacks are this form's own methods, so converter messages land in messageView
            // and progress steps in progressBar.
            rinexConverter = new CrinexConverter(statusMessageReportHandler, progressHandler);
        }

        /// <summary>
        /// Event handler for the Options button.
        /// </summary>
        private void optionsBtn_Click(object sender, EventArgs e)
        {
            Options dlg = new Options();
            // Owner ties the dialog to this form so it stays in front of it.
            dlg.Owner = this;
            // Cancelling leaves both the loaded files and the saved settings unchanged.
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            // Defaults are pushed onto the loaded files first, then persisted.
            applyConversionOptions();
            saveConversionDefaults();
        }

        /// <summary>
        /// Event handler for the About menu item.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox dlg = new AboutBox();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Write a message to the log window.
        /// </summary>
        /// <param name="msg"></param>
        private void statusMessageReportHandler(string msg)
        {
            // AppendText adds no line break, so each message must carry its own; ScrollToCaret
            // keeps the newest text in view.
            messageView.AppendText(msg);
            messageView.ScrollToCaret();
        }

        /// <summary>
        /// Apply the default conversion options to all input files.
        /// </summary>
        public void applyConversionOptions()
        {
            brimeto.rinex.CfileConversionInfo cinfo;

            // Only do this when we have input files.
            if (fileConversionInfos == null)
                return;
            // A non-null but empty array also returns here, so the loop below never runs on no
            // files.
            if (fileConversionInfos.Length <= 0)
                return;

            brimeto.rinex.CfileConversionInfo[] cArr = fileConversionInfos;
            // Copies field by field onto each file's own info object. The output folder is
            // overwritten only for files whose outFilePathIsGlobal is set, so a folder chosen per
            // file in the grid survives. For example, with two files where only the second is
            // global, only the second takes the default folder.
            for (int i = 0; i < cArr.Length; i++)
            {
                cinfo = cArr[i];
                // Set the default conversion options.
                cinfo.runBy                    = fileConversionDefaults.runBy;
                cinfo.observer                 = fileConversionDefaults.observer;
                cinfo.agency                   = fileConversionDefaults.agency;
                cinfo.logDoppler               = fileConversionDefaults.logDoppler;
                cinfo.logSNR                   = fileConversionDefaults.logSNR;
                cinfo.logClockOffset           = fileConversionDefaults.logClockOffset;
                cinfo.antInitiallyMoving       = fileConversionDefaults.antInitiallyMoving;
                cinfo.truncateMarkerNames      = fileConversionDefaults.truncateMarkerNames;
                cinfo.suppressMarkerNumberRecs = fileConversionDefaults.suppressMarkerNumberRecs;
                cinfo.suppressKinematicRecs    = fileConversionDefaults.suppressKinematicRecs;
                cinfo.logContinuousClock       = fileConversionDefaults.logContinuousClock;
                cinfo.logOnlyGPS               = fileConversionDefaults.logOnlyGPS;
                cinfo.outFileVersion           = fileConversionDefaults.outFileVersion;
                if (cinfo.outFilePathIsGlobal)
                    cinfo.outFilePath          = fileConversionDefaults.outFilePath;
            }

            // Reassigning SelectedObject makes the grid show the updated values. The selected
            // node's index among its siblings picks the array slot.
            if (fileTreeView.Nodes.Count > 0)
            {
                // Refresh the selected item.
                propertyGrid.SelectedObject = fileConversionInfos[fileTreeView.SelectedNode.Index];
            }
        }

        /// <summary>
        /// Store the default conversion options in the user settings.
        /// </summary>
        private void saveConversionDefaults()
        {
            // Each default is written to the user settings, and Save at the end persists them
            // together. Enum values are stored as ints, and the output extension is first mapped
            // to its type through DradeRen.ExtensionTypeConverter.
            Settings.Default.RunBy                    = fileConversionDefaults.runBy;
            Settings.Default.Observer                 = fileConversionDefaults.observer;
            Settings.Default.Agency                   = fileConversionDefaults.agency;
            Settings.Default.LogDoppler               = fileConversionDefaults.logDoppler;
            Settings.Default.LogSNR                   = fileConversionDefaults.logSNR;
            Settings.Default.LogClockOffset           = fileConversionDefaults.logClockOffset;
            Settings.Default.AntennaInMotion          = fileConversionDefaults.antInitiallyMoving;
            Settings.Default.TruncateMarkerNames      = fileConversionDefaults.truncateMarkerNames;
            Settings.Default.SuppressMarkerNumberRecs = fileConversionDefaults.suppressMarkerNumberRecs;
            Settings.Default.SuppressKinematicRecs    = fileConversionDefaults.suppressKinematicRecs;
            Settings.Default.LogContinuousClock       = fileConversionDefaults.logContinuousClock;
            Settings.Default.LogOnlyGPS               = fileConversionDefaults.logOnlyGPS;
            Settings.Default.MetFileGeneration        = (int)fileConversionDefaults.metFileGeneration;
            Settings.Default.OutputFolderIsGlobal     = fileConversionDefaults.outFilePathIsGlobal;
            Settings.Default.OutputFolder             = fileConversionDefaults.outFilePath;
            Settings.Default.OutputFileVersion        = (int)fileConversionDefaults.outFileVersion;
            Settings.Default.OutputFileExt            = (int)DradeRen.ExtensionTypeConverter.GetExtensionType(fileConversionDefaults.outFileExt);
            Settings.Default.OutputFileVersion        = (int)fileConversionDefaults.outFileVersion;
            Settings.Default.Save();
        }

        /// <summary>
        /// This Window Form exit action.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the window; Dispose below then releases components.
            this.Close();
        }

        /// <summary>
        /// Event handler for the Convert menu item.
        /// </summary>
        private void convertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item reuses the toolbar button's handler, so both paths disable and
            // re-enable the same controls.
            convertBtn_Click(sender, e);
        }

        /// <summary>
        /// This Window Form visual initialization method.
        /// </summary>
        private void convert2Rinex_Load(object sender, EventArgs e)
        {
            // Convert controls start disabled because the per-file arrays are still null;
            // FilesToConvert_Click enables them once every file is loaded and scanned.
            convertToolStripButton.Enabled = false;
            progressBar.Enabled = false;
            convertToolStripMenuItem.Enabled = false;

            // Appends a start-up message to whatever text the box already holds.
            messageView.Text = messageView.Text + StringTable.Get(11218);
        }

        /// <summary>
        /// Event handler for the FilesToConvert button.
        /// Opens a file open dialog where the user can select files to convert to RINEX.
        /// </summary>
        private void FilesToConvert_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDlg = new OpenFileDialog();
            OpenFileDlg.Title = m_LocRM.GetString(StringTable.Get(12456));
            OpenFileDlg.Multiselect = true;
            OpenFileDlg.Filter = m_LocRM.GetString(StringTable.Get(12494));
            // FilterIndex is one-based, so the second filter entry is preselected.
            OpenFileDlg.FilterIndex = 2;
            OpenFileDlg.RestoreDirectory = false;

            if (OpenFileDlg.ShowDialog() != DialogResult.OK)
                return;

            brimeto.rinex.CfileConversionInfo cinfo;
            // A cancelled dialog returned above, so FileNames has at least one entry and the first
            // path supplies the folder shown as the root node.
            fileList = OpenFileDlg.FileNames;

            string folder = Path.GetDirectoryName(fileList[0]);
            // Both arrays are replaced here, so files from an earlier selection are dropped.
            fileConversionInfos = new brimeto.rinex.CfileConversionInfo[fileList.Length];
            fileStatusList = new brimeto.@file.CfileStatus[fileList.Length];

            for (int i = 0; i < fileConversionInfos.Length; i++)
            {
                // Each file gets its own copy of the default options, with the type of reader, the
                // output folder, name and extension of this file.
                fileConversionInfos[i] = CrinexConverter.fileConversionInfo(fileList[i]);
                // A fresh status fills each slot before scanning, so no slot is null even if
                // loading stops early.
                fileStatusList[i] = new brimeto.@file.CfileStatus();
            }

            // Put the files in the treeview.
            fileTreeView.BeginUpdate();
            // Clearing first leaves exactly one root: the folder of the first selected file, with
            // every file as its child.
            fileTreeView.Nodes.Clear();
            fileTreeView.ShowPlusMinus = true;
            fileTreeView.ShowRootLines = true;
            fileTreeView.ShowLines = true;
            fileTreeView.Nodes.Add(folder);

            string fileName;
            for (int i = 0; i < fileConversionInfos.Length; i++)
            {
                cinfo = fileConversionInfos[i];
                fileName = cinfo.inFileinfo.Name;

                // Add the file to the treeview.
                fileTreeView.Nodes[0].Nodes.Add(fileName, fileName);

                // Read the file with the reader of its type and take marker, receiver and antenna
                // from what the scan found. A type without a reader stops loading, leaving the
                // convert controls disabled.
                CfileStatus status = rinexConverter.scanFile(cinfo);
                if (status == null)
                    return;
                fileStatusList[i] = status;

                // Lets the window repaint and respond between scans of large files.
                Application.DoEvents();
            } 

            // Selecting the first file raises AfterSelect, which fills the property grid.
            fileTreeView.SelectedNode = fileTreeView.Nodes[0].Nodes[0];
            fileTreeView.ExpandAll();
            fileTreeView.EndUpdate();

            convertToolStripButton.Enabled = true;
            progressBar.Enabled = true;
            convertToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// This Window Form convert files action.
        /// </summary>
        private void convertBtn_Click(object sender, EventArgs e)
        {
            // Open and Options are disabled while converting, so the arrays being walked are
            // neither replaced nor rewritten by new defaults while DoEvents lets the menus
            // respond.
            optionsToolStripMenuItem.Enabled = false;
            openToolStripMenuItem.Enabled = false;
            convertToolStripButton.Enabled = false;
            convertToolStripMenuItem.Enabled = false;

            for (int i = 0; i < fileConversionInfos.Length; i++)
            {
                // The bar is reset for each file: with Maximum 100 and Step 10, ten progress
                // callbacks fill it.
                progressBar.Minimum = 0;
                progressBar.Maximum = 100;
                progressBar.Step = 10;
                progressBar.Value = progressBar.Minimum;

                // Convert the file to RINEX.
                rinexConverter.convert(fileConversionInfos[i], fileStatusList[i]);

                // Remove from the convert list.
                fileTreeView.BeginUpdate();
                // The file's node is removed by its name key, so the tree shrinks as files finish.
                fileTreeView.Nodes[0].Nodes.RemoveByKey(fileConversionInfos[i].inFileinfo.Name);
                fileTreeView.EndUpdate();

                Application.DoEvents();
            }

            // Afterwards the grid is cleared and the root folder node removed, leaving an empty
            // tree; the arrays stay filled, but Convert stays disabled until files are opened
            // again.
            propertyGrid.SelectedObject = null;
            fileTreeView.Nodes.RemoveAt(0);
            progressBar.Value = progressBar.Minimum;
            convertToolStripButton.Enabled = false;
            progressBar.Enabled = false;
            convertToolStripMenuItem.Enabled = false;
            optionsToolStripMenuItem.Enabled = true;
            openToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// This Window Form file selection changed action.
        /// Selects and displays selected files properties.
        /// </summary>
        private void fileTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node's index among its siblings picks the array slot, which relies on child
            // nodes being added in the same order as fileConversionInfos.
            propertyGrid.SelectedObject = fileConversionInfos[fileTreeView.SelectedNode.Index];
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Updates progress bar.  Passed as delegate in convert.
        /// </summary>
        private void progressHandler()
        {
            // Each call advances the bar by Step, which convertBtn_Click sets to 10; PerformStep
            // does not go past Maximum.
            progressBar.PerformStep();
        }

        /// <summary>
        /// Builds nested split containers: mainSplitContainer holds the menu area and the read-only
        /// messageView. The menu area holds menuStrip and workSplitContainer, whose first panel
        /// stacks the toolbar over fileTreeView and whose second holds propertyGrid. Control names
        /// and resource keys come from StringTable.Get, and the click, AfterSelect and Load
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(convert2Rinex));
            this.workSplitContainer = new System.Windows.Forms.SplitContainer();
            this.fileSplitContainer = new System.Windows.Forms.SplitContainer();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.convertToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.fileTreeView = new System.Windows.Forms.TreeView();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.menuSplitContainer = new System.Windows.Forms.SplitContainer();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageView = new System.Windows.Forms.TextBox();
            this.workSplitContainer.Panel1.SuspendLayout();
            this.workSplitContainer.Panel2.SuspendLayout();
            this.workSplitContainer.SuspendLayout();
            this.fileSplitContainer.Panel1.SuspendLayout();
            this.fileSplitContainer.Panel2.SuspendLayout();
            this.fileSplitContainer.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.menuSplitContainer.Panel1.SuspendLayout();
            this.menuSplitContainer.Panel2.SuspendLayout();
            this.menuSplitContainer.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // workSplitContainer
            // 
            this.workSplitContainer.AccessibleDescription = null;
            this.workSplitContainer.AccessibleName = null;
            resources.ApplyResources(this.workSplitContainer, StringTable.Get(11226));
            this.workSplitContainer.BackgroundImage = null;
            this.workSplitContainer.Font = null;
            this.workSplitContainer.Name = StringTable.Get(11226);
            // 
            // workSplitContainer.Panel1
            // 
            this.workSplitContainer.Panel1.AccessibleDescription = null;
            this.workSplitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources(this.workSplitContainer.Panel1, StringTable.Get(11260));
            this.workSplitContainer.Panel1.BackgroundImage = null;
            this.workSplitContainer.Panel1.Controls.Add(this.fileSplitContainer);
            this.workSplitContainer.Panel1.Font = null;
            // 
            // workSplitContainer.Panel2
            // 
            this.workSplitContainer.Panel2.AccessibleDescription = null;
            this.workSplitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources(this.workSplitContainer.Panel2, StringTable.Get(11308));
            this.workSplitContainer.Panel2.BackgroundImage = null;
            this.workSplitContainer.Panel2.Controls.Add(this.propertyGrid);
            this.workSplitContainer.Panel2.Font = null;
            // 
            // fileSplitContainer
            // 
            this.fileSplitContainer.AccessibleDescription = null;
            this.fileSplitContainer.AccessibleName = null;
            resources.ApplyResources(this.fileSplitContainer, StringTable.Get(11356));
            this.fileSplitContainer.BackgroundImage = null;
            this.fileSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.fileSplitContainer.Font = null;
            this.fileSplitContainer.Name = StringTable.Get(11356);
            // 
            // fileSplitContainer.Panel1
            // 
            this.fileSplitContainer.Panel1.AccessibleDescription = null;
            this.fileSplitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources(this.fileSplitContainer.Panel1, StringTable.Get(11390));
            this.fileSplitContainer.Panel1.BackgroundImage = null;
            this.fileSplitContainer.Panel1.Controls.Add(this.toolStrip);
            this.fileSplitContainer.Panel1.Font = null;
            // 
            // fileSplitContainer.Panel2
            // 
            this.fileSplitContainer.Panel2.AccessibleDescription = null;
            this.fileSplitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources(this.fileSplitContainer.Panel2, StringTable.Get(11438));
            this.fileSplitContainer.Panel2.BackgroundImage = null;
            this.fileSplitContainer.Panel2.Controls.Add(this.fileTreeView);
            this.fileSplitContainer.Panel2.Font = null;
            // 
            // toolStrip
            // 
            this.toolStrip.AccessibleDescription = null;
            this.toolStrip.AccessibleName = null;
            resources.ApplyResources(this.toolStrip, StringTable.Get(11486));
            this.toolStrip.BackgroundImage = null;
            this.toolStrip.Font = null;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertToolStripButton,
            this.progressBar});
            this.toolStrip.Name = StringTable.Get(11486);
            // 
            // convertToolStripButton
            // 
            this.convertToolStripButton.AccessibleDescription = null;
            this.convertToolStripButton.AccessibleName = null;
            resources.ApplyResources(this.convertToolStripButton, StringTable.Get(11510));
            this.convertToolStripButton.BackgroundImage = null;
            this.convertToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.convertToolStripButton.Image = Resources.convert;
            this.convertToolStripButton.Name = StringTable.Get(11510);
            this.convertToolStripButton.Click += new System.EventHandler(this.convertBtn_Click);
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = null;
            this.progressBar.AccessibleName = null;
            resources.ApplyResources(this.progressBar, StringTable.Get(11556));
            this.progressBar.Name = StringTable.Get(11556);
            // 
            // fileTreeView
            // 
            this.fileTreeView.AccessibleDescription = null;
            this.fileTreeView.AccessibleName = null;
            resources.ApplyResources(this.fileTreeView, StringTable.Get(11602));
            this.fileTreeView.BackgroundImage = null;
            this.fileTreeView.Font = null;
            this.fileTreeView.Name = StringTable.Get(11602);
            this.fileTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fileTreeView_AfterSelect);
            // 
            // propertyGrid
            // 
            this.propertyGrid.AccessibleDescription = null;
            this.propertyGrid.AccessibleName = null;
            resources.ApplyResources(this.propertyGrid, StringTable.Get(11624));
            this.propertyGrid.BackgroundImage = null;
            this.propertyGrid.Font = null;
            this.propertyGrid.Name = StringTable.Get(11624);
            this.propertyGrid.ToolbarVisible = false;
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.AccessibleDescription = null;
            this.mainSplitContainer.AccessibleName = null;
            resources.ApplyResources(this.mainSplitContainer, StringTable.Get(11654));
            this.mainSplitContainer.BackgroundImage = null;
            this.mainSplitContainer.Font = null;
            this.mainSplitContainer.Name = StringTable.Get(11654);
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.AccessibleDescription = null;
            this.mainSplitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources(this.mainSplitContainer.Panel1, StringTable.Get(11688));
            this.mainSplitContainer.Panel1.BackgroundImage = null;
            this.mainSplitContainer.Panel1.Controls.Add(this.menuSplitContainer);
            this.mainSplitContainer.Panel1.Font = null;
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.AccessibleDescription = null;
            this.mainSplitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources(this.mainSplitContainer.Panel2, StringTable.Get(11736));
            this.mainSplitContainer.Panel2.BackgroundImage = null;
            this.mainSplitContainer.Panel2.Controls.Add(this.messageView);
            this.mainSplitContainer.Panel2.Font = null;
            // 
            // menuSplitContainer
            // 
            this.menuSplitContainer.AccessibleDescription = null;
            this.menuSplitContainer.AccessibleName = null;
            resources.ApplyResources(this.menuSplitContainer, StringTable.Get(11784));
            this.menuSplitContainer.BackgroundImage = null;
            this.menuSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.menuSplitContainer.Font = null;
            this.menuSplitContainer.Name = StringTable.Get(11784);
            // 
            // menuSplitContainer.Panel1
            // 
            this.menuSplitContainer.Panel1.AccessibleDescription = null;
            this.menuSplitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources(this.menuSplitContainer.Panel1, StringTable.Get(11818));
            this.menuSplitContainer.Panel1.BackgroundImage = null;
            this.menuSplitContainer.Panel1.Controls.Add(this.menuStrip);
            this.menuSplitContainer.Panel1.Font = null;
            // 
            // menuSplitContainer.Panel2
            // 
            this.menuSplitContainer.Panel2.AccessibleDescription = null;
            this.menuSplitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources(this.menuSplitContainer.Panel2, StringTable.Get(11866));
            this.menuSplitContainer.Panel2.BackgroundImage = null;
            this.menuSplitContainer.Panel2.Controls.Add(this.workSplitContainer);
            this.menuSplitContainer.Panel2.Font = null;
            // 
            // menuStrip
            // 
            this.menuStrip.AccessibleDescription = null;
            this.menuStrip.AccessibleName = null;
            resources.ApplyResources(this.menuStrip, StringTable.Get(11914));
            this.menuStrip.BackgroundImage = null;
            this.menuStrip.Font = null;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Name = StringTable.Get(11914);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.AccessibleDescription = null;
            this.fileToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.fileToolStripMenuItem, StringTable.Get(11938));
            this.fileToolStripMenuItem.BackgroundImage = null;
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.convertToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = StringTable.Get(11938);
            this.fileToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.AccessibleDescription = null;
            this.openToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.openToolStripMenuItem, StringTable.Get(11978));
            this.openToolStripMenuItem.BackgroundImage = null;
            this.openToolStripMenuItem.Name = StringTable.Get(11978);
            this.openToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.openToolStripMenuItem.Click += new System.EventHandler(this.FilesToConvert_Click);
            // 
            // convertToolStripMenuItem
            // 
            this.convertToolStripMenuItem.AccessibleDescription = null;
            this.convertToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.convertToolStripMenuItem, StringTable.Get(12024));
            this.convertToolStripMenuItem.BackgroundImage = null;
            this.convertToolStripMenuItem.Name = StringTable.Get(12024);
            this.convertToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.convertToolStripMenuItem.Click += new System.EventHandler(this.convertToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AccessibleDescription = null;
            this.toolStripSeparator1.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator1, StringTable.Get(12086));
            this.toolStripSeparator1.Name = StringTable.Get(12086);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.AccessibleDescription = null;
            this.exitToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.exitToolStripMenuItem, StringTable.Get(12126));
            this.exitToolStripMenuItem.BackgroundImage = null;
            this.exitToolStripMenuItem.Name = StringTable.Get(12126);
            this.exitToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.AccessibleDescription = null;
            this.toolsToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.toolsToolStripMenuItem, StringTable.Get(12172));
            this.toolsToolStripMenuItem.BackgroundImage = null;
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = StringTable.Get(12172);
            this.toolsToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.AccessibleDescription = null;
            this.optionsToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.optionsToolStripMenuItem, StringTable.Get(12212));
            this.optionsToolStripMenuItem.BackgroundImage = null;
            this.optionsToolStripMenuItem.Name = StringTable.Get(12212);
            this.optionsToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsBtn_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.AccessibleDescription = null;
            this.helpToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.helpToolStripMenuItem, StringTable.Get(12270));
            this.helpToolStripMenuItem.BackgroundImage = null;
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = StringTable.Get(12270);
            this.helpToolStripMenuItem.ShortcutKeyDisplayString = null;
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.AccessibleDescription = null;
            this.aboutToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.aboutToolStripMenuItem, StringTable.Get(12316));
            this.aboutToolStripMenuItem.BackgroundImage = null;
            this.aboutToolStripMenuItem.Name = StringTable.Get(12316);
            this.aboutToolStripMenuItem.ShortcutKeyDisplayString = null;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // messageView
            // 
            this.messageView.AccessibleDescription = null;
            this.messageView.AccessibleName = null;
            resources.ApplyResources(this.messageView, StringTable.Get(12392));
            this.messageView.BackgroundImage = null;
            this.messageView.Name = StringTable.Get(12392);
            this.messageView.ReadOnly = true;
            this.messageView.TabStop = false;
            // 
            // convert2Rinex
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, StringTable.Get(11108));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.mainSplitContainer);
            this.Font = null;
            this.MainMenuStrip = this.menuStrip;
            this.Name = StringTable.Get(12426);
            this.Load += new System.EventHandler(this.convert2Rinex_Load);
            this.workSplitContainer.Panel1.ResumeLayout(false);
            this.workSplitContainer.Panel2.ResumeLayout(false);
            this.workSplitContainer.ResumeLayout(false);
            this.fileSplitContainer.Panel1.ResumeLayout(false);
            this.fileSplitContainer.Panel1.PerformLayout();
            this.fileSplitContainer.Panel2.ResumeLayout(false);
            this.fileSplitContainer.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.Panel2.PerformLayout();
            this.mainSplitContainer.ResumeLayout(false);
            this.menuSplitContainer.Panel1.ResumeLayout(false);
            this.menuSplitContainer.Panel1.PerformLayout();
            this.menuSplitContainer.Panel2.ResumeLayout(false);
            this.menuSplitContainer.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}

/*
 * Provides a Windows Forms plug-in control for editing tester configuration files. Each tab in
 * listViewConfigs keeps its DataTable in the item's Tag, bound to dataGridView, and openFiles
 * keeps the deserialized ArrayOfSerialConfig for each saved path, with SaveFlag as its unsaved
 * mark. Opening a file runs LoadConfig, merges the rows of any linked file through MergeFile and
 * builds the table with LoadGrid. Saving goes back through GetArrayOfSerialConfigFromGrid and
 * WriteDataToXml and leaves out rows that carry a Link File. The host drives the control through
 * MenuMessages and two GetConfiguration overloads, which return TesterConfigurationInfo lists
 * built by GetConfigData. currentDisplayedFile names the tab on screen and is the openFiles key
 * that save and link steps use, so tab switches set the grid's DataSource and then call
 * ShowOpenedFile or ClearLabels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RALNOZA.QTMInterface;
using System.Xml;
using RALNOZA.QTMSecurity;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace RALNOZA.TesterConfigTTD
{
    /// <summary>
    /// A tab is a DataTable held in a list item's Tag together with an ArrayOfSerialConfig in
    /// openFiles under the same path. OpenFile, SaveXml, SaveAsXml, HandleNewLink, RefreshFile and
    /// CloseFile keep the two in step. Untitled tabs have only the DataTable.
    /// </summary>
    public class TesterConfigTTD : TTDPlugIn
    {
        /// <summary>
        /// Title of the error boxes raised by LoadConfig, OpenConfig, SaveCheck and HandleNewLink.
        /// </summary>
        private const string MESSAGE_CAPTION = "QSPR - Tester Configuration";

        //To have new tree, set this to blank.
        private static string XMLTreeFileName = "";

        #region Constants

        /// <summary>
        /// Each of these strings is a DataTable column name made by GetNewTable, the name and
        /// header text of the grid column generated from it, and the key used in every row and cell
        /// lookup. CellValueChanged and CellMouseEnter match on HeaderText, so all of these uses
        /// must keep the same string.
        /// </summary>
        private const string LINKFILE = "Link File";
        private const string NAME = "Name";
        private const string VALUE = "Value";
        private const string DESCRIPTION = "Description";
        private const string REGEX = "Reg Ex";
        private const string DROPDOWN_OPTIONS = "Dropdown Options";
        private const string ADD_TO_SESSION_DATA = "Add To Session Data";
        private const string DISPLAY_AT_GONOGO = "Display At GoNoGo";
        private const string EDITABLE_AT_GONOGO = "Editable At GoNoGo";
        private const string PART_OF_UNIT_ID = "Part of Unit ID";
        private const string REMEMBER_LAST_VALUE = "Remember Last Value";
        private const string ERROR_MSG = "ErrorMsg";
        private const string OVERWRITE_WHEN_LINKED = "Overwrite When Linked";

        #endregion

        #region Tool Tip Constants

        /// <summary>
        /// Looked up by column header text in dataGridView_CellMouseEnter. A column without a case
        /// there, such as Dropdown Options, gets an empty tip.
        /// </summary>
        private const string TOOL_TIP_LINKFILE = "File from where this row's info is coming from. If blank, the row belongs to currently visible file.";
        private const string TOOL_TIP_NAME = "Name of the configuration";
        private const string TOOL_TIP_VALUE = "Value associated with the configuration";
        private const string TOOL_TIP_DESCRIPTION = "Summary or purpose of the configuration";
        private const string TOOL_TIP_REGEX = "Regular Expression to validate the user input";
        private const string TOOL_TIP_ADD_TO_SESSION_DATA = "If checked, the configuration is saved in the database.";
        private const string TOOL_TIP_DISPLAY_AT_GONOGO = "If checked, the configuration is displayed at GoNoGo Screen";
        private const string TOOL_TIP_EDITABLE_AT_GONOGO = "If checked, the configuration is editable at GoNoGo Screen";
        private const string TOOL_TIP_PART_OF_UNIT_ID = "If checked, the configuration becomes part of unique Unit ID";
        private const string TOOL_TIP_REMEMBER_LAST_VALUE = "If checked, remembers the last entered Value";
        private const string TOOL_TIP_MERGE = "It lets users select the file to be merged with the current file and merges the changes into the current file.";
        private const string TOOL_TIP_ERROR_MSG = "Error msg to be displayed when the user entry doesn't match the reg ex";
        private const string TOOL_TIP_OVERWRITE_WHEN_LINKED = "When tree is linked, value will be overwritten by the main tree if checked.";

        #endregion

        /// <summary>
        /// The table bound to the grid while no tab is open. CloseFile replaces it with a fresh
        /// GetNewTable result when the last tab closes, so the grid keeps its 13 columns and shows
        /// no rows.
        /// </summary>
        private DataTable emptyTable;
        /// <summary>
        /// Keyed by the tab's full path, which is also the list item's Name and ToolTipText.
        /// Untitled "New File N" tabs get no entry until Save As gives them a path. CheckToSaveFile
        /// reads SaveFlag on each value to decide whether to prompt.
        /// </summary>
        private Dictionary<string, ArrayOfSerialConfig> openFiles; //Stores opened files info for validtaion with tool
        /// <summary>
        /// Path of the file last handed to the host by a GetConfiguration overload. It is written
        /// there and read only for the comparison that guards that write.
        /// </summary>
        private string curFileOpenedByQTM = "";
        /// <summary>
        /// Path of the tab on screen, or empty for an untitled tab. Save calls SaveXml when it is
        /// set and SaveAsXml when it is empty. Every openFiles lookup for the visible tab uses it
        /// as the key, so it must be set before those steps whenever the grid's DataSource changes.
        /// </summary>
        private string currentDisplayedFile = "";
        /// <summary>
        /// Static, so every instance shares the numbering. The first untitled tab is "New File" and
        /// later ones are "New File 2", "New File 3" and so on. A number is not reused after its
        /// tab closes.
        /// </summary>
        private static int ID = 1; //For new File

        // Mono's Windows Forms differs from .NET's in the grid's new-row line and the list's label edit.
        private static readonly bool onMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Set by SaveCheck from the ConfigFileName element of the host's XML tree, and cleared
        /// there when that file or its link is missing. GetConfiguration() returns the rows of the
        /// tab whose path matches it.
        /// </summary>
        private string configFileName = ""; // holds the objects current Configuration File name

        // enshure that this object always has a valid merger list, even if it isn't initialized right.
        // in this case it will return a base for new empty merger files.
        private ArrayList mergerFileNames = new ArrayList();

        /// <summary>
        /// The empty entry that the constructor and ClearLabels place as the only item of the
        /// merger list.
        /// </summary>
        private String emptyMerger = "";

        /// <summary>
        /// Characters that dataGridView_CellValueChanged strips from Name cells, so a name typed as
        /// "Vdd Core-1" is stored as "VddCore1". The space is in the list, so typed names also lose
        /// their blanks.
        /// </summary>
        char[] NON_XML_CHAR = new char[] { ' ', '!', '@', '#', '$', '%', '^', '&', '*', '(', ')', '~', '`', '-', '+', '=', '{', '}', '[', ']', ':', ';', '\"', ',', '.', '<', '>', '?', '/', '\\', '|' };

        /// <summary>
        /// Builds the control with no tab open: the grid is bound to an empty table, and the grid's
        /// new-row line and the Link, Save, Save As and Close All items are disabled. A handler is
        /// also registered for access level changes.
        /// </summary>
        public TesterConfigTTD()
        {
            InitializeComponent();
            // On Mono a click on a tab that listViewConfigs_MouseDown has just selected opens a rename box.
            listViewConfigs.LabelEdit = !onMono;

            // The designer columns are cleared before emptyTable is bound, so the grid generates
            // its columns from GetNewTable. Each generated column is then named after its
            // DataTable column, and lookups such as dataGridView.Columns[LINKFILE] depend on that.
            dataGridView.Columns.Clear();
            emptyTable = GetNewTable();
            dataGridView.DataSource = emptyTable;
            // OpenFile and NewFile turn this back on, and CloseFile turns it off again when the
            // last tab closes.
            AllowUsersToAddNewRows(false);

            openFiles = new Dictionary<string, ArrayOfSerialConfig>();

            // Makes the merger list start with one empty entry, the same shape ClearLabels builds.
            mergerFileNames.Add(emptyMerger);
            QSecurity.UserAccessLevelChanged += new UserAccessLevelChangedEventHandler(QSecurity_UserAccessLevelChanged);
        }

        /// <summary>
        /// React to the change of user acccess level
        /// </summary>
        private void QSecurity_UserAccessLevelChanged(object sender, UserAccessLevelChangedEventArgs e)
        {
            try
            {
                // Only Engineer and User are handled, and any other level leaves Enabled and the
                // menu items as they were. Engineer turns the top-level file items on whether or
                // not a tab is open. A later AllowUsersToAddNewRows call sets Link, Save and Save
                // As again.
                switch (e.UserAccessLevel)
                {
                    case AccessLevel.Engineer:
                        Enabled = true;
                        newToolStripMenuItem.Enabled = true;
                        linkToolStripMenuItem.Enabled = true;
                        openToolStripMenuItem.Enabled = true;
                        saveToolStripMenuItem.Enabled = true;
                        saveAsToolStripMenuItem.Enabled = true;
                        break;
                    case AccessLevel.User:
                        // Disabling the whole UserControl also blocks its grid and tab list, not
                        // only the menu.
                        Enabled = false;
                        newToolStripMenuItem.Enabled = false;
                        linkToolStripMenuItem.Enabled = false;
                        openToolStripMenuItem.Enabled = false;
                        saveToolStripMenuItem.Enabled = false;
                        saveAsToolStripMenuItem.Enabled = false;
                        break;
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.QSecurity_UserAccessLevelChanged(object sender, UserAccessLevelChangedEventArgs e)." + err.Message);
            }
        }

        #region Component Designer generated code

        private System.Windows.Forms.ToolStripMenuItem linkToolStripMenuItem;
        private System.Windows.Forms.Label lblCurrentFileMerger;
        private System.Windows.Forms.ToolStripMenuItem addNewLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openLinkFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeLinkToolStripMenuItem;
        private System.Windows.Forms.Label lblMergerError;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFileAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem embedLinkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshFileToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DropdownOptions;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn regExDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn addToSessionDataDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn displayAtGoNoGoDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn editableAtGoNoGoDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn partOfUnitIDDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn rememberLastValueDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn OverwriteWhenLinkedDataGridViewCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn linkFileDataGridViewTextBoxColumn;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label lblCurrentFileName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ListView listViewConfigs;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addNewConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeDefaultToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteRow;
        private System.Windows.Forms.ToolTip toolTipGrid;

        /// <summary>
        /// Standard designer pattern: components owns the tool tip, image list and context menus
        /// created with it. base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor removes the grid columns declared here. The New, Open,
        /// Save, Save As and Help items have no Click handler of their own, because
        /// menuStrip_ItemClicked dispatches on their Text. Changing a Text here therefore changes
        /// which branch runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TesterConfigTTD));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLinkFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.embedLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topPanel = new System.Windows.Forms.Panel();
            this.lblMergerError = new System.Windows.Forms.Label();
            this.lblCurrentFileMerger = new System.Windows.Forms.Label();
            this.lblCurrentFileName = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewConfigs = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyTable = new System.Data.DataTable();
            this.toolTipGrid = new System.Windows.Forms.ToolTip(this.components);
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DropdownOptions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.regExDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addToSessionDataDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.displayAtGoNoGoDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.editableAtGoNoGoDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.partOfUnitIDDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.rememberLastValueDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.OverwriteWhenLinkedDataGridViewCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.linkFileDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.contextMenuGrid.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emptyTable)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.linkToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.closeAllToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(903, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip_ItemClicked);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.newToolStripMenuItem.Text = "New";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // linkToolStripMenuItem
            // 
            this.linkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openLinkFileToolStripMenuItem,
            this.addNewLinkToolStripMenuItem,
            this.removeLinkToolStripMenuItem,
            this.embedLinkToolStripMenuItem});
            this.linkToolStripMenuItem.Name = "linkToolStripMenuItem";
            this.linkToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.linkToolStripMenuItem.Text = "Link";
            // 
            // openLinkFileToolStripMenuItem
            // 
            this.openLinkFileToolStripMenuItem.Name = "openLinkFileToolStripMenuItem";
            this.openLinkFileToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.openLinkFileToolStripMenuItem.Text = "Open Linked File";
            this.openLinkFileToolStripMenuItem.Click += new System.EventHandler(this.openLinkFileToolStripMenuItem_Click);
            // 
            // addNewLinkToolStripMenuItem
            // 
            this.addNewLinkToolStripMenuItem.Name = "addNewLinkToolStripMenuItem";
            this.addNewLinkToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.addNewLinkToolStripMenuItem.Text = "Add New Link";
            this.addNewLinkToolStripMenuItem.Click += new System.EventHandler(this.addNewLinkToolStripMenuItem_Click);
            // 
            // removeLinkToolStripMenuItem
            // 
            this.removeLinkToolStripMenuItem.Name = "removeLinkToolStripMenuItem";
            this.removeLinkToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.removeLinkToolStripMenuItem.Text = "Remove Link";
            this.removeLinkToolStripMenuItem.Click += new System.EventHandler(this.removeLinkToolStripMenuItem_Click);
            // 
            // embedLinkToolStripMenuItem
            // 
            this.embedLinkToolStripMenuItem.Name = "embedLinkToolStripMenuItem";
            this.embedLinkToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.embedLinkToolStripMenuItem.Text = "Embed File";
            this.embedLinkToolStripMenuItem.Click += new System.EventHandler(this.embedLinkToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.saveToolStripMenuItem.Text = "Save";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.saveAsToolStripMenuItem.Text = "Save As";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            this.closeAllToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.closeAllToolStripMenuItem.Text = "Close All ";
            this.closeAllToolStripMenuItem.Click += new System.EventHandler(this.closeAllToolStripMenuItem_Click);
            // 
            // topPanel
            // 
            this.topPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.topPanel.Controls.Add(this.lblMergerError);
            this.topPanel.Controls.Add(this.lblCurrentFileMerger);
            this.topPanel.Controls.Add(this.lblCurrentFileName);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 24);
            this.topPanel.Name = "topPanel";
            this.topPanel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.topPanel.Size = new System.Drawing.Size(903, 70);
            this.topPanel.TabIndex = 30;
            // 
            // lblMergerError
            // 
            this.lblMergerError.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblMergerError.ForeColor = System.Drawing.Color.Red;
            this.lblMergerError.Location = new System.Drawing.Point(0, 30);
            this.lblMergerError.Name = "lblMergerError";
            this.lblMergerError.Size = new System.Drawing.Size(903, 13);
            this.lblMergerError.TabIndex = 31;
            this.lblMergerError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCurrentFileMerger
            // 
            this.lblCurrentFileMerger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrentFileMerger.ForeColor = System.Drawing.Color.Blue;
            this.lblCurrentFileMerger.Location = new System.Drawing.Point(0, 48);
            this.lblCurrentFileMerger.Name = "lblCurrentFileMerger";
            this.lblCurrentFileMerger.Size = new System.Drawing.Size(903, 23);
            this.lblCurrentFileMerger.TabIndex = 31;
            this.lblCurrentFileMerger.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCurrentFileName
            // 
            this.lblCurrentFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrentFileName.ForeColor = System.Drawing.Color.Maroon;
            this.lblCurrentFileName.Location = new System.Drawing.Point(0, 0);
            this.lblCurrentFileName.Name = "lblCurrentFileName";
            this.lblCurrentFileName.Size = new System.Drawing.Size(903, 23);
            this.lblCurrentFileName.TabIndex = 31;
            this.lblCurrentFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 94);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.listViewConfigs);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView);
            this.splitContainer1.Size = new System.Drawing.Size(903, 506);
            this.splitContainer1.SplitterDistance = 124;
            this.splitContainer1.TabIndex = 2;
            // 
            // listViewConfigs
            // 
            this.listViewConfigs.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listViewConfigs.ContextMenuStrip = this.contextMenuStrip1;
            this.listViewConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewConfigs.LabelEdit = true;
            this.listViewConfigs.LargeImageList = this.imageList;
            this.listViewConfigs.Location = new System.Drawing.Point(0, 0);
            this.listViewConfigs.MultiSelect = false;
            this.listViewConfigs.Name = "listViewConfigs";
            this.listViewConfigs.Size = new System.Drawing.Size(124, 506);
            this.listViewConfigs.SmallImageList = this.imageList;
            this.listViewConfigs.TabIndex = 18;
            this.listViewConfigs.UseCompatibleStateImageBehavior = false;
            this.listViewConfigs.SelectedIndexChanged += new System.EventHandler(this.listViewConfigs_SelectedIndexChanged);
            this.listViewConfigs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewConfigs_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newFileToolStripMenuItem,
            this.refreshFileToolStripMenuItem,
            this.saveFileToolStripMenuItem,
            this.saveFileAsToolStripMenuItem,
            this.closeFileToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(136, 114);
            // 
            // newFileToolStripMenuItem
            // 
            this.newFileToolStripMenuItem.Name = "newFileToolStripMenuItem";
            this.newFileToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.newFileToolStripMenuItem.Text = "New File";
            this.newFileToolStripMenuItem.Click += new System.EventHandler(this.newFileToolStripMenuItem_Click);
            // 
            // refreshFileToolStripMenuItem
            // 
            this.refreshFileToolStripMenuItem.Name = "refreshFileToolStripMenuItem";
            this.refreshFileToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.refreshFileToolStripMenuItem.Text = "Refresh File";
            this.refreshFileToolStripMenuItem.Click += new System.EventHandler(this.refreshFileToolStripMenuItem_Click);
            // 
            // saveFileToolStripMenuItem
            // 
            this.saveFileToolStripMenuItem.Name = "saveFileToolStripMenuItem";
            this.saveFileToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.saveFileToolStripMenuItem.Text = "Save File";
            this.saveFileToolStripMenuItem.Click += new System.EventHandler(this.saveFileToolStripMenuItem_Click);
            // 
            // saveFileAsToolStripMenuItem
            // 
            this.saveFileAsToolStripMenuItem.Name = "saveFileAsToolStripMenuItem";
            this.saveFileAsToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.saveFileAsToolStripMenuItem.Text = "Save File As";
            this.saveFileAsToolStripMenuItem.Click += new System.EventHandler(this.saveFileAsToolStripMenuItem_Click);
            // 
            // closeFileToolStripMenuItem
            // 
            this.closeFileToolStripMenuItem.Name = "closeFileToolStripMenuItem";
            this.closeFileToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.closeFileToolStripMenuItem.Text = "Close File";
            this.closeFileToolStripMenuItem.Click += new System.EventHandler(this.closeFileToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.White;
            this.imageList.Images.SetKeyName(0, "Config.bmp");
            this.imageList.Images.SetKeyName(1, "ConfigTester.bmp");
            // 
            // dataGridView
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(216, 219, 171);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.YellowGreen;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.ColumnHeadersHeight = 20;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.DropdownOptions,
            this.valueDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn,
            this.regExDataGridViewTextBoxColumn,
            this.addToSessionDataDataGridViewCheckBoxColumn,
            this.displayAtGoNoGoDataGridViewCheckBoxColumn,
            this.editableAtGoNoGoDataGridViewCheckBoxColumn,
            this.partOfUnitIDDataGridViewCheckBoxColumn,
            this.rememberLastValueDataGridViewCheckBoxColumn,
            this.OverwriteWhenLinkedDataGridViewCheckBox,
            this.linkFileDataGridViewTextBoxColumn});
            this.dataGridView.ContextMenuStrip = this.contextMenuGrid;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(216, 219, 171);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(216, 219, 171);
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(216, 219, 171);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView.Size = new System.Drawing.Size(775, 506);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RowEnter);
            this.dataGridView.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellMouseEnter);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnAdded);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView_KeyUp);
            this.dataGridView.MouseLeave += new System.EventHandler(this.dataGridView_MouseLeave);
            this.dataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            // 
            // contextMenuGrid
            // 
            this.contextMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteRow});
            this.contextMenuGrid.Name = "contextMenuGrid";
            this.contextMenuGrid.Size = new System.Drawing.Size(134, 26);
            // 
            // mnuDeleteRow
            // 
            this.mnuDeleteRow.Enabled = false;
            this.mnuDeleteRow.Name = "mnuDeleteRow";
            this.mnuDeleteRow.Size = new System.Drawing.Size(133, 22);
            this.mnuDeleteRow.Text = "Delete Row";
            this.mnuDeleteRow.Click += new System.EventHandler(this.mnuDeleteRow_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewConfigurationToolStripMenuItem,
            this.deleteConfigurationToolStripMenuItem,
            this.duplicateConfigurationToolStripMenuItem,
            this.makeDefaultToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(202, 92);
            // 
            // addNewConfigurationToolStripMenuItem
            // 
            this.addNewConfigurationToolStripMenuItem.Name = "addNewConfigurationToolStripMenuItem";
            this.addNewConfigurationToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.addNewConfigurationToolStripMenuItem.Text = "Add New Configuration";
            // 
            // deleteConfigurationToolStripMenuItem
            // 
            this.deleteConfigurationToolStripMenuItem.Name = "deleteConfigurationToolStripMenuItem";
            this.deleteConfigurationToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.deleteConfigurationToolStripMenuItem.Text = "Delete Configuration";
            // 
            // duplicateConfigurationToolStripMenuItem
            // 
            this.duplicateConfigurationToolStripMenuItem.Name = "duplicateConfigurationToolStripMenuItem";
            this.duplicateConfigurationToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.duplicateConfigurationToolStripMenuItem.Text = "Duplicate Configuration";
            // 
            // makeDefaultToolStripMenuItem
            // 
            this.makeDefaultToolStripMenuItem.Name = "makeDefaultToolStripMenuItem";
            this.makeDefaultToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.makeDefaultToolStripMenuItem.Text = "Make Default";
            // 
            // toolTipGrid
            // 
            this.toolTipGrid.AutoPopDelay = 5000;
            this.toolTipGrid.InitialDelay = 0;
            this.toolTipGrid.IsBalloon = true;
            this.toolTipGrid.ReshowDelay = 0;
            this.toolTipGrid.ShowAlways = true;
            this.toolTipGrid.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipGrid.ToolTipTitle = "QSPR Help Center";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.HeaderText = NAME;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // DropdownOptions
            // 
            this.DropdownOptions.HeaderText = "DropdownOptions";
            this.DropdownOptions.Name = "DropdownOptions";
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.HeaderText = VALUE;
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.HeaderText = DESCRIPTION;
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            // 
            // regExDataGridViewTextBoxColumn
            // 
            this.regExDataGridViewTextBoxColumn.HeaderText = REGEX;
            this.regExDataGridViewTextBoxColumn.Name = "regExDataGridViewTextBoxColumn";
            // 
            // addToSessionDataDataGridViewCheckBoxColumn
            // 
            this.addToSessionDataDataGridViewCheckBoxColumn.HeaderText = ADD_TO_SESSION_DATA;
            this.addToSessionDataDataGridViewCheckBoxColumn.Name = "addToSessionDataDataGridViewCheckBoxColumn";
            // 
            // displayAtGoNoGoDataGridViewCheckBoxColumn
            // 
            this.displayAtGoNoGoDataGridViewCheckBoxColumn.HeaderText = DISPLAY_AT_GONOGO;
            this.displayAtGoNoGoDataGridViewCheckBoxColumn.Name = "displayAtGoNoGoDataGridViewCheckBoxColumn";
            // 
            // editableAtGoNoGoDataGridViewCheckBoxColumn
            // 
            this.editableAtGoNoGoDataGridViewCheckBoxColumn.HeaderText = EDITABLE_AT_GONOGO;
            this.editableAtGoNoGoDataGridViewCheckBoxColumn.Name = "editableAtGoNoGoDataGridViewCheckBoxColumn";
            // 
            // partOfUnitIDDataGridViewCheckBoxColumn
            // 
            this.partOfUnitIDDataGridViewCheckBoxColumn.HeaderText = PART_OF_UNIT_ID;
            this.partOfUnitIDDataGridViewCheckBoxColumn.Name = "partOfUnitIDDataGridViewCheckBoxColumn";
            // 
            // rememberLastValueDataGridViewCheckBoxColumn
            // 
            this.rememberLastValueDataGridViewCheckBoxColumn.HeaderText = REMEMBER_LAST_VALUE;
            this.rememberLastValueDataGridViewCheckBoxColumn.Name = "rememberLastValueDataGridViewCheckBoxColumn";
            // 
            // OverwriteWhenLinkedDataGridViewCheckBox
            // 
            this.OverwriteWhenLinkedDataGridViewCheckBox.HeaderText = OVERWRITE_WHEN_LINKED;
            this.OverwriteWhenLinkedDataGridViewCheckBox.Name = "OverwriteWhenLinkedDataGridViewCheckBox";
            this.OverwriteWhenLinkedDataGridViewCheckBox.ToolTipText = "If linked tree, the value will be overwritten by the main tree.";
            // 
            // linkFileDataGridViewTextBoxColumn
            // 
            this.linkFileDataGridViewTextBoxColumn.HeaderText = LINKFILE;
            this.linkFileDataGridViewTextBoxColumn.Name = "linkFileDataGridViewTextBoxColumn";
            // 
            // TesterConfigTTD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.menuStrip);
            this.Name = "TesterConfigTTD";
            this.Size = new System.Drawing.Size(903, 600);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.contextMenuGrid.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emptyTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Capture Menu Messages from the Host
        /// </summary>
        public override bool MenuMessages(string menuMessage)
        {
            //Catch All Unhandled Exceptions
            try
            {
                // The host sends plain command strings, and unknown strings do nothing. The method
                // returns true in every case, including after a caught exception.
                switch (menuMessage)
                {
                    // Only clears the static tree path. Unlike the New menu item, no tab is
                    // created.
                    case "New":
                        // Open New File
                        XmlTreeName = "";
                        break;
                    case "Open":
                        // Opens the file named by the host's XML tree as a tab.
                        OpenNewConfig();
                        break;
                    case "Save":
                        // Sets ConfigFileName for GetConfiguration() after checking the tree's
                        // file and its link.
                        SaveCheck();
                        break;
                    case "Exit":
                        // CloseAllFiles closes the selected item on each step, so an item must be
                        // selected before it starts.
                        if (listViewConfigs.Items.Count > 0)
                        {
                            listViewConfigs.Items[0].Selected = true;
                            CloseAllFiles();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.MenuMessages(string menuMessage): " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Finds the first ConfigFileName element in the host's XML tree file, resolves it against
        /// the tree's location and opens that file as a tab. A missing file is ignored without a
        /// message. A tree that cannot be read shows the exception text.
        /// </summary>
        private void OpenNewConfig()
        {
            try
            {
                //Read XMLTree
                String TheFile = "";
                XmlTextReader Reader = new XmlTextReader(XmlTreeName);
                // With no resolver, external DTDs and entities referenced by the tree file are not
                // fetched.
                Reader.XmlResolver = null;
                try
                {
                    while (Reader.Read())
                    {
                        if (Reader.LocalName == "ConfigFileName")
                        {
                            TheFile = Reader.ReadInnerXml();
                            // Only the first ConfigFileName element is used here, while SaveCheck
                            // reads on to the last one.
                            break;
                        }
                    }
                }
                finally
                {
                    Reader.Close();
                }
                TheFile = PathUtils.ConvertToAbsolute(XmlTreeName, TheFile); // In case the file name isn't the abolute path
                //Load Config File
                if (File.Exists(TheFile))
                {
                    bool alreadyOpened = false;
                    foreach (ListViewItem item in listViewConfigs.Items)
                    {
                        // Paths are compared ignoring case through ToLower, as in the other tab
                        // lookups of this class.
                        if (item.Name.ToLower() == TheFile.ToLower())
                        // Already Open
                        {
                            item.Selected = true;
                            // Closing the listed copy may prompt to save it. The file is then read
                            // afresh from disk below.
                            CloseFile();
                            break;
                        }
                    }
                    // alreadyOpened is still false here in every case, so OpenFile runs whether or
                    // not a copy was listed.
                    if (!alreadyOpened)
                    // not already Open
                    {
                        // Open New XML
                        OpenFile(TheFile);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.OpenNewConfig(): " + ex.Message);
            }
        }

        /// <summary>
        /// Shows fileName as a tab and reports success. A listed tab is selected, bound and
        /// labelled. With ReOpen it is then closed and read again from disk; CloseFile acts on the
        /// selected item, which is why selection comes first. An unlisted file goes straight to
        /// OpenFile, and a missing file gives an error box and false.
        /// </summary>
        private bool OpenConfig(String fileName, bool ReOpen)
        {
            if (File.Exists(fileName))
            {
                foreach (ListViewItem item in listViewConfigs.Items)
                {
                    if (item.Name.ToLower() == fileName.ToLower())
                    // Already Open
                    {
                        item.Selected = true;
                        dataGridView.DataSource = item.Tag;
                        ShowOpenedFile(fileName);

                        if (ReOpen)
                        {
                            CloseFile();
                            return OpenFile(fileName);
                        }
                        else
                            return true;
                    }
                }

                return OpenFile(fileName);
            }
            else
            {
                MessageBox.Show("Tester Configuration file " + fileName + " does not exist.", MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Reads the host tree's ConfigFileName, makes sure that file is open and on screen, and
        /// sets ConfigFileName only when the file and any link it names can be used. Otherwise
        /// ConfigFileName is cleared and an error box is shown. Nothing happens when the tree path
        /// is empty or the element is absent or empty.
        /// </summary>
        private void SaveCheck()
        {
            try
            {
                string file = "";

                // Check if loaded file inside QTM has been modified
                if (XmlTreeName != "")
                {
                    //Read XMLTree
                    XmlTextReader Reader = new XmlTextReader(XmlTreeName);
                    Reader.XmlResolver = null;
                    try
                    {
                        // There is no break, so when the tree has several ConfigFileName elements
                        // the last one wins. The path is used as read, and File.Exists resolves a
                        // relative path against the process's current directory.
                        while (Reader.Read())
                        {
                            if (Reader.LocalName == "ConfigFileName")
                            {
                                file = Reader.ReadInnerXml();
                            }
                        }
                    }
                    finally
                    {
                        Reader.Close();
                    }
                    if (file == string.Empty)
                    {
                        // An empty or missing element leaves ConfigFileName as it was.
                        return;
                    }
                    if (File.Exists(file))
                    {
                        bool fileAlreadyOpened = false;
                        foreach (ListViewItem item in listViewConfigs.Items)
                        {
                            if (item.Name.ToLower() == file.ToLower())
                            // Already Open
                            {
                                // Select the Item
                                item.Selected = true;
                                // Load the DataGrid with Corresponding DataTable
                                dataGridView.DataSource = item.Tag;
                                // ShowOpenedFile makes this path currentDisplayedFile, so later
                                // save steps target it.
                                ShowOpenedFile(file);
                                fileAlreadyOpened = true;
                                break;
                            }
                        }

                        if (!fileAlreadyOpened)
                        // not already Open
                        {
                            // Open Config File
                            OpenFile(file);
                        }
                        // openFiles was created without a comparer, so its keys are compared
                        // case-sensitively, while the list lookup above ignores case. A key that
                        // is not found throws and ends in the catch below.
                        ArrayOfSerialConfig c = openFiles[file];
                        // A file with no link, or with a link that loaded, is accepted.
                        // LinkFileNotFound is refused, so GetConfiguration() falls back to the
                        // base result.
                        if (c.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent || c.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.NoMerger)
                        {
                            ConfigFileName = file;
                        }
                        else
                        {
                            ConfigFileName = "";
                            MessageBox.Show("Tester Configuration link file does not exist.", MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // The tree points at a missing file. Any listed copy of ConfigFileName
                        // is selected and closed before the name is cleared.
                        foreach (ListViewItem item in listViewConfigs.Items)
                        {
                            if (item.Name.ToLower() == ConfigFileName.ToLower())
                            // Already Open
                            {
                                //Close File in QTM when there exists a reference.
                                item.Selected = true;
                                CloseFile();
                            }
                        }
                        ConfigFileName = "";
                        MessageBox.Show("Tester Configuration file does not exist.", MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.SaveCheck(): " + ex.Message);
            }
        }

        /// <summary>
        /// During run time this function gets passed the tester configuration from the user in a formetted string
        /// </summary>
        public override ArrayList GetConfiguration(string testerConfigName, bool refresh)
        {
            // Returns the rows of testerConfigName as TesterConfigurationInfo objects, or null
            // when the name is empty, the file cannot be opened, its link is missing or no tab
            // carries the name. Example: with refresh false and testerConfigName equal to
            // currentDisplayedFile ignoring case, the tab on screen is used as it is. With refresh
            // true that tab is first closed and reloaded from disk.
            if (testerConfigName != string.Empty)
            {
                if (refresh || currentDisplayedFile.ToLower() != testerConfigName.ToLower())
                {
                    if (!OpenConfig(testerConfigName, refresh))
                        return null;
                }
                // Engineers are asked to save when the file has unsaved changes or no openFiles
                // entry. The save writes the grid on screen, which OpenConfig has just bound to
                // this file.
                CheckToSaveFile(testerConfigName);
                // A file whose link cannot be found returns null after the message, so the host
                // never gets a list without the linked rows.
                if (openFiles[testerConfigName].LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFileNotFound)
                {
                    MessageBox.Show("Linked file " + openFiles[currentDisplayedFile].LinkFile + " not present ");
                    return null;
                }
                //Load config if not already
                foreach (ListViewItem item in listViewConfigs.Items)
                {
                    if (item.Name.ToLower() == testerConfigName.ToLower())
                    // Already Open
                    {
                        DataTable dgTable = (DataTable)item.Tag;
                        // curFileOpenedByQTM records the path handed to the host.
                        if (testerConfigName.ToLower() != curFileOpenedByQTM.ToLower())
                        {
                            curFileOpenedByQTM = testerConfigName;
                        }
                        return GetConfigData(dgTable);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// During run time this function gets passed the tester configuration from the user in a formetted string
        /// </summary>
        public override ArrayList GetConfiguration()
        {
            // The parameterless form used by the host. SaveCheck first sets ConfigFileName from
            // the tree, then an unsaved tab on screen may be saved, and the rows of the tab
            // matching ConfigFileName are returned. When ConfigFileName is empty or not listed, or
            // anything throws, base.GetConfiguration() is returned instead.
            try
            {
                SaveCheck();
                // The save prompt is for the tab on screen, which SaveCheck has just switched to
                // ConfigFileName's tab when that file exists.
                if (openFiles.ContainsKey(currentDisplayedFile) && openFiles[currentDisplayedFile].SaveFlag)
                {
                    DialogResult answer = MessageBox.Show(this, "The tester configuration file is not saved. Do you want to save it?", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (answer == DialogResult.Yes) SaveXml();
                }

                string fileName = Path.GetFileName(ConfigFileName);
                if (ConfigFileName != "")
                {
                    // find and load current file into DataTable
                    foreach (ListViewItem item in listViewConfigs.Items)
                    {
                        if (item.Name.ToLower() == ConfigFileName.ToLower())
                        {
                            DataTable dgTable = (DataTable)item.Tag;
                            if (fileName.ToLower() != curFileOpenedByQTM.ToLower())
                            {
                                curFileOpenedByQTM = ConfigFileName;
                            }
                            ArrayList config = GetConfigData(dgTable);
                            return config;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.GetConfiguration(): " + ex.Message);
            }
            return base.GetConfiguration();
        }

        /// <summary>
        /// Converts table rows into TesterConfigurationInfo objects in row order and skips rows
        /// whose Name is blank or whitespace. RememberLastValue is not copied onto the result; it
        /// only decides whether Value is replaced from a global variable.
        /// </summary>
        private ArrayList GetConfigData(DataTable table)
        {
            ArrayList config = new ArrayList();

            foreach (DataRow row in table.Rows)
            {
                if (row[NAME].ToString().Trim().Length > 0)
                {
                    TesterConfigurationInfo info = new TesterConfigurationInfo();
                    info.Name = row[NAME].ToString();
                    info.Value = row[VALUE].ToString();
                    info.Description = row[DESCRIPTION].ToString();
                    info.ErrorMsg = row[ERROR_MSG].ToString();
                    info.RegEx = row[REGEX].ToString();
                    info.DropdownOptions = row[DROPDOWN_OPTIONS].ToString();

                    String Editable = row[EDITABLE_AT_GONOGO].ToString();
                    String DisplayAtGoNoGo = row[DISPLAY_AT_GONOGO].ToString();
                    String IncludeInTestResults = row[ADD_TO_SESSION_DATA].ToString();
                    String PartOfUnitID = row[PART_OF_UNIT_ID].ToString();
                    String RememberLast = row[REMEMBER_LAST_VALUE].ToString();
                    String OverWriteWhenLinked = row[OVERWRITE_WHEN_LINKED].ToString();

                    // Only the exact string "True" counts. A DBNull cell becomes "" and then
                    // "False", so Convert.ToBoolean below never gets an empty string. Example: a
                    // cell holding true gives "True" and so true, and a DBNull cell gives false.
                    if (Editable != "True") Editable = "False";
                    if (DisplayAtGoNoGo != "True") DisplayAtGoNoGo = "False";
                    if (IncludeInTestResults != "True") IncludeInTestResults = "False";
                    if (PartOfUnitID != "True") PartOfUnitID = "False";
                    if (RememberLast != "True") RememberLast = "False";
                    if (OverWriteWhenLinked != "True") OverWriteWhenLinked = "False";

                    // Editable comes from the Editable At GoNoGo column, and IncludeInTestResults
                    // comes from Add To Session Data.
                    info.Editable = Convert.ToBoolean(Editable);
                    info.DisplayAtGoNoGo = Convert.ToBoolean(DisplayAtGoNoGo);
                    info.IncludeInTestResults = Convert.ToBoolean(IncludeInTestResults);
                    info.PartOfUnitID = Convert.ToBoolean(PartOfUnitID);
                    info.OverwriteWhenLinked = Convert.ToBoolean(OverWriteWhenLinked);

                    // With Remember Last Value set, Value is taken from the global variable named
                    // after the row, and a blank global keeps the row's own Value. If the lookup
                    // throws, info.Value keeps whatever it held at that point.
                    if (Convert.ToBoolean(RememberLast))
                    {
                        try
                        {
                            // Name of the variable to be set as the value.  Typically a global variable in QTM like eb:BINVDD
                            string globalVariable;
                            //Gets the global variable
                            RALNOZA.QTMDotNetKernelInterface.GlobalVariable.GetGlobalVariable(info.Name, out globalVariable);
                            info.Value = globalVariable;

                            if (info.Value.Trim().Length == 0)
                                info.Value = row[VALUE].ToString();
                        }
                        catch
                        {
                            //If Global doesn't exists, default info is used
                        }
                    }

                    config.Add(info);
                }
            }

            return config;
        }

        //Display Code Labels
        public override string Caption
        {
            get { return "Tester Configuration"; }
        }

        /// <summary>
        /// Backed by the static XMLTreeFileName, so every instance sees the same tree path. The
        /// host's New message and the New File item clear it, and OpenNewConfig and SaveCheck read
        /// it.
        /// </summary>
        public override string XmlTreeName
        {
            get { return XMLTreeFileName; }
            set { XMLTreeFileName = value; }
        }

        private string ConfigFileName
        {
            get
            {
                return configFileName;
            }
            set
            {
                configFileName = value;
            }
        }

        private ArrayList MergerFileNames
        {
            get
            {
                return mergerFileNames;
            }
            set
            {
                mergerFileNames = value;
            }
        }

        public override void OnConfigInfo(WSpaceConfig wsc)
        {
            base.OnConfigInfo(wsc);
        }

        #region Win Form Methods Events
        /// <summary>
        /// Disables Ability for users to Add new Rows to Grid
        /// </summary>
        /// <param name="allow"></param>
        private void AllowUsersToAddNewRows(bool allow)
        {
            // One flag controls both the grid's new-row line and the Link, Save, Save As and Close
            // All items. They turn on together when a tab is opened or created and off when the
            // last one closes.
            dataGridView.AllowUserToAddRows = allow;

            linkToolStripMenuItem.Enabled = allow;
            saveToolStripMenuItem.Enabled = allow;
            saveAsToolStripMenuItem.Enabled = allow;

            closeAllToolStripMenuItem.Enabled = allow;
        }

        /// <summary>
        /// Deserializes fileName into an ArrayOfSerialConfig, stamps it with its full and short
        /// names and clears SaveFlag. Any failure, including a missing or malformed file, shows
        /// "Invalid Tester Configuration" and returns null, so callers must test for null. The
        /// stream is closed on both paths.
        /// </summary>
        private ArrayOfSerialConfig LoadConfig(String fileName)
        {
            FileStream xmlFile = null;
            ArrayOfSerialConfig mySerialConfig = new ArrayOfSerialConfig();
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ArrayOfSerialConfig));
                xmlFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

                if (xmlFile != null)
                {
                    mySerialConfig = (ArrayOfSerialConfig)xmlSerializer.Deserialize(xmlFile);
                }


                // These overwrite whatever the XML carried for the two names, so they always
                // reflect the path passed in.
                mySerialConfig.AbsoluteName = fileName;
                mySerialConfig.Name = Path.GetFileName(fileName);
                mySerialConfig.SaveFlag = false;

                return mySerialConfig;
            }
            catch
            {
                MessageBox.Show("Invalid Tester Configuration", MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                if (xmlFile != null)
                {
                    xmlFile.Close();
                }
            }
        }

        /// <summary>
        /// Shows an XML open dialog and returns the chosen path, or "" on Cancel or error. Every
        /// caller treats "" as nothing chosen.
        /// </summary>
        private string FileDialogOpen()
        {
            string the_FileName = "";
            try
            {
                OpenFileDialog OpenCodeFile = new OpenFileDialog();
                OpenCodeFile.Filter = "Xml files (*.Xml)|*.Xml|All files (*.*)|*.*";
                OpenCodeFile.FilterIndex = 1;
                // RestoreDirectory puts the process's current directory back after the dialog, so
                // browsing does not change how relative paths resolve elsewhere.
                OpenCodeFile.RestoreDirectory = true;
                if (OpenCodeFile.ShowDialog() == DialogResult.OK)
                {
                    the_FileName = OpenCodeFile.FileName;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.FileDialogOpen(): " + ex.Message);
            }
            return the_FileName;
        }

        /// <summary>
        /// Builds the 13-column schema that every tab uses. The grid generates its columns from the
        /// bound table, so the column order here is also the grid's column order.
        /// </summary>
        private DataTable GetNewTable()
        {
            DataTable new_Table = new DataTable();

            try
            {
                // Create the Table structure
                new_Table.Columns.Add(NAME, Type.GetType("System.String"));
                new_Table.Columns.Add(VALUE, Type.GetType("System.String"));
                new_Table.Columns.Add(DESCRIPTION, Type.GetType("System.String"));
                new_Table.Columns.Add(ERROR_MSG, Type.GetType("System.String"));
                new_Table.Columns.Add(REGEX, Type.GetType("System.String"));
                new_Table.Columns.Add(ADD_TO_SESSION_DATA, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(DISPLAY_AT_GONOGO, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(EDITABLE_AT_GONOGO, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(PART_OF_UNIT_ID, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(REMEMBER_LAST_VALUE, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(OVERWRITE_WHEN_LINKED, Type.GetType("System.Boolean"));
                new_Table.Columns.Add(LINKFILE, Type.GetType("System.String"));
                new_Table.Columns.Add(DROPDOWN_OPTIONS, Type.GetType("System.String"));

                // Assign default values
                new_Table.Columns[ADD_TO_SESSION_DATA].DefaultValue = false;
                // Display At GoNoGo defaults to true and the other flags to false, so a row added
                // on the new-row line starts out shown at GoNoGo.
                new_Table.Columns[DISPLAY_AT_GONOGO].DefaultValue = true;
                new_Table.Columns[EDITABLE_AT_GONOGO].DefaultValue = false;
                new_Table.Columns[PART_OF_UNIT_ID].DefaultValue = false;
                new_Table.Columns[REMEMBER_LAST_VALUE].DefaultValue = false;
                new_Table.Columns[OVERWRITE_WHEN_LINKED].DefaultValue = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.GetNewTable(): " + ex.Message);
            }

            return new_Table;
        }

        /// <summary>
        /// Turns one SerialConfig into a fresh table with one row per Config, in list order. If a
        /// Config throws part way, the message is shown and the rows added so far are returned.
        /// </summary>
        private DataTable LoadGrid(SerialConfig serialConfig)
        {
            DataTable grid_Table = GetNewTable();
            try
            {
                foreach (Config c in serialConfig.Configuration)
                {
                    DataRow newRow = grid_Table.NewRow();
                    // Link File is copied here because GetNewRowFromConfig does not set it.
                    // FurnishGrid later locks any row whose value is not blank.
                    newRow[LINKFILE] = c.LinkFile;

                    GetNewRowFromConfig(ref newRow, c);
                    grid_Table.Rows.Add(newRow);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.LoadGrid(SerialConfig serialConfig): " + ex.Message);
            }
            return grid_Table;
        }

        /// <summary>
        /// For loading a new File
        /// </summary>
        /// <param name="table"></param>
        private void AddToListView(String fileName, DataTable table)
        {
            // Adds a tab item whose Name and ToolTipText carry the full path, or the "New File N"
            // name, and whose Text is the short name, with the table in Tag. Selecting it raises
            // SelectedIndexChanged, which sets currentDisplayedFile from ToolTipText. OpenFile
            // then binds SelectedItems[0].Tag, so this selection must stay in place.
            try
            {
                ListViewItem item = new ListViewItem(fileName, 0);
                item.Name = fileName;
                item.Tag = table;
                item.Text = Path.GetFileName(fileName);
                item.ToolTipText = fileName;
                listViewConfigs.Items.Add(item);
                item.Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.AddToListView(string fileName, DataTable table): " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Shows the current path and the link state in one of three forms: link loaded (blue "Link
        /// File: path"), link missing (the same text in red plus an error line), or no link (both
        /// labels cleared).
        /// </summary>
        private void UpdateLabels(ArrayOfSerialConfig aSerialConfig)
        {
            try
            {
                lblCurrentFileName.Text = "Current File: " + aSerialConfig.AbsoluteName;

                if (aSerialConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent)
                {
                    lblCurrentFileMerger.ForeColor = System.Drawing.Color.Blue;
                    // The "Link File: " prefix is part of the data, because
                    // GetArrayOfSerialConfigFromGrid splits this label on ": " to recover the link
                    // path. The format must stay as it is.
                    lblCurrentFileMerger.Text = "Link File: " + aSerialConfig.LinkFile;
                    lblMergerError.Text = "";
                }
                else if (aSerialConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFileNotFound)
                {
                    lblMergerError.Text = "Link file has been renamed or deleted";
                    lblCurrentFileMerger.Text = "Link File: " + aSerialConfig.LinkFile;
                    lblCurrentFileMerger.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    lblCurrentFileMerger.Text = "";
                    lblMergerError.Text = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.UpdateLabels(ArrayOfSerialConfig aSerialConfig): " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Clears the current user interface file labels
        /// </summary>
        private void ClearLabels()
        {
            // Puts the control in the untitled state. currentDisplayedFile becomes empty, so Save
            // turns into Save As, and the link label is emptied, so a later grid snapshot carries
            // no LinkFile. Callers use it for "New File" tabs, which have no openFiles entry for
            // ShowOpenedFile to show.
            try
            {
                currentDisplayedFile = "";
                emptyMerger = "";
                ArrayList ml = new ArrayList();
                ml.Add(emptyMerger);

                MergerFileNames = ml;

                lblCurrentFileName.Text = currentDisplayedFile;
                lblCurrentFileMerger.Text = "";
                lblCurrentFileMerger.ForeColor = System.Drawing.Color.Blue;
                lblMergerError.Text = "";
                Text = "Tester Configurations";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.PrepareToOpenFile(): " + ex.Message);
            }
        }

        /// <summary>
        /// Creates an untitled tab from the embedded default configuration and enables editing.
        /// Callers follow with ClearLabels so that the labels and currentDisplayedFile match the
        /// new tab.
        /// </summary>
        private void NewFile()
        {
            try
            {
                LoadDefaultConfiguration();

                // Link File stays read-only, because only merging fills it.
                dataGridView.Columns[LINKFILE].ReadOnly = true;

                dataGridView.Enabled = true;
                AllowUsersToAddNewRows(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.NewFile(): " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the embedded default XML as one SerialConfig, names the new table from the running
        /// ID, and adds it as a selected tab bound to the grid. When the resource is absent, a new
        /// SerialConfig is used as it is.
        /// </summary>
        private void LoadDefaultConfiguration()
        {
            //Read default Example Xml
            try
            {
                Stream defaultXml = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("RALNOZA.TesterConfigTTD.Dummy.Xml");
                SerialConfig mySerialConfig = new SerialConfig();
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SerialConfig));
                if (defaultXml != null)
                {
                    mySerialConfig = (SerialConfig)xmlSerializer.Deserialize(defaultXml);
                    defaultXml.Close();
                }
                DataTable table = LoadGrid(mySerialConfig);
                // ID 1 gives "New File" and ID 2 gives "New File 2". The name also becomes the
                // item's Name and ToolTipText, and the StartsWith("New File") checks elsewhere use
                // it to spot untitled tabs.
                if (ID == 1)
                    table.TableName = "New File";
                else
                    table.TableName = "New File " + ID;

                ID++;

                AddToListView(table.TableName, table);
                dataGridView.DataSource = table;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.LoadDefaultConfiguration(DataTable table): " + ex.Message);
            }
        }

        /// <summary>
        /// Merges fileName into the tab on screen. As a link, the rows keep the link path and stay
        /// read-only; with isEmbed they become plain local rows. currentDisplayedFile must name the
        /// tab on screen, and a list item must be selected for the Tag update below.
        /// </summary>
        private void HandleNewLink(string fileName, bool isEmbed)
        {
            try
            {
                dataGridView.Enabled = true;
                //Then Add new link
                // The grid is snapshotted first. For an embed the snapshot keeps the rows of an
                // existing link. For a new link those rows are dropped, because the merge rebuilds
                // them. The unsaved mark is kept.
                bool saveFlag = openFiles.ContainsKey(currentDisplayedFile) && openFiles[currentDisplayedFile].SaveFlag;
                openFiles[currentDisplayedFile] = GetArrayOfSerialConfigFromGrid(isEmbed);
                ArrayOfSerialConfig currentConfig = openFiles[currentDisplayedFile];
                currentConfig.SaveFlag = saveFlag;
                ArrayOfSerialConfig linkConfig = LoadConfig(fileName);
                // Validate is true when a local named row shares a name with the link file, and
                // only then is the user asked. A No returns with openFiles already holding the
                // snapshot taken above.
                if (linkConfig != null && Validate(linkConfig))
                {
                    DialogResult answer = MessageBox.Show(this, "Some information of this tester configuration will be overlapped by the link file. Do you want to continue?", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (answer == DialogResult.No)
                    {
                        return;
                    }
                }
                if (linkConfig != null)
                {
                    // MergeFile overwrites rows that have the same name and appends the rest. For
                    // a link, each merged row also gets the link path in Link File.
                    currentConfig = MergeFile(currentConfig, linkConfig, isEmbed);
                    if (!isEmbed)
                    {
                        // The path is set after merging, so UpdateLabels below has it for the
                        // label, and a later snapshot reads it back from there.
                        currentConfig.LinkFile = fileName;
                    }
                    // Only the first SerialConfig is shown and edited. Any others stay only in the
                    // openFiles object.
                    DataTable mergerTable = LoadGrid((SerialConfig)currentConfig.SerialConfig[0]);
                    UpdateLabels(currentConfig);
                    dataGridView.DataSource = mergerTable;
                    listViewConfigs.SelectedItems[0].Tag = mergerTable;
                    FurnishGrid();
                    openFiles[currentDisplayedFile] = currentConfig;
                    // Marked unsaved, since the merge exists only in memory until the tab is
                    // saved.
                    openFiles[currentDisplayedFile].SaveFlag = true;
                }
                else
                {
                    MessageBox.Show("Invalid Tester Configuration", MESSAGE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.HandleNewLink(): " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the link of the tab on screen after confirmation. Every grid row with a Link
        /// File is deleted, then openFiles gets a fresh snapshot with an empty LinkFile and the
        /// unsaved mark. Callers refresh openFiles[currentDisplayedFile] first, because the check
        /// reads its LinkFile and a missing key throws into the catch.
        /// </summary>
        private void RemoveLink()
        {
            try
            {
                if (openFiles[currentDisplayedFile].LinkFile != string.Empty)
                {
                    DialogResult answer = MessageBox.Show(this, "Merged information will be REMOVED. Are you sure you want to remove link?", "Confirm Link Remove", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    if (answer == DialogResult.OK)
                    {
                        // The labels are cleared before the snapshot below, because the snapshot
                        // reads the link path back from lblCurrentFileMerger.
                        lblCurrentFileMerger.Text = "";
                        lblMergerError.Text = "";
                        dataGridView.Enabled = true;
                        // Every row is selected so that the loop over SelectedRows visits all of
                        // them. ClearSelection afterwards drops the selection again.
                        foreach (DataGridViewRow r in dataGridView.Rows) r.Selected = true;
                        foreach (DataGridViewRow r in dataGridView.SelectedRows)
                        {
                            // The current cell is left first, so that its open edit is not written into the row
                            // that moves up.
                            if (!r.IsNewRow && r.Cells[LINKFILE].Value.ToString() != "") { dataGridView.CurrentCell = null; ((DataRowView)r.DataBoundItem).Delete(); }
                        }
                        dataGridView.ClearSelection();
                        // Called directly so that the Delete Row item is disabled now that nothing
                        // is selected.
                        dataGridView_SelectionChanged(null, null);
                        openFiles[currentDisplayedFile] = GetArrayOfSerialConfigFromGrid(false);
                        openFiles[currentDisplayedFile].LinkFile = string.Empty;
                        openFiles[currentDisplayedFile].SaveFlag = true;
                    }
                }
                else MessageBox.Show("No linked file present");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.RemoveLink(): " + ex.Message);
            }
        }

        /// <summary>
        /// This method loads the merger into a dictionary once and then references the dictionary to update the dataTables.
        /// </summary>
        /// <param name="currentConfig"></param>
        /// <param name="linkConfig"></param>
        /// <param name="isEmbed"></param>
        private ArrayOfSerialConfig MergeFile(ArrayOfSerialConfig currentConfig, ArrayOfSerialConfig linkConfig, bool isEmbed)
        {
            // Copies each SerialConfig of the link into the SerialConfig at the same index of
            // currentConfig, matching entries by exact, case-sensitive Name. Example: local A and
            // B with link B and C gives B all of the link's values, appends C and leaves A
            // untouched. currentConfig is changed in place and returned. On an exception the
            // message is shown and the partly merged object is returned.
            try
            {
                dataGridView.Enabled = true;
                string fileName = linkConfig.AbsoluteName;
                // iterating through merger configurations: SerialConfigs
                for (int i = 0; i < linkConfig.SerialConfig.Count; i++)
                {
                    #region aquire the merger configuration list

                    // get the current configurationlist .current.Configurations[i];	
                    SerialConfig currentSerialConfig = (SerialConfig)currentConfig.SerialConfig[i];

                    #endregion

                    #region merging the configurationlist

                    // create a new hashtable
                    Hashtable theHashMergerCurrent = new Hashtable();

                    // memorize the keys of the current configurationlist
                    foreach (Config conf in currentSerialConfig.Configuration)
                    {
                        // Hashtable.Add throws on a repeated local name, which ends the merge
                        // through the catch below. A link with more SerialConfigs than the current
                        // file also throws, at the index cast above.
                        theHashMergerCurrent.Add(conf.Name.ToString(), conf);
                    }

                    // check every merger entry, if it's keys exist in the current configurationlist
                    foreach (Config mergerConfig in ((SerialConfig)linkConfig.SerialConfig[i]).Configuration)
                    {
                        Config targetConfig; //used when merging
                        bool newFlag = true;
                        // Update the row if its name exists
                        if (theHashMergerCurrent.ContainsKey(mergerConfig.Name.ToString()))
                        {
                            targetConfig = (Config)theHashMergerCurrent[mergerConfig.Name.ToString()];
                            newFlag = false;
                        }
                        // add a new row
                        else
                        {
                            targetConfig = new Config();
                        }

                        #region fill the current row with the merger values
                        // An embed leaves Link File empty, so embedded rows are saved as local
                        // rows. A link stamps the link's full path, which keeps those rows out of
                        // the saved file and locks them in the grid.
                        targetConfig.LinkFile = string.Empty;
                        if (!isEmbed) targetConfig.LinkFile = fileName;
                        targetConfig.Name = mergerConfig.Name;
                        targetConfig.Value = mergerConfig.Value;
                        targetConfig.Description = mergerConfig.Description;
                        targetConfig.ErrorMsg = mergerConfig.ErrorMsg;
                        targetConfig.RegEx = mergerConfig.RegEx;
                        targetConfig.IncludeInTestResults = mergerConfig.IncludeInTestResults;
                        targetConfig.DisplayAtGoNoGo = mergerConfig.DisplayAtGoNoGo;
                        targetConfig.EditableAtGoNoGo = mergerConfig.EditableAtGoNoGo;
                        targetConfig.PartOfUnitID = mergerConfig.PartOfUnitID;
                        targetConfig.RememberLastValue = mergerConfig.RememberLastValue;
                        targetConfig.OverwriteWhenLinked = mergerConfig.OverwriteWhenLinked;
                        targetConfig.DropdownOptions = mergerConfig.DropdownOptions;

                        #endregion

                        #region add missing configurations

                        // Matched entries were changed through the reference held in the
                        // hashtable, so only new ones need to be added.
                        if (newFlag)
                        {
                            // add the row to the table of the current module
                            currentSerialConfig.Configuration.Add(targetConfig);
                        }
                        #endregion
                    }
                    //set the public current configuration to the merged information
                    currentConfig.SerialConfig[i] = currentSerialConfig;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.MergeFile(ArrayOfSerialConfig current, ArrayOfSerialConfig merger): " + ex.Message);
                return currentConfig;
            }
            return currentConfig;
        }

        /// <summary>
        /// Copies every Config field except LinkFile into the row. LoadGrid sets that one
        /// separately.
        /// </summary>
        private void GetNewRowFromConfig(ref DataRow newRow, Config c)
        {
            newRow[NAME] = c.Name;
            newRow[VALUE] = c.Value;
            newRow[DESCRIPTION] = c.Description;
            newRow[ERROR_MSG] = c.ErrorMsg;
            newRow[REGEX] = c.RegEx;
            newRow[ADD_TO_SESSION_DATA] = c.IncludeInTestResults;
            newRow[DISPLAY_AT_GONOGO] = c.DisplayAtGoNoGo;
            newRow[EDITABLE_AT_GONOGO] = c.EditableAtGoNoGo;
            newRow[PART_OF_UNIT_ID] = c.PartOfUnitID;
            newRow[REMEMBER_LAST_VALUE] = c.RememberLastValue;
            newRow[OVERWRITE_WHEN_LINKED] = c.OverwriteWhenLinked;
            newRow[DROPDOWN_OPTIONS] = c.DropdownOptions;
        }

        /// <summary>
        /// Returns true when a link would overlap local data, meaning a row with an empty Link File
        /// and a non-empty Name whose name also appears in any SerialConfig of merger. Rows from an
        /// existing link are ignored. Example: a local row "VDD" and a link entry "VDD" give true,
        /// and HandleNewLink then asks before merging. The break leaves only the row loop of the
        /// current SerialConfig.
        /// </summary>
        private bool Validate(ArrayOfSerialConfig merger)
        {
            bool overlap = false;
            for (int i = 0; i < merger.SerialConfig.Count; i++)
            {
                // Reads the grid's bound table, so the tab being checked must be the one on
                // screen.
                DataTable curTable = (DataTable)dataGridView.DataSource;
                List<string> configNameList = new List<string>();
                foreach (Config c in ((SerialConfig)merger.SerialConfig[i]).Configuration)
                {
                    configNameList.Add(c.Name);
                }
                foreach (DataRow gRow in curTable.Rows)
                {
                    if (Convert.ToString(gRow[LINKFILE]) == "")
                    {
                        string Name = Convert.ToString(gRow[NAME]);
                        if (Name.Length > 0 && configNameList.Contains(Name))
                        {
                            overlap = true;
                            break;
                        }
                    }
                }
            }
            return overlap;
        }

        /// <summary>
        /// When a new tab is opened, show the opened configuration.
        /// </summary>
        /// <param name="fileName"></param>
        private void ShowOpenedFile(string fileName)
        {
            // Makes fileName the displayed file and refreshes the labels and row locking. A path
            // with no openFiles entry, such as an untitled tab, returns at once and leaves
            // currentDisplayedFile unchanged. FurnishGrid runs only when the link is loaded.
            try
            {
                if (!openFiles.ContainsKey(fileName))
                    return;
                currentDisplayedFile = fileName;
                ArrayOfSerialConfig currentConfig = openFiles[fileName];
                UpdateLabels(currentConfig);
                dataGridView.Columns[LINKFILE].ReadOnly = true;
                if (currentConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent)

                    FurnishGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.ShowOpenedFile(string fileName): " + ex.Message);
                return;
            }
        }
        /// <summary>
        /// make rows gray/read only according to the attribute "merger" or "mergerTable"
        /// </summary>
        private void FurnishGrid()
        {
            // Locks each row whose Link File is not blank and colours it blue, then applies the
            // GoNoGo cascade of UpdateCellActivation. A DBNull Link File cell turns into ""
            // through ToString, so its row stays editable. The new-row line is skipped because it
            // holds no row data.
            dataGridView.Columns[LINKFILE].ReadOnly = true;
            //set all merger entriy rows in grid to read only. .
            for (int r = 0; r < dataGridView.Rows.Count; r++)
            {
                DataGridViewRow gridRow = dataGridView.Rows[r];
                if (!gridRow.IsNewRow)
                {
                    if (gridRow.Cells[LINKFILE].Value.ToString().Trim() != "")
                    {
                        gridRow.ReadOnly = true;
                        foreach (DataGridViewCell gc in gridRow.Cells)
                        {
                            gc.Style.ForeColor = System.Drawing.Color.Blue;
                        }
                    }
                }
            }

            UpdateCellActivation();
        }

        /// <summary>
        /// Loads fileName, merges its link when one was found, and adds it as a new selected tab
        /// with a clear unsaved mark. It adds a new item even when the path is already listed, so
        /// callers check the list first. Returns false for an empty name, an unreadable file or an
        /// exception.
        /// </summary>
        private bool OpenFile(string fileName)
        {
            try
            {
                if (fileName != "")
                {
                    // Load configuration from file

                    ArrayOfSerialConfig currentConfig = LoadConfig(fileName);
                    if (currentConfig != null)
                    {
                        // When the link file fails to load, the file opens with only its own rows,
                        // and LoadConfig has already shown the error.
                        if (currentConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent)
                        {
                            ArrayOfSerialConfig mergerConfig = LoadConfig(currentConfig.LinkFile);
                            if (mergerConfig != null)
                            {
                                currentConfig = MergeFile(currentConfig, mergerConfig, false);
                                // The status is set again after the merge, so the labels and
                                // FurnishGrid below treat the link as loaded.
                                currentConfig.LinkFilePreesentStatus = ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent;
                            }
                        }
                        // Set before AddToListView, whose selection change sets it again from the
                        // item's ToolTipText, which holds the same path.
                        currentDisplayedFile = fileName;
                        SerialConfig mySerialConfig = (SerialConfig)currentConfig.SerialConfig[0];
                        DataTable dataTable = LoadGrid(mySerialConfig);

                        // Add a Tab								
                        AddToListView(fileName, dataTable);

                        UpdateLabels(currentConfig);
                        // SelectedItems[0] is the item AddToListView just selected, so this binds
                        // the new table.
                        dataGridView.DataSource = listViewConfigs.SelectedItems[0].Tag;
                        FurnishGrid();

                        // store merged configuration in delegate
                        if (openFiles.ContainsKey(fileName))
                        {
                            openFiles[fileName] = currentConfig;
                        }
                        else
                        {
                            openFiles.Add(fileName, currentConfig);
                        }
                        // Cleared whichever branch stored the entry, so a freshly opened file
                        // counts as saved.
                        openFiles[fileName].SaveFlag = false;
                        AllowUsersToAddNewRows(true);
                        return true;
                    }
                    else
                        return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.OpenFile(string fileName): " + ex.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Asks for a new path and saves the tab on screen there. The old openFiles entry is
        /// removed (under the selected item's path, or under currentDisplayedFile when nothing is
        /// selected), the item is renamed, and a fresh grid snapshot is stored under the new path
        /// before SaveXml writes it. Cancel changes nothing.
        /// </summary>
        private void SaveAsXml()
        {
            try
            {
                SaveFileDialog mySaveFileDialog = new SaveFileDialog();
                mySaveFileDialog.Filter = "Xml files (*.Xml)|*.Xml|All files (*.*)|*.*";
                mySaveFileDialog.FilterIndex = 1;
                if (mySaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Remove the old file from the dictionary
                    if (openFiles.Count > 0)
                    {
                        if (listViewConfigs.SelectedItems.Count > 0)
                        {
                            openFiles.Remove(listViewConfigs.SelectedItems[0].ToolTipText);
                        }
                        else
                            openFiles.Remove(currentDisplayedFile);
                    }
                    //set new merger file

                    currentDisplayedFile = mySaveFileDialog.FileName;
                    string fileName = Path.GetFileName(currentDisplayedFile);

                    lblCurrentFileName.Text = "Current File: " + currentDisplayedFile;
                    this.Text = "Configurations - " + fileName;
                    //Change the properties of selected List View
                    if (listViewConfigs.SelectedItems.Count > 0)
                    {
                        // Name and ToolTipText take the new path, Text its file name.
                        listViewConfigs.SelectedItems[0].Name = currentDisplayedFile;
                        listViewConfigs.SelectedItems[0].Text = fileName;
                        listViewConfigs.SelectedItems[0].ToolTipText = currentDisplayedFile;
                    }

                    ArrayOfSerialConfig currentConfig = GetArrayOfSerialConfigFromGrid(false);

                    // Dictionary.Add throws when the new path is already the key of another open
                    // tab. The catch then shows the message, with the item already renamed.
                    openFiles.Add(currentDisplayedFile, currentConfig);
                    SaveXml();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.SaveAsXml(): " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// The inverse of GetNewRowFromConfig, plus Link File. Flags go through the same "True" or
        /// "False" normalisation as GetConfigData, so a DBNull cell saves as false.
        /// </summary>
        private Config GetConfigFromRow(DataRow row)
        {
            String Editable = row[EDITABLE_AT_GONOGO].ToString();
            String DisplayAtGoNoGo = row[DISPLAY_AT_GONOGO].ToString();
            String IncludeInTestResults = row[ADD_TO_SESSION_DATA].ToString();
            String PartOfUnitID = row[PART_OF_UNIT_ID].ToString();
            String RememberLast = row[REMEMBER_LAST_VALUE].ToString();
            String OverWriteWhenLinked = row[OVERWRITE_WHEN_LINKED].ToString();

            if (Editable != "True") Editable = "False";
            if (DisplayAtGoNoGo != "True") DisplayAtGoNoGo = "False";
            if (IncludeInTestResults != "True") IncludeInTestResults = "False";
            if (PartOfUnitID != "True") PartOfUnitID = "False";
            if (RememberLast != "True") RememberLast = "False";
            if (OverWriteWhenLinked != "True") OverWriteWhenLinked = "False";

            Config c = new Config();
            c.LinkFile = row[LINKFILE].ToString();
            c.Name = row[NAME].ToString();
            c.Value = row[VALUE].ToString();
            c.Description = row[DESCRIPTION].ToString();
            c.ErrorMsg = row[ERROR_MSG].ToString();
            c.RegEx = row[REGEX].ToString();
            c.IncludeInTestResults = Convert.ToBoolean(IncludeInTestResults);
            c.DisplayAtGoNoGo = Convert.ToBoolean(DisplayAtGoNoGo);
            c.EditableAtGoNoGo = Convert.ToBoolean(Editable);
            c.PartOfUnitID = Convert.ToBoolean(PartOfUnitID);
            c.RememberLastValue = Convert.ToBoolean(RememberLast);
            c.OverwriteWhenLinked = Convert.ToBoolean(OverWriteWhenLinked);
            c.DropdownOptions = row[DROPDOWN_OPTIONS].ToString();
            return c;
        }

        /// <summary>
        /// Saves currently selected tab to XML
        /// </summary>
        private void SaveXml()
        {
            // Writes the grid's local rows and link path to currentDisplayedFile. After a
            // successful write, the openFiles entry for that path is replaced by the object just
            // written. On a failed write WriteDataToXml has already shown the error, and openFiles
            // is left as it was.
            ArrayOfSerialConfig theSerial = GetArrayOfSerialConfigFromGrid(false);

            if (WriteDataToXml(theSerial))
            {
                if (!openFiles.ContainsKey(currentDisplayedFile))
                {
                    openFiles.Add(currentDisplayedFile, theSerial);
                }
                openFiles[currentDisplayedFile].SaveFlag = false;
                openFiles[currentDisplayedFile] = theSerial;
            }
        }

        /// <summary>
        /// Builds an ArrayOfSerialConfig from the bound table: one SerialConfig holding the rows
        /// with a non-blank Name. Only rows with an empty Link File are taken unless
        /// includeLinkData is true, which HandleNewLink uses for embeds. LinkFile comes from the
        /// link label and the two names from currentDisplayedFile. On an exception the message is
        /// shown and the partly built object is returned.
        /// </summary>
        private ArrayOfSerialConfig GetArrayOfSerialConfigFromGrid(bool includeLinkData)
        {
            ArrayOfSerialConfig aSerial = new ArrayOfSerialConfig();

            try
            {
                // Both EndEdit calls first commit the cell and row being edited into the
                // DataTable. Without them the last value typed would be missing from the snapshot.
                dataGridView.EndEdit();
                ArrayList list = new ArrayList();
                SerialConfig serialConfig = new SerialConfig();

                DataTable dataTable = (DataTable)dataGridView.DataSource;
                dataGridView.BindingContext[dataTable].EndCurrentEdit();

                foreach (DataRow row in dataTable.Rows)
                {
                    String LinkFile = row[LINKFILE].ToString();

                    // Linked rows are left out of a save because the link file supplies them again
                    // the next time the file is opened.
                    if (LinkFile.Trim() == "" || includeLinkData)
                    {
                        if (row[NAME].ToString().Trim().Length > 0)
                        {
                            Config myCon = GetConfigFromRow(row);
                            serialConfig.Configuration.Add(myCon);
                        }
                    }
                }

                //For now always has one item and that is a serial Config
                list.Add(serialConfig);
                aSerial.SerialConfig = list;

                // Example: "Link File: D:\cfg\base.xml" splits on ": " into "Link File" and
                // "D:\cfg\base.xml", and element 1 is the path. A path that itself contains ": "
                // is cut at that point.
                if (lblCurrentFileMerger.Text.Trim() != "")
                {
                    string label = lblCurrentFileMerger.Text;
                    String[] seperator = { ": " };
                    String[] tempStr = label.Split(seperator, StringSplitOptions.None);

                    String newLabel = tempStr[1];

                    aSerial.LinkFile = newLabel;
                }

                //Set Absolute Name
                aSerial.AbsoluteName = currentDisplayedFile;

                //Set Short Name
                aSerial.Name = Path.GetFileName(currentDisplayedFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.SaveGridToXml(): " + ex.Message);
                return aSerial;
            }
            return aSerial;
        }

        /// <summary>
        /// Serializes aSerialConfig to currentDisplayedFile, replacing any existing file. A blank
        /// currentDisplayedFile writes nothing and still returns true. Any I/O or serialization
        /// error shows a message and returns false. The writer is closed on either path.
        /// </summary>
        private bool WriteDataToXml(ArrayOfSerialConfig aSerialConfig)
        {
            TextWriter tw = null;
            try
            {
                //Serialize the ArrayOfSerialConfig Object to XML
                XmlSerializer serializer = new XmlSerializer(typeof(ArrayOfSerialConfig));
                if (currentDisplayedFile.Trim() != "")
                {
                    tw = new StreamWriter(currentDisplayedFile);
                    serializer.Serialize(tw, aSerialConfig);
                }
                if (tw != null)
                {
                    tw.Close();
                    tw = null;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while Saving XML " + ex.Message);
                return false;
            }
            finally
            {
                if (tw != null)
                {
                    tw.Close();
                }
            }
        }

        #endregion

        private void Help()
        {
            try
            {
                HelpDialog dialog = new HelpDialog();
                dialog.ShowDialog();
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.Help(): " + ex.Message);
                return;
            }
        }

        /// <summary>
        /// When File is closed, prompt to save file if required.
        /// </summary>
        private void PrepareToCloseFile(string fileName)
        {
            // Offers to save and then returns to the untitled state, so afterwards
            // currentDisplayedFile is empty and the link labels are cleared.
            try
            {
                CheckToSaveFile(fileName);
                ClearLabels();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.PrepareToCloseFile(string fileName): " + ex.Message);
            }
        }

        /// <summary>
        /// Before a file delegate is removed due to a "new" or "close file", check the save flag and ask if needed
        /// </summary>
        /// <param name="fileName"></param>
        private void CheckToSaveFile(string fileName)
        {
            // Only engineers are asked. The question is skipped only for a file listed in
            // openFiles with SaveFlag false, so unlisted names such as untitled tabs always get
            // it. Yes saves the grid on screen rather than fileName's table, so callers show
            // fileName first. The save goes through SaveXml when currentDisplayedFile is set and
            // through SaveAsXml otherwise.
            try
            {
                //Save any opened Tabs (files) before loading another one
                if (QSecurity.UserAccessLevel == AccessLevel.Engineer)
                {
                    bool shouldSave = true;
                    string displayName = "";
                    if (openFiles.ContainsKey(fileName))
                    {
                        displayName = openFiles[fileName].Name;
                        if (!openFiles[fileName].SaveFlag)
                            shouldSave = false;
                    }
                    else
                        displayName = fileName;

                    if (shouldSave)
                    {
                        DialogResult answer = MessageBox.Show(this, "Do you want to save " + displayName + "?", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (answer == DialogResult.Yes)
                        {
                            if (currentDisplayedFile != "")
                            {
                                //Save existing File
                                SaveXml();
                            }
                            else
                            {
                                SaveAsXml();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.SaveCheckBeforeClose(string fileName): " + ex.Message);
            }
        }

        /// <summary>
        /// ask close flag -> onLoad() to clear all xmlFiles
        /// </summary>
        private void CloseAllFiles()
        {
            // Calls CloseFile once per tab. Each call closes the selected item and then selects
            // the last one left, so the loop works through every tab. A copy of Items is iterated
            // because CloseFile removes items from the live collection. An item must be selected
            // at the start.
            try
            {
                foreach (object obj in new ArrayList(listViewConfigs.Items))
                {
                    CloseFile();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.CloseAllFiles(): " + ex.Message);
            }
        }

        /// <summary>
        /// ask close flag -> onLoad() to clear selected xmlFile
        /// </summary>
        private void CloseFile()
        {
            // Closes the selected tab. It shows the tab, offers to save it, and drops its
            // openFiles entry and list item. Then it shows the last remaining tab or, with none
            // left, an empty grid with editing disabled. Nothing happens when no item is selected.
            try
            {
                if (listViewConfigs.SelectedItems.Count > 0)
                {
                    string fileName = listViewConfigs.SelectedItems[0].ToolTipText;
                    // The save prompt runs while the item and its openFiles entry still exist, and
                    // saves the grid on screen, so the selected item is shown first. Showing it
                    // commits the open edit of the tab shown before, which leaves the item's
                    // unsaved mark as it was.
                    bool saveFlag = openFiles.ContainsKey(fileName) && openFiles[fileName].SaveFlag;
                    dataGridView.DataSource = listViewConfigs.SelectedItems[0].Tag;
                    // Untitled tabs have no openFiles entry, so they are put in the untitled state
                    // instead of being shown.
                    if (fileName.StartsWith("New File")) ClearLabels(); else ShowOpenedFile(fileName);
                    if (openFiles.ContainsKey(fileName)) openFiles[fileName].SaveFlag = saveFlag;
                    PrepareToCloseFile(fileName);
                    // The current cell is left here, so that showing the next tab commits no open
                    // edit into it.
                    dataGridView.CurrentCell = null;

                    //(can be TabPages, that are not in the tabControl1, because of missing merger files)
                    openFiles.Remove(fileName);
                    listViewConfigs.Items.Remove(listViewConfigs.SelectedItems[0]);
                    // delete the current delegate and all of it's components
                    #region select next open Tab from Tab Control
                    if (listViewConfigs.Items.Count == 0)
                    {
                        // A fresh empty table replaces the closed one, so none of its rows stay
                        // bound.
                        this.emptyTable = this.GetNewTable();
                        this.dataGridView.DataSource = emptyTable;
                        AllowUsersToAddNewRows(false);
                    }
                    else
                    {
                        // The last item is selected rather than a neighbour. Its table is bound
                        // and, for a saved file, its path and labels are restored. An untitled
                        // item returns early in ShowOpenedFile and keeps the labels
                        // PrepareToCloseFile cleared.
                        int final = listViewConfigs.Items.Count - 1;
                        //Select the Last one to close
                        listViewConfigs.Items[final].Selected = true;
                        ListViewItem item = listViewConfigs.SelectedItems[0];
                        dataGridView.DataSource = item.Tag;
                        if (item.ToolTipText != "")
                            ShowOpenedFile(item.ToolTipText);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.CloseFile(): " + ex.Message);
            }
        }

        #region The Main Menu Button Events
        /// <summary>
        /// Dispatches the top menu by item Text. "Close All " (with its trailing space) and "Link"
        /// are not matched here; they work through their own Click handler and drop-down.
        /// </summary>
        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                switch (e.ClickedItem.Text)
                {
                    case "New":
                        // NewFile adds and selects the tab, and ClearLabels afterwards resets the
                        // labels and currentDisplayedFile for it. Unlike the host's New message,
                        // XmlTreeName is kept.
                        NewFile();
                        ClearLabels();
                        break;

                    case "Open":
                        {
                            string fileName = FileDialogOpen();
                            if (fileName != "")
                            {
                                bool fileExists = false;
                                // A listed file is selected and shown instead of being opened a
                                // second time.
                                foreach (ListViewItem item in listViewConfigs.Items)
                                {
                                    if (item.Name.ToLower() == fileName.ToLower())
                                    // Already Open
                                    {
                                        item.Selected = true;
                                        dataGridView.DataSource = item.Tag;
                                        ShowOpenedFile(fileName);
                                        fileExists = true;
                                        break;
                                    }
                                }

                                if (!fileExists)
                                // not already Open
                                {
                                    // Open New XML
                                    OpenFile(fileName);
                                }
                                // Revert backs to Save File
                                this.Text = "Configurations - " + Path.GetFileName(currentDisplayedFile);
                                break;
                            }
                            break;
                        }
                    case "Save":
                        // Untitled tabs have an empty currentDisplayedFile and so go through Save
                        // As.
                        if (currentDisplayedFile != "")
                        {
                            SaveXml();
                            break;
                        }
                        else
                        {
                            SaveAsXml();
                            break;
                        }

                    case "Save As":
                        SaveAsXml();
                        break;

                    case "Help":
                        Help();
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e): " + ex.Message);
                return;
            }
        }
        #endregion

        /// <summary>
        /// Other buttons
        /// </summary>
        #region Other Events
        private void removeLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The snapshot refreshes LinkFile from the link label before it is checked, and
                // keeps the unsaved mark.
                bool saveFlag = openFiles.ContainsKey(currentDisplayedFile) && openFiles[currentDisplayedFile].SaveFlag;
                openFiles[currentDisplayedFile] = GetArrayOfSerialConfigFromGrid(false);
                ArrayOfSerialConfig currentConfig = openFiles[currentDisplayedFile];
                currentConfig.SaveFlag = saveFlag;
                // The LinkFile tested here came from the link label through the snapshot above, so
                // an untitled or unlinked tab gets the notice below.
                if (currentConfig.LinkFile != string.Empty)
                {
                    RemoveLink();
                }
                else
                    MessageBox.Show(this, "There is no link information to remove from this file.", "Tester Configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.removeLinkToolStripMenuItem_Click(object sender, EventArgs e): " + ex.Message);
                return;
            }

        }

        /// <summary>
        /// Opens the current tab's link file as a tab of its own, reloading it from disk when it is
        /// already listed. Untitled tabs and files with no link get a notice instead.
        /// </summary>
        private void openLinkFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewConfigs.SelectedItems.Count == 0)
                return;
            string Tabfilename = listViewConfigs.SelectedItems[0].ToolTipText;

            if (openFiles.ContainsKey(Tabfilename))
            {
                ArrayOfSerialConfig aSerialConfig = openFiles[Tabfilename];
                if (aSerialConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.NoMerger)
                {
                    MessageBox.Show("No Link file present for this Configuration");
                    return;
                }
                OpenConfig(aSerialConfig.LinkFile, true);
                return;
            }
            MessageBox.Show("No Link file present for this Configuration");
        }

        private void addNewLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Adds a link to the tab on screen, with three checks. The tab needs a saved name, and
            // an untitled tab has an empty path label. Only one link is allowed, so an existing
            // link is offered for removal instead. A file cannot be linked to itself, where the
            // paths are compared as exact strings.
            try
            {
                if (lblCurrentFileName.Text == "")
                {
                    MessageBox.Show(this, "You need to save this file with a name before adding a link to it.", "Tester Configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //First check for any existing link present in the file
                if (lblCurrentFileMerger.Text == "")
                {
                    string fileName = FileDialogOpen();
                    if (fileName != "")
                    {
                        if (fileName != currentDisplayedFile)
                        {
                            HandleNewLink(fileName, false);
                        }
                        else
                            MessageBox.Show(this, "You cannot link a file to itself.", "Tester Configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    DialogResult answer = MessageBox.Show(this, "You cannot have more than one link. Do you want to remove current link?", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (answer == DialogResult.Yes)
                    {
                        RemoveLink();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.addNewLinkToolStripMenuItem_Click(object sender, EventArgs e): " + ex.Message);
                return;
            }
        }

        private void embedLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies another file's rows into the tab on screen as local rows. The snapshot
            // refreshes LinkFile and keeps the unsaved mark. Embedding the file that is already
            // linked is refused until that link is removed.
            try
            {
                string fileName = FileDialogOpen();
                if (fileName != "")
                {
                    bool saveFlag = openFiles.ContainsKey(currentDisplayedFile) && openFiles[currentDisplayedFile].SaveFlag;
                    openFiles[currentDisplayedFile] = GetArrayOfSerialConfigFromGrid(false);
                    openFiles[currentDisplayedFile].SaveFlag = saveFlag;
                    if (fileName == openFiles[currentDisplayedFile].LinkFile)
                    {
                        DialogResult answer = MessageBox.Show(this, "If you want to embed the same file that you have link to, you need to remove the link first and then embed the file. Do you want to remove the current link?", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (answer == DialogResult.Yes)
                        {
                            RemoveLink();
                        }
                    }
                    else
                        HandleNewLink(fileName, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.embedLinkToolStripMenuItem_Click(object sender, EventArgs e): " + ex.Message);
                return;
            }
        }

        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Selects the first item because CloseAllFiles works from the current selection.
                // With no tabs there is nothing to do.
                if (listViewConfigs.Items.Count > 0)
                {
                    listViewConfigs.Items[0].Selected = true;
                    CloseAllFiles();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.closeAllToolStripMenuItem_Click(object sender, EventArgs e): " + ex.Message);
                return;
            }
        }

        #endregion

        /// <summary>
        /// Enable or Disable the datagrid in case of merger files.
        /// </summary>
        private void listViewConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on both selection and deselection. The cascade runs on whatever table is bound
            // at that moment, which can still be the previous tab's, because callers set
            // DataSource after selecting. Those callers then call ShowOpenedFile, which runs
            // FurnishGrid and the cascade again for linked files. With nothing selected,
            // currentDisplayedFile is kept.
            try
            {
                dataGridView.Columns[LINKFILE].ReadOnly = true;
                UpdateCellActivation();
                if (listViewConfigs.SelectedItems.Count > 0)
                {
                    // currentDisplayedFile follows the selected tab's ToolTipText. Untitled "New
                    // File N" tabs have no path, so it is cleared for them and Save goes through
                    // Save As.
                    currentDisplayedFile = listViewConfigs.SelectedItems[0].ToolTipText.StartsWith("New File") ? "" : listViewConfigs.SelectedItems[0].ToolTipText;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.listViewConfigs_SelectedIndexChanged(object sender, System.EventArgs e): " + ex.Message);
            }
        }

        #region Context Menu Strip Events

        /// <summary>
        /// Create a new File
        /// </summary>
        private void newFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the New menu item, this also clears the host tree path. Any exception is
            // dropped silently.
            try
            {
                XmlTreeName = "";
                NewFile();
                ClearLabels();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Reloads tab from file
        /// </summary>
        private void refreshFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                RefreshFile();
            }
            catch
            {
                return;
            }
        }

        private void RefreshFile()
        {
            // Rebuilds the selected tab from its current local rows plus the link file read again
            // from disk. Unsaved local edits are kept, and linked rows pick up changes made to the
            // link. The tab is then marked unsaved. A selected item is required; without one the
            // exception message is shown.
            try
            {
                DataTable mergerTable = (DataTable)listViewConfigs.SelectedItems[0].Tag;
                // The snapshot's link path comes from the link label, so the link currently shown
                // is the one reloaded.
                ArrayOfSerialConfig currentConfig = GetArrayOfSerialConfigFromGrid(false);
                if (currentConfig.LinkFilePreesentStatus == ArrayOfSerialConfig.MergeFileStatus.LinkFilePresent)
                {
                    ArrayOfSerialConfig mergerConfig = LoadConfig(currentConfig.LinkFile);
                    currentConfig = MergeFile(currentConfig, mergerConfig, false);
                }
                SerialConfig mySerialConfig = (SerialConfig)currentConfig.SerialConfig[0];
                mergerTable = LoadGrid(mySerialConfig);
                listViewConfigs.SelectedItems[0].Tag = mergerTable;
                UpdateLabels(currentConfig);
                dataGridView.DataSource = listViewConfigs.SelectedItems[0].Tag;
                FurnishGrid();
                openFiles[currentDisplayedFile] = currentConfig;
                // Marked unsaved even when nothing changed, since the rows were rebuilt in memory.
                openFiles[currentDisplayedFile].SaveFlag = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.RefreshFile(): " + ex.Message);
            }
        }

        /// <summary>
        /// Close one File.
        /// </summary>
        private void closeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CloseFile();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Save one File.
        /// </summary>
        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same rule as the Save menu item: an empty currentDisplayedFile, as for untitled
                // tabs, goes through Save As.
                if (currentDisplayedFile != "")
                {
                    SaveXml();
                }
                else
                {
                    SaveAsXml();
                }
            }
            catch
            {
                return;
            }
        }

        private void saveFileAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveAsXml();
            }
            catch
            {
                return;
            }
        }

        private void listViewConfigs_MouseDown(object sender, MouseEventArgs e)
        {
            // Both mouse buttons select the item under the cursor and show it by binding its
            // table, then calling ShowOpenedFile or ClearLabels. The right button also sets the
            // list's context menu before it opens. On an item the file actions are enabled and New
            // File is disabled; on empty space only New File is enabled.
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    ListViewItem item = listViewConfigs.GetItemAt(e.X, e.Y);
                    if (item != null)
                    {
                        item.Selected = true;
                        dataGridView.DataSource = item.Tag;
                        if (item.ToolTipText.StartsWith("New File"))
                        {
                            ClearLabels();
                        }
                        else
                        {
                            string fileName = item.ToolTipText;
                            ShowOpenedFile(fileName);
                        }
                        //Set Menu Itmes
                        newFileToolStripMenuItem.Enabled = false;
                        refreshFileToolStripMenuItem.Enabled = true;
                        saveFileToolStripMenuItem.Enabled = true;
                        saveFileAsToolStripMenuItem.Enabled = true;
                        closeFileToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        //Set Menu Itmes
                        newFileToolStripMenuItem.Enabled = true;
                        refreshFileToolStripMenuItem.Enabled = false;
                        saveFileToolStripMenuItem.Enabled = false;
                        saveFileAsToolStripMenuItem.Enabled = false;
                        closeFileToolStripMenuItem.Enabled = false;
                    }
                }
                else if (e.Button == MouseButtons.Left)
                {
                    ListViewItem item = listViewConfigs.GetItemAt(e.X, e.Y);
                    if (item != null)
                    {
                        item.Selected = true;
                        dataGridView.DataSource = item.Tag;
                        if (item.ToolTipText.StartsWith("New File"))
                        {
                            ClearLabels();
                        }
                        else
                        {
                            string fileName = item.ToolTipText;
                            ShowOpenedFile(fileName);
                        }
                    }
                }
            }
            catch
            {
                return;
            }
        }
        #endregion

        private void mnuDeleteRow_Click(object sender, EventArgs e)
        {
            // Deletes the selected local rows after confirmation, and rows with a Link File stay.
            // SelectedRows holds only whole rows chosen through the row headers, so a single
            // selected cell deletes nothing. The tab is marked unsaved whenever the user confirms
            // with rows selected.
            try
            {
                DialogResult answer = MessageBox.Show(this, "Do you really want to delete selected rows? Rows from link file would not be deleted.", "Tester Configuration", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (answer == DialogResult.Yes && dataGridView.SelectedRows.Count > 0)
                {
                    foreach (DataGridViewRow r in dataGridView.SelectedRows)
                    {
                        // Only local rows are deleted; rows carrying a Link File stay.
                        // The current cell is left first, so that its open edit is not written into the row
                        // that moves up.
                        if (!r.IsNewRow && r.Cells[LINKFILE].Value.ToString() == "") { dataGridView.CurrentCell = null; ((DataRowView)r.DataBoundItem).Delete(); }
                    }
                    if (openFiles.ContainsKey(currentDisplayedFile))
                        openFiles[currentDisplayedFile].SaveFlag = true;
                    // Updates the Delete Row item straight after the deletions.
                    dataGridView_SelectionChanged(null, null);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.mnuDeleteRow_Click(object sender, System.EventArgs e): " + ex.Message);
            }
        }

        private void UpdateCellActivation()
        {
            //set all merger entriy rows in grid to read only. .
            try
            {
                // Applies the GoNoGo cascade to every data row. Part of Unit ID forces Editable At
                // GoNoGo on and locks it, and Editable At GoNoGo forces Display At GoNoGo on and
                // locks it. Example: Part of Unit ID true, Editable false and Display false ends
                // with both set to "True" and locked. Cells are only locked here; CellValueChanged
                // unlocks them. A blank flag cell makes Convert.ToBoolean throw, which ends the
                // pass with a message.
                for (int r = 0; r < dataGridView.Rows.Count; r++)
                {
                    DataGridViewRow gridRow = dataGridView.Rows[r];
                    if (!gridRow.IsNewRow)
                    {
                        #region For the Editable At GoNoGoBox
                        bool partOfUnitID = Convert.ToBoolean(gridRow.Cells[PART_OF_UNIT_ID].Value.ToString());
                        //Force Editable At GoNoGo to True it the Part of Unit Id is True
                        if (partOfUnitID)
                        {
                            // The value is written as the string "True", and the bound Boolean
                            // column converts it.
                            if (gridRow.Cells[EDITABLE_AT_GONOGO].Value.ToString() != true.ToString())
                                gridRow.Cells[EDITABLE_AT_GONOGO].Value = true.ToString();
                            //And don't allow Editable AT GoNoGo from being edited as well.
                            gridRow.Cells[EDITABLE_AT_GONOGO].ReadOnly = true;
                        }
                        #endregion

                        #region For the Display At GoNoGo Check Box
                        // Read after the block above, which may just have set it.
                        bool currentEditableAtGoNoGo = Convert.ToBoolean(gridRow.Cells[EDITABLE_AT_GONOGO].Value.ToString());
                        //Force Display At GoNoGo to True it the EditableAt GoNoGo is True
                        if (currentEditableAtGoNoGo)
                        {
                            if (gridRow.Cells[DISPLAY_AT_GONOGO].Value.ToString() != true.ToString())
                                gridRow.Cells[DISPLAY_AT_GONOGO].Value = true.ToString();
                            //And don't allow Display AT GoNoGo from being edited as well.
                            gridRow.Cells[DISPLAY_AT_GONOGO].ReadOnly = true;
                        }
                        #endregion
                    }
                }
                //Redraw Grid
                dataGridView.Update();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.UpdateCellActivation(): " + ex.Message);
            }
        }

        private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Mono's CancelCurrentEdit would undo the edit left open on this row.
            DataRowView view = dataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (onMono && view != null && !view.IsNew)
                view.EndEdit();
        }

        private void dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Mono commits a row begun on the new-row line only through a second, blank AddNew, and
                // adds a grid row with nothing behind it; the new row is ended here at once, the extra
                // grid rows removed and the new-row line brought back.
                DataRowView view = dataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
                if (onMono && view != null && view.IsNew)
                {
                    view.EndEdit();
                    dataGridView.AllowUserToAddRows = false;
                    while (dataGridView.Rows.Count > dataGridView.BindingContext[dataGridView.DataSource].Count)
                        dataGridView.Rows.RemoveAt(dataGridView.Rows.Count - 1);
                    dataGridView.AllowUserToAddRows = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_RowEnter(object sender, DataGridViewCellEventArgs e): " + ex.Message);
            }
        }

        private void dataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key released in the grid, arrow keys included, marks the displayed file unsaved.
            // Untitled tabs have no entry and are not marked.
            try
            {
                //Redraw Grid
                dataGridView.Update();

                if (openFiles.ContainsKey(currentDisplayedFile))
                {
                    openFiles[currentDisplayedFile].SaveFlag = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e): " + ex.Message);
            }
        }

        private void dataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Update repaints invalidated areas at once instead of waiting for the next paint
            // message.
            try
            {
                //Redraw Grid
                dataGridView.Update();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e): " + ex.Message);
            }
        }

        #region Events (enable/disable delete context menu)

        private void dataGridView_SelectionChanged(object sender, System.EventArgs e)
        {
            // Keeps the Delete Row item in step with the selection, with a plural label for
            // several rows. The delete and remove-link code also calls it directly after removing
            // rows.
            try
            {
                if (dataGridView.SelectedRows.Count > 0)
                {
                    mnuDeleteRow.Enabled = true;
                    if (dataGridView.SelectedRows.Count > 1) mnuDeleteRow.Text = "Delete Rows"; else mnuDeleteRow.Text = "Delete Row";
                }
                else
                {
                    mnuDeleteRow.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_SelectionChanged(object sender, System.EventArgs e): " + ex.Message);
            }
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Keeps names and GoNoGo flags consistent as cells change, and marks the displayed
            // file unsaved for any non-null change. Writes made here raise this event again. A
            // Name with listed characters is rewritten until clean ("A B" becomes "AB"), and
            // forcing Editable At GoNoGo re-enters through the Editable branch, which then forces
            // Display At GoNoGo. Both try blocks swallow every error without a message.
            try
            {
                try
                {
                    // The header row and the row header column report index -1 and are ignored.
                    if (e.ColumnIndex == -1 || e.RowIndex == -1) return;
                    DataGridViewCell cell = this.dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    if (cell.Value != null)
                    {
                        // Columns are matched by header text, which equals the DataTable column
                        // name for the generated columns.
                        if (this.dataGridView.Columns[e.ColumnIndex].HeaderText == NAME)
                        {
                            String Name = cell.Value.ToString();
                            foreach (char c in this.NON_XML_CHAR)
                            {
                                if (Name.Contains(c.ToString()))
                                {
                                    Name = Name.Replace(c.ToString(), "");
                                    dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Name;
                                    dataGridView.Update();
                                }
                            }
                        }
                        else if
                            (this.dataGridView.Columns[e.ColumnIndex].HeaderText == PART_OF_UNIT_ID)
                        {
                            bool partOfUnitID = Convert.ToBoolean(cell.Value.ToString());
                            //Force Editable At GoNoGo to True it the Part of Unit Id is True
                            if (partOfUnitID)
                            {
                                if (dataGridView.Rows[e.RowIndex].Cells[EDITABLE_AT_GONOGO].Value != (object)true.ToString())
                                    dataGridView.Rows[e.RowIndex].Cells[EDITABLE_AT_GONOGO].Value = true.ToString();

                                dataGridView.Rows[e.RowIndex].Cells[EDITABLE_AT_GONOGO].ReadOnly = true;
                            }
                            else
                            {
                                // Clearing Part of Unit ID only unlocks Editable At GoNoGo, and
                                // its value stays true.
                                dataGridView.Rows[e.RowIndex].Cells[EDITABLE_AT_GONOGO].ReadOnly = false;
                            }
                        }
                        else if
                            (this.dataGridView.Columns[e.ColumnIndex].HeaderText == EDITABLE_AT_GONOGO)
                        {
                            bool currentEditableAtGoNoGo = Convert.ToBoolean(cell.Value.ToString());
                            //Force Display At GoNoGo to True if the Editable At GoNoGo is True
                            if (currentEditableAtGoNoGo)
                            {
                                dataGridView.Rows[e.RowIndex].Cells[DISPLAY_AT_GONOGO].Value = true.ToString();

                                dataGridView.Rows[e.RowIndex].Cells[DISPLAY_AT_GONOGO].ReadOnly = true;
                            }
                            else
                            {
                                // In the same way, Display At GoNoGo keeps its value and only
                                // becomes editable again.
                                dataGridView.Rows[e.RowIndex].Cells[DISPLAY_AT_GONOGO].ReadOnly = false;
                            }
                        }

                        if (openFiles.ContainsKey(currentDisplayedFile))
                        {
                            openFiles[currentDisplayedFile].SaveFlag = true;
                        }
                    }
                }
                catch (Exception)
                { }

                //Force a redraw
                dataGridView.Update();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Tool Tips

        private void dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Shows a help tip for the column under the mouse when the workspace setting allows
            // tool tips. The tip is chosen by header text, and a column without a case, such as
            // Dropdown Options, gets an empty tip. The row header column arrives as -1 and is
            // ignored.
            try
            {
                if (wsc.ShowToolTips)
                {
                    if (e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView.Columns.Count) return;
                    string ColHeadText = dataGridView.Columns[e.ColumnIndex].HeaderText;
                    DataGridViewColumn column = dataGridView.Columns[e.ColumnIndex];
                    DataGridViewColumnHeaderCell cell = column.HeaderCell;
                    if (ColHeadText != null)
                    {
                        string tempStatus = "";
                        switch (ColHeadText)
                        {
                            case LINKFILE:
                                tempStatus = TOOL_TIP_LINKFILE;
                                break;
                            case NAME:
                                tempStatus = TOOL_TIP_NAME;
                                break;
                            case VALUE:
                                tempStatus = TOOL_TIP_VALUE;
                                break;
                            case DESCRIPTION:
                                tempStatus = TOOL_TIP_DESCRIPTION;
                                break;
                            case ERROR_MSG:
                                tempStatus = TOOL_TIP_ERROR_MSG;
                                break;
                            case REGEX:
                                tempStatus = TOOL_TIP_REGEX;
                                break;
                            case ADD_TO_SESSION_DATA:
                                tempStatus = TOOL_TIP_ADD_TO_SESSION_DATA;
                                break;
                            case DISPLAY_AT_GONOGO:
                                tempStatus = TOOL_TIP_DISPLAY_AT_GONOGO;
                                break;
                            case EDITABLE_AT_GONOGO:
                                tempStatus = TOOL_TIP_EDITABLE_AT_GONOGO;
                                break;
                            case PART_OF_UNIT_ID:
                                tempStatus = TOOL_TIP_PART_OF_UNIT_ID;
                                break;
                            case REMEMBER_LAST_VALUE:
                                tempStatus = TOOL_TIP_REMEMBER_LAST_VALUE;
                                break;
                            case OVERWRITE_WHEN_LINKED:
                                tempStatus = TOOL_TIP_OVERWRITE_WHEN_LINKED;
                                break;
                        }

                        // The tip is set on the header cell and on the grid as a whole, and Active
                        // is turned on because MouseLeave turns it off.
                        cell.ToolTipText = tempStatus;
                        this.toolTipGrid.Active = true;
                        this.toolTipGrid.SetToolTip(this.dataGridView, tempStatus);
                        this.toolTipGrid.Active = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e): " + ex.Message);
            }
        }

        private void dataGridView_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Hides the balloon when the mouse leaves the grid, and the next CellMouseEnter
                // activates it again.
                this.toolTipGrid.Active = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_MouseLeave(object sender, System.EventArgs e): " + ex.Message);
            }
        }
        #endregion


        private void dataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                // Runs for each generated column, so no header click can sort the view and grid
                // rows stay in DataTable order.
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in RALNOZA.TesterConfigTTD.dataGridView_ColumnAdded(object sender, DataGridViewColumnEventArgs e): " + ex.Message);
            }
        }
    }
}

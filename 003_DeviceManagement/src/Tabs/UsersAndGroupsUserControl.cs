/*
 * Builds a WinForms user control as one table: a tab control holding permissions, groups and users
 * grids, then a user-entry area with a new-group-name box, then five action buttons. Text, sizes
 * and positions come from the class's resources through ComponentResourceManager, so layout
 * changes belong there. No event handlers are wired, and the only items filled are three gender
 * entries. The constructor's InitializeComponent call must run before any control field is
 * touched.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;
using System.Linq.Expressions;
using System.Drawing.Drawing2D;

namespace DeviceManagement.Tabs
{
    public class UsersAndGroupsUserControl : UserControl
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private Panel MainPanel;
        private Panel addUserPanel;
        private TableLayoutPanel addUserTableLayoutPanel;
        private TextBox lastNameTextBox;
        private TextBox confirmPasswordTextBox;
        private TextBox passwordTextBox;
        private TextBox firstNameTextBox;
        private Label confirmPasswordLabel;
        private Label genderLabel;
        private Label statusLabel;
        private Label passwordLabel;
        private Label firstNameLabel;
        private Label lastNameLabel;
        private Label groupNameLabel;
        private Label userNameLable;
        private TextBox userNameTextBox;
        private ComboBox groupNameComboBox;
        private CheckBox statusCheckBox;
        /// <summary>
        /// Unlike groupNameComboBox, which is a DropDownList, this box keeps the default style, so
        /// free text can be typed besides its three resource-loaded items.
        /// </summary>
        private ComboBox GenderComboBox;
        private TableLayoutPanel tableLayoutPanel3;
        private TabControl userAndPermisionTabControl;
        private TabPage permisionsTabPage;
        private TableLayoutPanel permissionsTableLayoutPanel;
        private TableLayoutPanel showEntitiesTableLayoutPanel;
        private DataGridView usersShortdataGridView;
        private DataGridView groupsShortDataGridView;
        private GroupBox permissionsGroupBox;
        private ComboBox permissionTypeComboBox;
        private Label label5;
        private DataGridView permissionsDataGridView;
        private DataGridViewTextBoxColumn operation;
        private DataGridViewCheckBoxColumn permission;
        private DataGridViewTextBoxColumn MethodGroupCode;
        private DataGridViewTextBoxColumn MethodCode;
        private DataGridViewCheckBoxColumn oldPermission;
        private TabPage groupsTabPage;
        private DataGridView groupsDataGridViewer;
        /// <summary>
        /// GroupID and GroupName1 are the only columns with DataPropertyName set, to "GroupId" and
        /// "groupNames", so a data source bound to groupsDataGridViewer must expose properties with
        /// those names.
        /// </summary>
        private DataGridViewTextBoxColumn GroupID;
        private DataGridViewTextBoxColumn GroupName1;
        private TabPage usersTabPage;
        private DataGridView usersDataGridViewer;
        private DataGridViewTextBoxColumn userAccountId;
        private DataGridViewTextBoxColumn groupName;
        private DataGridViewTextBoxColumn userName;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn lastName;
        private DataGridViewTextBoxColumn status;
        private Panel addGroupPanel;
        private TableLayoutPanel addNewGroupTableLayoutPanel;
        private Label newGroupNameLabel;
        private TextBox newGroupNameTextBox;
        private TableLayoutPanel MainTableLayoutPanel;
        private Button cancelButton;
        private Button acceptButton;
        private Button deleteButton;
        private Button editButton;
        private Button newButton;
        private DataGridViewTextBoxColumn groupNameColumn;
        private DataGridViewTextBoxColumn groupcode;
        private DataGridViewTextBoxColumn userNameColumn;
        private DataGridViewTextBoxColumn userId;

        public UsersAndGroupsUserControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are released by base.Dispose through the Controls collection; this
            // branch covers only non-control components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every container is suspended and each grid begins init before properties are set, then
        /// all resume at the end so layout runs once. ApplyResources runs first for most controls,
        /// so later explicit settings such as ReadOnly take precedence.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UsersAndGroupsUserControl));
            this.MainPanel = new Panel();
            this.MainTableLayoutPanel = new TableLayoutPanel();
            this.addUserPanel = new Panel();
            this.addGroupPanel = new Panel();
            this.addNewGroupTableLayoutPanel = new TableLayoutPanel();
            this.newGroupNameLabel = new Label();
            this.newGroupNameTextBox = new TextBox();
            this.addUserTableLayoutPanel = new TableLayoutPanel();
            this.lastNameTextBox = new TextBox();
            this.confirmPasswordTextBox = new TextBox();
            this.passwordTextBox = new TextBox();
            this.firstNameTextBox = new TextBox();
            this.confirmPasswordLabel = new Label();
            this.genderLabel = new Label();
            this.statusLabel = new Label();
            this.passwordLabel = new Label();
            this.firstNameLabel = new Label();
            this.lastNameLabel = new Label();
            this.groupNameLabel = new Label();
            this.userNameLable = new Label();
            this.userNameTextBox = new TextBox();
            this.groupNameComboBox = new ComboBox();
            this.statusCheckBox = new CheckBox();
            this.GenderComboBox = new ComboBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.cancelButton = new Button();
            this.acceptButton = new Button();
            this.deleteButton = new Button();
            this.editButton = new Button();
            this.newButton = new Button();
            this.userAndPermisionTabControl = new TabControl();
            this.permisionsTabPage = new TabPage();
            this.permissionsTableLayoutPanel = new TableLayoutPanel();
            this.showEntitiesTableLayoutPanel = new TableLayoutPanel();
            this.usersShortdataGridView = new DataGridView();
            this.userNameColumn = new DataGridViewTextBoxColumn();
            this.userId = new DataGridViewTextBoxColumn();
            this.groupsShortDataGridView = new DataGridView();
            this.groupNameColumn = new DataGridViewTextBoxColumn();
            this.groupcode = new DataGridViewTextBoxColumn();
            this.permissionsGroupBox = new GroupBox();
            this.permissionTypeComboBox = new ComboBox();
            this.label5 = new Label();
            this.permissionsDataGridView = new DataGridView();
            this.operation = new DataGridViewTextBoxColumn();
            this.permission = new DataGridViewCheckBoxColumn();
            this.MethodGroupCode = new DataGridViewTextBoxColumn();
            this.MethodCode = new DataGridViewTextBoxColumn();
            this.oldPermission = new DataGridViewCheckBoxColumn();
            this.groupsTabPage = new TabPage();
            this.groupsDataGridViewer = new DataGridView();
            this.GroupID = new DataGridViewTextBoxColumn();
            this.GroupName1 = new DataGridViewTextBoxColumn();
            this.usersTabPage = new TabPage();
            this.usersDataGridViewer = new DataGridView();
            this.userAccountId = new DataGridViewTextBoxColumn();
            this.groupName = new DataGridViewTextBoxColumn();
            this.userName = new DataGridViewTextBoxColumn();
            this.name = new DataGridViewTextBoxColumn();
            this.lastName = new DataGridViewTextBoxColumn();
            this.status = new DataGridViewTextBoxColumn();
            this.MainPanel.SuspendLayout();
            this.MainTableLayoutPanel.SuspendLayout();
            this.addUserPanel.SuspendLayout();
            this.addGroupPanel.SuspendLayout();
            this.addNewGroupTableLayoutPanel.SuspendLayout();
            this.addUserTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.userAndPermisionTabControl.SuspendLayout();
            this.permisionsTabPage.SuspendLayout();
            this.permissionsTableLayoutPanel.SuspendLayout();
            this.showEntitiesTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.usersShortdataGridView)).BeginInit();
            ((ISupportInitialize)(this.groupsShortDataGridView)).BeginInit();
            this.permissionsGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.permissionsDataGridView)).BeginInit();
            this.groupsTabPage.SuspendLayout();
            ((ISupportInitialize)(this.groupsDataGridViewer)).BeginInit();
            this.usersTabPage.SuspendLayout();
            ((ISupportInitialize)(this.usersDataGridViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            resources.ApplyResources(this.MainPanel, "MainPanel");
            this.MainPanel.Controls.Add(this.MainTableLayoutPanel);
            this.MainPanel.Name = "MainPanel";
            // 
            // MainTableLayoutPanel
            // 
            resources.ApplyResources(this.MainTableLayoutPanel, "MainTableLayoutPanel");
            this.MainTableLayoutPanel.Controls.Add(this.addUserPanel, 0, 1);
            this.MainTableLayoutPanel.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.MainTableLayoutPanel.Controls.Add(this.userAndPermisionTabControl, 0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            // 
            // addUserPanel
            // 
            resources.ApplyResources(this.addUserPanel, "addUserPanel");
            this.addUserPanel.BorderStyle = BorderStyle.Fixed3D;
            this.addUserPanel.Controls.Add(this.addGroupPanel);
            this.addUserPanel.Controls.Add(this.addUserTableLayoutPanel);
            this.addUserPanel.Name = "addUserPanel";
            // 
            // addGroupPanel
            // 
            resources.ApplyResources(this.addGroupPanel, "addGroupPanel");
            this.addGroupPanel.BorderStyle = BorderStyle.Fixed3D;
            this.addGroupPanel.Controls.Add(this.addNewGroupTableLayoutPanel);
            this.addGroupPanel.Name = "addGroupPanel";
            // 
            // addNewGroupTableLayoutPanel
            // 
            resources.ApplyResources(this.addNewGroupTableLayoutPanel, "addNewGroupTableLayoutPanel");
            this.addNewGroupTableLayoutPanel.Controls.Add(this.newGroupNameLabel, 0, 0);
            this.addNewGroupTableLayoutPanel.Controls.Add(this.newGroupNameTextBox, 1, 0);
            this.addNewGroupTableLayoutPanel.Name = "addNewGroupTableLayoutPanel";
            // 
            // newGroupNameLabel
            // 
            resources.ApplyResources(this.newGroupNameLabel, "newGroupNameLabel");
            this.newGroupNameLabel.Name = "newGroupNameLabel";
            // 
            // newGroupNameTextBox
            // 
            resources.ApplyResources(this.newGroupNameTextBox, "newGroupNameTextBox");
            this.newGroupNameTextBox.Name = "newGroupNameTextBox";
            // 
            // addUserTableLayoutPanel
            // 
            resources.ApplyResources(this.addUserTableLayoutPanel, "addUserTableLayoutPanel");
            this.addUserTableLayoutPanel.Controls.Add(this.lastNameTextBox, 1, 2);
            this.addUserTableLayoutPanel.Controls.Add(this.confirmPasswordTextBox, 4, 1);
            this.addUserTableLayoutPanel.Controls.Add(this.passwordTextBox, 4, 0);
            this.addUserTableLayoutPanel.Controls.Add(this.firstNameTextBox, 1, 3);
            this.addUserTableLayoutPanel.Controls.Add(this.confirmPasswordLabel, 3, 1);
            this.addUserTableLayoutPanel.Controls.Add(this.genderLabel, 3, 3);
            this.addUserTableLayoutPanel.Controls.Add(this.statusLabel, 3, 2);
            this.addUserTableLayoutPanel.Controls.Add(this.passwordLabel, 3, 0);
            this.addUserTableLayoutPanel.Controls.Add(this.firstNameLabel, 0, 3);
            this.addUserTableLayoutPanel.Controls.Add(this.lastNameLabel, 0, 2);
            this.addUserTableLayoutPanel.Controls.Add(this.groupNameLabel, 0, 1);
            this.addUserTableLayoutPanel.Controls.Add(this.userNameLable, 0, 0);
            this.addUserTableLayoutPanel.Controls.Add(this.userNameTextBox, 1, 0);
            this.addUserTableLayoutPanel.Controls.Add(this.groupNameComboBox, 1, 1);
            this.addUserTableLayoutPanel.Controls.Add(this.statusCheckBox, 4, 2);
            this.addUserTableLayoutPanel.Controls.Add(this.GenderComboBox, 4, 3);
            this.addUserTableLayoutPanel.Name = "addUserTableLayoutPanel";
            // 
            // lastNameTextBox
            // 
            resources.ApplyResources(this.lastNameTextBox, "lastNameTextBox");
            this.lastNameTextBox.Name = "lastNameTextBox";
            // 
            // confirmPasswordTextBox
            // 
            resources.ApplyResources(this.confirmPasswordTextBox, "confirmPasswordTextBox");
            this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            this.confirmPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // firstNameTextBox
            // 
            resources.ApplyResources(this.firstNameTextBox, "firstNameTextBox");
            this.firstNameTextBox.Name = "firstNameTextBox";
            // 
            // confirmPasswordLabel
            // 
            resources.ApplyResources(this.confirmPasswordLabel, "confirmPasswordLabel");
            this.confirmPasswordLabel.Name = "confirmPasswordLabel";
            // 
            // genderLabel
            // 
            resources.ApplyResources(this.genderLabel, "genderLabel");
            this.genderLabel.Name = "genderLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // firstNameLabel
            // 
            resources.ApplyResources(this.firstNameLabel, "firstNameLabel");
            this.firstNameLabel.Name = "firstNameLabel";
            // 
            // lastNameLabel
            // 
            resources.ApplyResources(this.lastNameLabel, "lastNameLabel");
            this.lastNameLabel.Name = "lastNameLabel";
            // 
            // groupNameLabel
            // 
            resources.ApplyResources(this.groupNameLabel, "groupNameLabel");
            this.groupNameLabel.Name = "groupNameLabel";
            // 
            // userNameLable
            // 
            resources.ApplyResources(this.userNameLable, "userNameLable");
            this.userNameLable.Name = "userNameLable";
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
            this.userNameTextBox.Name = "userNameTextBox";
            // 
            // groupNameComboBox
            // 
            resources.ApplyResources(this.groupNameComboBox, "groupNameComboBox");
            this.groupNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.groupNameComboBox.FormattingEnabled = true;
            this.groupNameComboBox.Name = "groupNameComboBox";
            // 
            // statusCheckBox
            // 
            resources.ApplyResources(this.statusCheckBox, "statusCheckBox");
            this.statusCheckBox.Name = "statusCheckBox";
            this.statusCheckBox.UseVisualStyleBackColor = true;
            // 
            // GenderComboBox
            // 
            resources.ApplyResources(this.GenderComboBox, "GenderComboBox");
            this.GenderComboBox.FormattingEnabled = true;
            this.GenderComboBox.Items.AddRange(new object[] {
                resources.GetString("GenderComboBox.Items"),
                resources.GetString("GenderComboBox.Items1"),
                resources.GetString("GenderComboBox.Items2")});
            this.GenderComboBox.Name = "GenderComboBox";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.BackColor = Color.FromArgb(223, 225, 232);
            this.tableLayoutPanel3.Controls.Add(this.cancelButton, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.acceptButton, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.deleteButton, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.editButton, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.newButton, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            // 
            // newButton
            // 
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.UseVisualStyleBackColor = true;
            // 
            // userAndPermisionTabControl
            // 
            resources.ApplyResources(this.userAndPermisionTabControl, "userAndPermisionTabControl");
            this.userAndPermisionTabControl.Controls.Add(this.permisionsTabPage);
            this.userAndPermisionTabControl.Controls.Add(this.groupsTabPage);
            this.userAndPermisionTabControl.Controls.Add(this.usersTabPage);
            this.userAndPermisionTabControl.Name = "userAndPermisionTabControl";
            this.userAndPermisionTabControl.SelectedIndex = 0;
            // 
            // permisionsTabPage
            // 
            resources.ApplyResources(this.permisionsTabPage, "permisionsTabPage");
            this.permisionsTabPage.BackColor = Color.FromArgb(223, 225, 232);
            this.permisionsTabPage.Controls.Add(this.permissionsTableLayoutPanel);
            this.permisionsTabPage.Name = "permisionsTabPage";
            // 
            // permissionsTableLayoutPanel
            // 
            resources.ApplyResources(this.permissionsTableLayoutPanel, "permissionsTableLayoutPanel");
            this.permissionsTableLayoutPanel.Controls.Add(this.showEntitiesTableLayoutPanel, 0, 0);
            this.permissionsTableLayoutPanel.Controls.Add(this.permissionsGroupBox, 1, 0);
            this.permissionsTableLayoutPanel.Name = "permissionsTableLayoutPanel";
            // 
            // showEntitiesTableLayoutPanel
            // 
            resources.ApplyResources(this.showEntitiesTableLayoutPanel, "showEntitiesTableLayoutPanel");
            this.showEntitiesTableLayoutPanel.Controls.Add(this.usersShortdataGridView, 0, 1);
            this.showEntitiesTableLayoutPanel.Controls.Add(this.groupsShortDataGridView, 0, 0);
            this.showEntitiesTableLayoutPanel.Name = "showEntitiesTableLayoutPanel";
            // 
            // usersShortdataGridView
            // 
            resources.ApplyResources(this.usersShortdataGridView, "usersShortdataGridView");
            this.usersShortdataGridView.AllowUserToAddRows = false;
            this.usersShortdataGridView.AllowUserToDeleteRows = false;
            this.usersShortdataGridView.AllowUserToResizeColumns = false;
            this.usersShortdataGridView.AllowUserToResizeRows = false;
            this.usersShortdataGridView.BackgroundColor = Color.FromArgb(223, 225, 232);
            this.usersShortdataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.usersShortdataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.userNameColumn,
                this.userId});
            this.usersShortdataGridView.MultiSelect = false;
            this.usersShortdataGridView.Name = "usersShortdataGridView";
            this.usersShortdataGridView.ReadOnly = true;
            this.usersShortdataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // userNameColumn
            // 
            resources.ApplyResources(this.userNameColumn, "userNameColumn");
            this.userNameColumn.Name = "userNameColumn";
            this.userNameColumn.ReadOnly = true;
            // 
            // userId
            // 
            resources.ApplyResources(this.userId, "userId");
            this.userId.Name = "userId";
            this.userId.ReadOnly = true;
            // 
            // groupsShortDataGridView
            // 
            resources.ApplyResources(this.groupsShortDataGridView, "groupsShortDataGridView");
            this.groupsShortDataGridView.AllowUserToAddRows = false;
            this.groupsShortDataGridView.AllowUserToDeleteRows = false;
            this.groupsShortDataGridView.AllowUserToResizeColumns = false;
            this.groupsShortDataGridView.AllowUserToResizeRows = false;
            this.groupsShortDataGridView.BackgroundColor = Color.FromArgb(223, 225, 232);
            this.groupsShortDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.groupsShortDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.groupNameColumn,
                this.groupcode});
            this.groupsShortDataGridView.MultiSelect = false;
            this.groupsShortDataGridView.Name = "groupsShortDataGridView";
            this.groupsShortDataGridView.ReadOnly = true;
            this.groupsShortDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // groupNameColumn
            // 
            resources.ApplyResources(this.groupNameColumn, "groupNameColumn");
            this.groupNameColumn.Name = "groupNameColumn";
            this.groupNameColumn.ReadOnly = true;
            // 
            // groupcode
            // 
            resources.ApplyResources(this.groupcode, "groupcode");
            this.groupcode.Name = "groupcode";
            this.groupcode.ReadOnly = true;
            // 
            // permissionsGroupBox
            // 
            resources.ApplyResources(this.permissionsGroupBox, "permissionsGroupBox");
            this.permissionsGroupBox.Controls.Add(this.permissionTypeComboBox);
            this.permissionsGroupBox.Controls.Add(this.label5);
            this.permissionsGroupBox.Controls.Add(this.permissionsDataGridView);
            this.permissionsGroupBox.Name = "permissionsGroupBox";
            this.permissionsGroupBox.TabStop = false;
            // 
            // permissionTypeComboBox
            // 
            resources.ApplyResources(this.permissionTypeComboBox, "permissionTypeComboBox");
            this.permissionTypeComboBox.FormattingEnabled = true;
            this.permissionTypeComboBox.Name = "permissionTypeComboBox";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // permissionsDataGridView
            // 
            resources.ApplyResources(this.permissionsDataGridView, "permissionsDataGridView");
            this.permissionsDataGridView.AllowUserToAddRows = false;
            this.permissionsDataGridView.AllowUserToDeleteRows = false;
            this.permissionsDataGridView.AllowUserToResizeColumns = false;
            this.permissionsDataGridView.AllowUserToResizeRows = false;
            this.permissionsDataGridView.BackgroundColor = SystemColors.ActiveBorder;
            this.permissionsDataGridView.BorderStyle = BorderStyle.Fixed3D;
            this.permissionsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.permissionsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.operation,
                this.permission,
                this.MethodGroupCode,
                this.MethodCode,
                this.oldPermission});
            this.permissionsDataGridView.Name = "permissionsDataGridView";
            this.permissionsDataGridView.ReadOnly = true;
            this.permissionsDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // 
            // operation
            // 
            resources.ApplyResources(this.operation, "operation");
            this.operation.Name = "operation";
            this.operation.ReadOnly = true;
            // 
            // permission
            // 
            resources.ApplyResources(this.permission, "permission");
            this.permission.Name = "permission";
            this.permission.ReadOnly = true;
            this.permission.Resizable = DataGridViewTriState.True;
            this.permission.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // MethodGroupCode
            // 
            resources.ApplyResources(this.MethodGroupCode, "MethodGroupCode");
            this.MethodGroupCode.Name = "MethodGroupCode";
            this.MethodGroupCode.ReadOnly = true;
            // 
            // MethodCode
            // 
            resources.ApplyResources(this.MethodCode, "MethodCode");
            this.MethodCode.Name = "MethodCode";
            this.MethodCode.ReadOnly = true;
            // 
            // oldPermission
            // 
            resources.ApplyResources(this.oldPermission, "oldPermission");
            this.oldPermission.Name = "oldPermission";
            this.oldPermission.ReadOnly = true;
            this.oldPermission.Resizable = DataGridViewTriState.True;
            this.oldPermission.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // groupsTabPage
            // 
            resources.ApplyResources(this.groupsTabPage, "groupsTabPage");
            this.groupsTabPage.BackColor = Color.FromArgb(223, 225, 232);
            this.groupsTabPage.Controls.Add(this.groupsDataGridViewer);
            this.groupsTabPage.Name = "groupsTabPage";
            // 
            // groupsDataGridViewer
            // 
            resources.ApplyResources(this.groupsDataGridViewer, "groupsDataGridViewer");
            this.groupsDataGridViewer.AllowUserToAddRows = false;
            this.groupsDataGridViewer.AllowUserToDeleteRows = false;
            this.groupsDataGridViewer.AllowUserToOrderColumns = true;
            this.groupsDataGridViewer.AllowUserToResizeColumns = false;
            this.groupsDataGridViewer.AllowUserToResizeRows = false;
            this.groupsDataGridViewer.BackgroundColor = Color.FromArgb(223, 225, 232);
            this.groupsDataGridViewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.groupsDataGridViewer.Columns.AddRange(new DataGridViewColumn[] {
                this.GroupID,
                this.GroupName1});
            this.groupsDataGridViewer.Name = "groupsDataGridViewer";
            this.groupsDataGridViewer.ReadOnly = true;
            this.groupsDataGridViewer.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // GroupID
            // 
            this.GroupID.DataPropertyName = "GroupId";
            resources.ApplyResources(this.GroupID, "GroupID");
            this.GroupID.Name = "GroupID";
            this.GroupID.ReadOnly = true;
            // 
            // GroupName1
            // 
            this.GroupName1.DataPropertyName = "groupNames";
            resources.ApplyResources(this.GroupName1, "GroupName1");
            this.GroupName1.Name = "GroupName1";
            this.GroupName1.ReadOnly = true;
            // 
            // usersTabPage
            // 
            resources.ApplyResources(this.usersTabPage, "usersTabPage");
            this.usersTabPage.BackColor = Color.FromArgb(223, 225, 232);
            this.usersTabPage.Controls.Add(this.usersDataGridViewer);
            this.usersTabPage.Name = "usersTabPage";
            // 
            // usersDataGridViewer
            // 
            resources.ApplyResources(this.usersDataGridViewer, "usersDataGridViewer");
            this.usersDataGridViewer.AllowUserToAddRows = false;
            this.usersDataGridViewer.AllowUserToDeleteRows = false;
            this.usersDataGridViewer.AllowUserToResizeColumns = false;
            this.usersDataGridViewer.AllowUserToResizeRows = false;
            this.usersDataGridViewer.BackgroundColor = Color.FromArgb(223, 225, 232);
            this.usersDataGridViewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.usersDataGridViewer.Columns.AddRange(new DataGridViewColumn[] {
                this.userAccountId,
                this.groupName,
                this.userName,
                this.name,
                this.lastName,
                this.status});
            this.usersDataGridViewer.Name = "usersDataGridViewer";
            this.usersDataGridViewer.ReadOnly = true;
            this.usersDataGridViewer.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // userAccountId
            // 
            resources.ApplyResources(this.userAccountId, "userAccountId");
            this.userAccountId.Name = "userAccountId";
            this.userAccountId.ReadOnly = true;
            // 
            // groupName
            // 
            resources.ApplyResources(this.groupName, "groupName");
            this.groupName.Name = "groupName";
            this.groupName.ReadOnly = true;
            // 
            // userName
            // 
            resources.ApplyResources(this.userName, "userName");
            this.userName.Name = "userName";
            this.userName.ReadOnly = true;
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // lastName
            // 
            resources.ApplyResources(this.lastName, "lastName");
            this.lastName.Name = "lastName";
            this.lastName.ReadOnly = true;
            // 
            // status
            // 
            resources.ApplyResources(this.status, "status");
            this.status.Name = "status";
            this.status.ReadOnly = true;
            // 
            // UsersAndGroupsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.MainPanel);
            this.Name = "UsersAndGroupsUserControl";
            this.MainPanel.ResumeLayout(false);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.addUserPanel.ResumeLayout(false);
            this.addGroupPanel.ResumeLayout(false);
            this.addNewGroupTableLayoutPanel.ResumeLayout(false);
            this.addNewGroupTableLayoutPanel.PerformLayout();
            this.addUserTableLayoutPanel.ResumeLayout(false);
            this.addUserTableLayoutPanel.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.userAndPermisionTabControl.ResumeLayout(false);
            this.permisionsTabPage.ResumeLayout(false);
            this.permissionsTableLayoutPanel.ResumeLayout(false);
            this.showEntitiesTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.usersShortdataGridView)).EndInit();
            ((ISupportInitialize)(this.groupsShortDataGridView)).EndInit();
            this.permissionsGroupBox.ResumeLayout(false);
            this.permissionsGroupBox.PerformLayout();
            ((ISupportInitialize)(this.permissionsDataGridView)).EndInit();
            this.groupsTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.groupsDataGridViewer)).EndInit();
            this.usersTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.usersDataGridViewer)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

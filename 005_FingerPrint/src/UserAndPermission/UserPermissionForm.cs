/*
 * Maintains user accounts, user groups and their permission bitmasks through one Entity Framework
 * context, over three tabs: permissions at index 0, groups at 1 and users at 2. Load creates the
 * context and caches, fills groups before users and adds one grid row per permission bit. The
 * FormStatus set by SetControlsPermissions decides what the new, accept and cancel buttons do,
 * while _enablehandlers mutes selection and tab events during programmatic refills. Stored masks
 * are decrypted with the owner's id as key, parsed to a ulong and tested per bit; edits are ORed
 * back, encrypted with that id and saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using FingerPrint.Classes;
using FingerPrint.Properties;
using FingerPrint.UserAndPermission.Enums;
using FingerPrint.UserAndPermission.Utility;
using FingerPrint.UserAndPermission.Variables;

namespace FingerPrint.UserAndPermission
{
    /// <summary>
    ///     Form for users and permissions.
    /// </summary>
    public class UserPermissionForm : Form
    {
        /// <summary>
        ///     General message form.
        /// </summary>
        private FrmGenMessage _baseGenMsg;

        /// <summary>
        ///     Enable to handle dataSource events from datasource.
        /// </summary>
        private bool _enablehandlers = true;

        /// <summary>
        ///     Contain user accounts
        /// </summary>
        private List<tblUserAccount> _tblUserAccounts;

        /// <summary>
        ///     Contain deleted user accounts
        /// </summary>
        private List<tblUserAccount> _tblDeletedUserAccounts;

        /// <summary>
        ///     Contain user groups.
        /// </summary>
        private List<tblUserGroup> _tblUserGroups;

        /// <summary>
        ///     Contain deleted user groups
        /// </summary>
        private List<tblUserGroup> _tblDeletedUserGroups;

        /// <summary>
        ///     Contain new user for edit.
        /// </summary>
        private tblUserAccount _tempUserAccount;

        /// <summary>
        ///     Contain fingerPrintDB
        /// </summary>
        private FingerPrintCodeFirstContext _fingerprintModelInternal;

        /// <summary>
        ///     Contain current form status(add,edit,...).
        /// </summary>
        private FormStatus _userAndPermissionFormStatus = FormStatus.Unknown;

        /// <summary>
        ///     Contain current user's permissions list.
        /// </summary>
        private List<int> _currentUserPermissions;

        /// <summary>
        ///     Permission mode.
        /// </summary>
        private Permissionmode _formPermissionmode = Permissionmode.GroupPermission;

        /// <summary>
        ///     Check if permissions changed.
        /// </summary>
        private bool _permissionChanged;

        /// <summary>
        ///     Current sort direction of the groups grid.
        /// </summary>
        private string _isDesc = string.Empty;

        /// <summary>
        /// Designer-created controls and components follow; InitializeComponent builds them, and
        /// the column fields fix the cell indexes that the rest of the form reads by number.
        /// </summary>
        private ContextMenu cnmRefresh;
        private MenuItem mnuItemRefresh;
        private Label label4;
        private Label label9;
        private Label label3;
        private ErrorProvider errorProvider2;
        private Timer formTimer;
        private TableLayoutPanel tableLayoutPanel3;
        private ContextMenu cnm;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private MenuItem menuItem5;
        private MenuItem menuItem6;
        private TabControl userAndPermisionTabControl;
        private TabPage usersTabPage;
        private TabPage groupsTabPage;
        private TabPage permisionsTabPage;
        private Button cancelButton;
        private Button acceptButton;
        private Button deleteButton;
        private Button editButton;
        private Button newButton;
        /// <summary>
        /// Columns by index: 0 account id, 1 group name, 2 user name, 3 and 4 the two parts of
        /// Name, 5 Status; LoadData, editButton_Click and DeleteUsers read cells by these indexes.
        /// </summary>
        private DataGridView usersDataGridViewer;
        /// <summary>
        /// Column 0 is bound to UserGroupId and column 1 to UserGroupName once
        /// FillGroupsDataGridViewer rebinds them; edit and delete read the id from cell 0 and the
        /// name from cell 1.
        /// </summary>
        private DataGridView groupsDataGridViewer;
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
        private ComboBox GenderComboBox;
        private Panel addGroupPanel;
        private TableLayoutPanel addNewGroupTableLayoutPanel;
        private Label newGroupNameLabel;
        private TextBox newGroupNameTextBox;
        private TableLayoutPanel permissionsTableLayoutPanel;
        private Label label1;
        private BindingSource personBindingSource1;
        private BindingSource fingerPrintDBDataSetBindingSource;
        private Label label2;
        private TableLayoutPanel showEntitiesTableLayoutPanel;
        /// <summary>
        /// Cell 0 holds the user name and cell 1 the account id as an int, which the permission
        /// code unboxes with (int).
        /// </summary>
        private DataGridView usersShortdataGridView;
        /// <summary>
        /// Cell 0 holds the group name and cell 1 the group id as an int;
        /// FillUsersShortDataGridViewer and the permission methods unbox cell 1.
        /// </summary>
        private DataGridView groupsShortDataGridView;
        private DataGridViewTextBoxColumn groupNameColumn;
        private DataGridViewTextBoxColumn groupcode;
        private GroupBox permissionsGroupBox;
        /// <summary>
        /// Cells per row: 0 permission label, 1 current checkbox, 2 group code as int, 3 permission
        /// bit as ulong, 4 the checkbox value as last loaded; comparing cell 1 with cell 4 is how a
        /// change is detected.
        /// </summary>
        private DataGridView permissionsDataGridView;
        private ComboBox permissionTypeComboBox;
        private Label label5;
        private DataGridViewTextBoxColumn userNameColumn;
        private DataGridViewTextBoxColumn userId;
        private DataGridViewTextBoxColumn operation;
        private DataGridViewCheckBoxColumn permission;
        private DataGridViewTextBoxColumn MethodGroupCode;
        private DataGridViewTextBoxColumn MethodCode;
        private DataGridViewCheckBoxColumn oldPermission;
        private BindingSource GroupsBindingSource;
        private DataGridViewTextBoxColumn GroupID;
        private DataGridViewTextBoxColumn GroupName1;
        private Panel MainPanel;
        private DataGridViewTextBoxColumn userAccountId;
        private DataGridViewTextBoxColumn groupName;
        private DataGridViewTextBoxColumn userName;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn lastName;
        private DataGridViewTextBoxColumn status;
        private IContainer components;

        /// <summary>
        ///     Constructor.
        /// </summary>
        public UserPermissionForm()
        {
            // Only builds controls and wires events; the caches and the data context are created
            // later in UserPermissionFormLoad, so no data method may run before the form has
            // loaded.
            InitializeComponent();
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the error provider, timer and binding sources; the data context is
            // disposed separately in the FormClosing handler.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies localized text and layout from the form's resources, and
        /// wires all event handlers used below; layout is suspended until the end so it is computed
        /// once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserPermissionForm));
            cnmRefresh = new ContextMenu();
            mnuItemRefresh = new MenuItem();
            label4 = new Label();
            label9 = new Label();
            label3 = new Label();
            errorProvider2 = new ErrorProvider(components);
            tableLayoutPanel3 = new TableLayoutPanel();
            cancelButton = new Button();
            acceptButton = new Button();
            deleteButton = new Button();
            editButton = new Button();
            newButton = new Button();
            userAndPermisionTabControl = new TabControl();
            permisionsTabPage = new TabPage();
            permissionsTableLayoutPanel = new TableLayoutPanel();
            showEntitiesTableLayoutPanel = new TableLayoutPanel();
            usersShortdataGridView = new DataGridView();
            userNameColumn = new DataGridViewTextBoxColumn();
            userId = new DataGridViewTextBoxColumn();
            groupsShortDataGridView = new DataGridView();
            groupNameColumn = new DataGridViewTextBoxColumn();
            groupcode = new DataGridViewTextBoxColumn();
            permissionsGroupBox = new GroupBox();
            permissionTypeComboBox = new ComboBox();
            label5 = new Label();
            permissionsDataGridView = new DataGridView();
            operation = new DataGridViewTextBoxColumn();
            permission = new DataGridViewCheckBoxColumn();
            MethodGroupCode = new DataGridViewTextBoxColumn();
            MethodCode = new DataGridViewTextBoxColumn();
            oldPermission = new DataGridViewCheckBoxColumn();
            groupsTabPage = new TabPage();
            groupsDataGridViewer = new DataGridView();
            GroupID = new DataGridViewTextBoxColumn();
            GroupName1 = new DataGridViewTextBoxColumn();
            GroupsBindingSource = new BindingSource(components);
            usersTabPage = new TabPage();
            usersDataGridViewer = new DataGridView();
            userAccountId = new DataGridViewTextBoxColumn();
            groupName = new DataGridViewTextBoxColumn();
            userName = new DataGridViewTextBoxColumn();
            name = new DataGridViewTextBoxColumn();
            lastName = new DataGridViewTextBoxColumn();
            status = new DataGridViewTextBoxColumn();
            addUserPanel = new Panel();
            addUserTableLayoutPanel = new TableLayoutPanel();
            lastNameTextBox = new TextBox();
            confirmPasswordTextBox = new TextBox();
            passwordTextBox = new TextBox();
            firstNameTextBox = new TextBox();
            confirmPasswordLabel = new Label();
            genderLabel = new Label();
            statusLabel = new Label();
            passwordLabel = new Label();
            firstNameLabel = new Label();
            lastNameLabel = new Label();
            groupNameLabel = new Label();
            userNameLable = new Label();
            userNameTextBox = new TextBox();
            groupNameComboBox = new ComboBox();
            statusCheckBox = new CheckBox();
            GenderComboBox = new ComboBox();
            addGroupPanel = new Panel();
            addNewGroupTableLayoutPanel = new TableLayoutPanel();
            newGroupNameLabel = new Label();
            newGroupNameTextBox = new TextBox();
            label1 = new Label();
            label2 = new Label();
            MainPanel = new Panel();
            formTimer = new Timer(components);
            menuItem1 = new MenuItem();
            menuItem2 = new MenuItem();
            menuItem3 = new MenuItem();
            menuItem4 = new MenuItem();
            menuItem5 = new MenuItem();
            menuItem6 = new MenuItem();
            cnm = new ContextMenu();
            personBindingSource1 = new BindingSource(components);
            ((ISupportInitialize)errorProvider2).BeginInit();
            tableLayoutPanel3.SuspendLayout();
            userAndPermisionTabControl.SuspendLayout();
            permisionsTabPage.SuspendLayout();
            permissionsTableLayoutPanel.SuspendLayout();
            showEntitiesTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)usersShortdataGridView).BeginInit();
            ((ISupportInitialize)groupsShortDataGridView).BeginInit();
            permissionsGroupBox.SuspendLayout();
            ((ISupportInitialize)permissionsDataGridView).BeginInit();
            groupsTabPage.SuspendLayout();
            ((ISupportInitialize)groupsDataGridViewer).BeginInit();
            ((ISupportInitialize)GroupsBindingSource).BeginInit();
            usersTabPage.SuspendLayout();
            ((ISupportInitialize)usersDataGridViewer).BeginInit();
            addUserPanel.SuspendLayout();
            addUserTableLayoutPanel.SuspendLayout();
            addGroupPanel.SuspendLayout();
            addNewGroupTableLayoutPanel.SuspendLayout();
            MainPanel.SuspendLayout();
            ((ISupportInitialize)personBindingSource1).BeginInit();
            SuspendLayout();
            // 
            // cnmRefresh
            // 
            cnmRefresh.MenuItems.AddRange(new[] { mnuItemRefresh });
            // 
            // mnuItemRefresh
            // 
            mnuItemRefresh.Index = 0;
            resources.ApplyResources(mnuItemRefresh, "mnuItemRefresh");
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // errorProvider2
            // 
            errorProvider2.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider2.ContainerControl = this;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.BackColor = Color.FromArgb(223, 225, 232);
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(cancelButton, 5, 1);
            tableLayoutPanel3.Controls.Add(acceptButton, 4, 1);
            tableLayoutPanel3.Controls.Add(deleteButton, 3, 1);
            tableLayoutPanel3.Controls.Add(editButton, 2, 1);
            tableLayoutPanel3.Controls.Add(newButton, 1, 1);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // cancelButton
            // 
            cancelButton.Image = global::FingerPrint.Properties.Resources.close36x361;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // acceptButton
            // 
            acceptButton.Image = global::FingerPrint.Properties.Resources.accept36x361;
            resources.ApplyResources(acceptButton, "acceptButton");
            acceptButton.Name = "acceptButton";
            acceptButton.UseVisualStyleBackColor = true;
            acceptButton.Click += acceptButton_Click;
            // 
            // deleteButton
            // 
            deleteButton.Image = global::FingerPrint.Properties.Resources.remove36x361;
            resources.ApplyResources(deleteButton, "deleteButton");
            deleteButton.Name = "deleteButton";
            deleteButton.UseVisualStyleBackColor = true;
            deleteButton.Click += deleteButton_Click;
            // 
            // editButton
            // 
            editButton.Image = global::FingerPrint.Properties.Resources.configure36x361;
            resources.ApplyResources(editButton, "editButton");
            editButton.Name = "editButton";
            editButton.UseVisualStyleBackColor = true;
            editButton.Click += editButton_Click;
            // 
            // newButton
            // 
            newButton.Image = global::FingerPrint.Properties.Resources.add36x361;
            resources.ApplyResources(newButton, "newButton");
            newButton.Name = "newButton";
            newButton.UseVisualStyleBackColor = true;
            newButton.Click += newButton_Click;
            // 
            // userAndPermisionTabControl
            // 
            userAndPermisionTabControl.Controls.Add(permisionsTabPage);
            userAndPermisionTabControl.Controls.Add(groupsTabPage);
            userAndPermisionTabControl.Controls.Add(usersTabPage);
            resources.ApplyResources(userAndPermisionTabControl, "userAndPermisionTabControl");
            userAndPermisionTabControl.Name = "userAndPermisionTabControl";
            userAndPermisionTabControl.SelectedIndex = 0;
            userAndPermisionTabControl.SelectedIndexChanged += userAndPermisionTabControl_SelectedIndexChanged;
            // 
            // permisionsTabPage
            // 
            permisionsTabPage.BackColor = Color.FromArgb(223, 225, 232);
            permisionsTabPage.Controls.Add(permissionsTableLayoutPanel);
            resources.ApplyResources(permisionsTabPage, "permisionsTabPage");
            permisionsTabPage.Name = "permisionsTabPage";
            // 
            // permissionsTableLayoutPanel
            // 
            resources.ApplyResources(permissionsTableLayoutPanel, "permissionsTableLayoutPanel");
            permissionsTableLayoutPanel.Controls.Add(showEntitiesTableLayoutPanel, 0, 0);
            permissionsTableLayoutPanel.Controls.Add(permissionsGroupBox, 1, 0);
            permissionsTableLayoutPanel.Name = "permissionsTableLayoutPanel";
            // 
            // showEntitiesTableLayoutPanel
            // 
            resources.ApplyResources(showEntitiesTableLayoutPanel, "showEntitiesTableLayoutPanel");
            showEntitiesTableLayoutPanel.Controls.Add(usersShortdataGridView, 0, 1);
            showEntitiesTableLayoutPanel.Controls.Add(groupsShortDataGridView, 0, 0);
            showEntitiesTableLayoutPanel.Name = "showEntitiesTableLayoutPanel";
            // 
            // usersShortdataGridView
            // 
            usersShortdataGridView.AllowUserToAddRows = false;
            usersShortdataGridView.AllowUserToDeleteRows = false;
            usersShortdataGridView.AllowUserToResizeColumns = false;
            usersShortdataGridView.AllowUserToResizeRows = false;
            usersShortdataGridView.BackgroundColor = Color.FromArgb(223, 225, 232);
            usersShortdataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            usersShortdataGridView.Columns.AddRange(new DataGridViewColumn[] { userNameColumn, userId });
            resources.ApplyResources(usersShortdataGridView, "usersShortdataGridView");
            usersShortdataGridView.MultiSelect = false;
            usersShortdataGridView.Name = "usersShortdataGridView";
            usersShortdataGridView.ReadOnly = true;
            usersShortdataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            usersShortdataGridView.SelectionChanged += usersShortdataGridView_SelectionChanged;
            // 
            // userNameColumn
            // 
            resources.ApplyResources(userNameColumn, "userNameColumn");
            userNameColumn.Name = "userNameColumn";
            userNameColumn.ReadOnly = true;
            // 
            // userId
            // 
            resources.ApplyResources(userId, "userId");
            userId.Name = "userId";
            userId.ReadOnly = true;
            // 
            // groupsShortDataGridView
            // 
            groupsShortDataGridView.AllowUserToAddRows = false;
            groupsShortDataGridView.AllowUserToDeleteRows = false;
            groupsShortDataGridView.AllowUserToResizeColumns = false;
            groupsShortDataGridView.AllowUserToResizeRows = false;
            groupsShortDataGridView.BackgroundColor = Color.FromArgb(223, 225, 232);
            groupsShortDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            groupsShortDataGridView.Columns.AddRange(new DataGridViewColumn[] { groupNameColumn, groupcode });
            resources.ApplyResources(groupsShortDataGridView, "groupsShortDataGridView");
            groupsShortDataGridView.MultiSelect = false;
            groupsShortDataGridView.Name = "groupsShortDataGridView";
            groupsShortDataGridView.ReadOnly = true;
            groupsShortDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            groupsShortDataGridView.SelectionChanged += groupsShortDataGridView_SelectionChanged;
            // 
            // groupNameColumn
            // 
            resources.ApplyResources(groupNameColumn, "groupNameColumn");
            groupNameColumn.Name = "groupNameColumn";
            groupNameColumn.ReadOnly = true;
            // 
            // groupcode
            // 
            resources.ApplyResources(groupcode, "groupcode");
            groupcode.Name = "groupcode";
            groupcode.ReadOnly = true;
            // 
            // permissionsGroupBox
            // 
            permissionsGroupBox.Controls.Add(permissionTypeComboBox);
            permissionsGroupBox.Controls.Add(label5);
            permissionsGroupBox.Controls.Add(permissionsDataGridView);
            resources.ApplyResources(permissionsGroupBox, "permissionsGroupBox");
            permissionsGroupBox.Name = "permissionsGroupBox";
            permissionsGroupBox.TabStop = false;
            // 
            // permissionTypeComboBox
            // 
            permissionTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(permissionTypeComboBox, "permissionTypeComboBox");
            permissionTypeComboBox.Name = "permissionTypeComboBox";
            permissionTypeComboBox.SelectedIndexChanged += permissionTypeComboBox_SelectedIndexChanged;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // permissionsDataGridView
            // 
            permissionsDataGridView.AllowUserToAddRows = false;
            permissionsDataGridView.AllowUserToDeleteRows = false;
            permissionsDataGridView.AllowUserToResizeColumns = false;
            permissionsDataGridView.AllowUserToResizeRows = false;
            permissionsDataGridView.BackgroundColor = SystemColors.ActiveBorder;
            permissionsDataGridView.BorderStyle = BorderStyle.Fixed3D;
            permissionsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            permissionsDataGridView.Columns.AddRange(new DataGridViewColumn[] { operation, permission, MethodGroupCode, MethodCode, oldPermission });
            resources.ApplyResources(permissionsDataGridView, "permissionsDataGridView");
            permissionsDataGridView.Name = "permissionsDataGridView";
            permissionsDataGridView.ReadOnly = true;
            permissionsDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            permissionsDataGridView.CellContentClick += PermissionsDataGridViewCellContentClick;
            // 
            // operation
            // 
            resources.ApplyResources(operation, "operation");
            operation.Name = "operation";
            operation.ReadOnly = true;
            // 
            // permission
            // 
            resources.ApplyResources(permission, "permission");
            permission.Name = "permission";
            permission.ReadOnly = true;
            permission.Resizable = DataGridViewTriState.True;
            permission.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // MethodGroupCode
            // 
            resources.ApplyResources(MethodGroupCode, "MethodGroupCode");
            MethodGroupCode.Name = "MethodGroupCode";
            MethodGroupCode.ReadOnly = true;
            // 
            // MethodCode
            // 
            resources.ApplyResources(MethodCode, "MethodCode");
            MethodCode.Name = "MethodCode";
            MethodCode.ReadOnly = true;
            // 
            // oldPermission
            // 
            resources.ApplyResources(oldPermission, "oldPermission");
            oldPermission.Name = "oldPermission";
            oldPermission.ReadOnly = true;
            oldPermission.Resizable = DataGridViewTriState.True;
            oldPermission.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // groupsTabPage
            // 
            groupsTabPage.BackColor = Color.FromArgb(223, 225, 232);
            groupsTabPage.Controls.Add(groupsDataGridViewer);
            resources.ApplyResources(groupsTabPage, "groupsTabPage");
            groupsTabPage.Name = "groupsTabPage";
            // 
            // groupsDataGridViewer
            // 
            groupsDataGridViewer.AllowUserToAddRows = false;
            groupsDataGridViewer.AllowUserToDeleteRows = false;
            groupsDataGridViewer.AllowUserToOrderColumns = true;
            groupsDataGridViewer.AllowUserToResizeColumns = false;
            groupsDataGridViewer.AllowUserToResizeRows = false;
            groupsDataGridViewer.AutoGenerateColumns = false;
            groupsDataGridViewer.BackgroundColor = Color.FromArgb(223, 225, 232);
            groupsDataGridViewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            groupsDataGridViewer.Columns.AddRange(new DataGridViewColumn[] { GroupID, GroupName1 });
            groupsDataGridViewer.DataSource = GroupsBindingSource;
            resources.ApplyResources(groupsDataGridViewer, "groupsDataGridViewer");
            groupsDataGridViewer.Name = "groupsDataGridViewer";
            groupsDataGridViewer.ReadOnly = true;
            groupsDataGridViewer.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            groupsDataGridViewer.ColumnHeaderMouseClick += GroupsDataGridViewerColumnHeaderMouseClick;
            groupsDataGridViewer.SelectionChanged += groupsDataGridViewer_SelectionChanged;
            // 
            // GroupID
            // 
            GroupID.DataPropertyName = "GroupId";
            resources.ApplyResources(GroupID, "GroupID");
            GroupID.Name = "GroupID";
            GroupID.ReadOnly = true;
            // 
            // GroupName1
            // 
            GroupName1.DataPropertyName = "groupNames";
            resources.ApplyResources(GroupName1, "GroupName1");
            GroupName1.Name = "GroupName1";
            GroupName1.ReadOnly = true;
            // 
            // usersTabPage
            // 
            usersTabPage.BackColor = Color.FromArgb(223, 225, 232);
            usersTabPage.Controls.Add(usersDataGridViewer);
            resources.ApplyResources(usersTabPage, "usersTabPage");
            usersTabPage.Name = "usersTabPage";
            // 
            // usersDataGridViewer
            // 
            usersDataGridViewer.AllowUserToAddRows = false;
            usersDataGridViewer.AllowUserToDeleteRows = false;
            usersDataGridViewer.AllowUserToResizeColumns = false;
            usersDataGridViewer.AllowUserToResizeRows = false;
            usersDataGridViewer.BackgroundColor = Color.FromArgb(223, 225, 232);
            usersDataGridViewer.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            usersDataGridViewer.Columns.AddRange(new DataGridViewColumn[] { userAccountId, groupName, userName, name, lastName, status });
            resources.ApplyResources(usersDataGridViewer, "usersDataGridViewer");
            usersDataGridViewer.Name = "usersDataGridViewer";
            usersDataGridViewer.ReadOnly = true;
            usersDataGridViewer.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            usersDataGridViewer.SelectionChanged += usersDataGridViewer_SelectionChanged;
            // 
            // userAccountId
            // 
            resources.ApplyResources(userAccountId, "userAccountId");
            userAccountId.Name = "userAccountId";
            userAccountId.ReadOnly = true;
            // 
            // groupName
            // 
            resources.ApplyResources(groupName, "groupName");
            groupName.Name = "groupName";
            groupName.ReadOnly = true;
            // 
            // userName
            // 
            resources.ApplyResources(userName, "userName");
            userName.Name = "userName";
            userName.ReadOnly = true;
            // 
            // name
            // 
            resources.ApplyResources(name, "name");
            name.Name = "name";
            name.ReadOnly = true;
            // 
            // lastName
            // 
            resources.ApplyResources(lastName, "lastName");
            lastName.Name = "lastName";
            lastName.ReadOnly = true;
            // 
            // status
            // 
            resources.ApplyResources(status, "status");
            status.Name = "status";
            status.ReadOnly = true;
            // 
            // addUserPanel
            // 
            addUserPanel.BorderStyle = BorderStyle.Fixed3D;
            addUserPanel.Controls.Add(addUserTableLayoutPanel);
            resources.ApplyResources(addUserPanel, "addUserPanel");
            addUserPanel.Name = "addUserPanel";
            // 
            // addUserTableLayoutPanel
            // 
            resources.ApplyResources(addUserTableLayoutPanel, "addUserTableLayoutPanel");
            addUserTableLayoutPanel.Controls.Add(lastNameTextBox, 1, 2);
            addUserTableLayoutPanel.Controls.Add(confirmPasswordTextBox, 4, 1);
            addUserTableLayoutPanel.Controls.Add(passwordTextBox, 4, 0);
            addUserTableLayoutPanel.Controls.Add(firstNameTextBox, 1, 3);
            addUserTableLayoutPanel.Controls.Add(confirmPasswordLabel, 3, 1);
            addUserTableLayoutPanel.Controls.Add(genderLabel, 3, 3);
            addUserTableLayoutPanel.Controls.Add(statusLabel, 3, 2);
            addUserTableLayoutPanel.Controls.Add(passwordLabel, 3, 0);
            addUserTableLayoutPanel.Controls.Add(firstNameLabel, 0, 3);
            addUserTableLayoutPanel.Controls.Add(lastNameLabel, 0, 2);
            addUserTableLayoutPanel.Controls.Add(groupNameLabel, 0, 1);
            addUserTableLayoutPanel.Controls.Add(userNameLable, 0, 0);
            addUserTableLayoutPanel.Controls.Add(userNameTextBox, 1, 0);
            addUserTableLayoutPanel.Controls.Add(groupNameComboBox, 1, 1);
            addUserTableLayoutPanel.Controls.Add(statusCheckBox, 4, 2);
            addUserTableLayoutPanel.Controls.Add(GenderComboBox, 4, 3);
            addUserTableLayoutPanel.Name = "addUserTableLayoutPanel";
            // 
            // lastNameTextBox
            // 
            resources.ApplyResources(lastNameTextBox, "lastNameTextBox");
            lastNameTextBox.Name = "lastNameTextBox";
            // 
            // confirmPasswordTextBox
            // 
            resources.ApplyResources(confirmPasswordTextBox, "confirmPasswordTextBox");
            confirmPasswordTextBox.Name = "confirmPasswordTextBox";
            confirmPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(passwordTextBox, "passwordTextBox");
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.UseSystemPasswordChar = true;
            passwordTextBox.TextChanged += passwordTextBox_TextChanged;
            passwordTextBox.Enter += passwordTextBox_Enter;
            // 
            // firstNameTextBox
            // 
            resources.ApplyResources(firstNameTextBox, "firstNameTextBox");
            firstNameTextBox.Name = "firstNameTextBox";
            // 
            // confirmPasswordLabel
            // 
            resources.ApplyResources(confirmPasswordLabel, "confirmPasswordLabel");
            confirmPasswordLabel.Name = "confirmPasswordLabel";
            // 
            // genderLabel
            // 
            resources.ApplyResources(genderLabel, "genderLabel");
            genderLabel.Name = "genderLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(statusLabel, "statusLabel");
            statusLabel.Name = "statusLabel";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(passwordLabel, "passwordLabel");
            passwordLabel.Name = "passwordLabel";
            // 
            // firstNameLabel
            // 
            resources.ApplyResources(firstNameLabel, "firstNameLabel");
            firstNameLabel.Name = "firstNameLabel";
            // 
            // lastNameLabel
            // 
            resources.ApplyResources(lastNameLabel, "lastNameLabel");
            lastNameLabel.Name = "lastNameLabel";
            // 
            // groupNameLabel
            // 
            resources.ApplyResources(groupNameLabel, "groupNameLabel");
            groupNameLabel.Name = "groupNameLabel";
            // 
            // userNameLable
            // 
            resources.ApplyResources(userNameLable, "userNameLable");
            userNameLable.Name = "userNameLable";
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(userNameTextBox, "userNameTextBox");
            userNameTextBox.Name = "userNameTextBox";
            // 
            // groupNameComboBox
            // 
            resources.ApplyResources(groupNameComboBox, "groupNameComboBox");
            groupNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            groupNameComboBox.FormattingEnabled = true;
            groupNameComboBox.Name = "groupNameComboBox";
            // 
            // statusCheckBox
            // 
            resources.ApplyResources(statusCheckBox, "statusCheckBox");
            statusCheckBox.Name = "statusCheckBox";
            statusCheckBox.UseVisualStyleBackColor = true;
            // 
            // GenderComboBox
            // 
            resources.ApplyResources(GenderComboBox, "GenderComboBox");
            GenderComboBox.FormattingEnabled = true;
            GenderComboBox.Items.AddRange(new object[]
                                              {
                                                  resources.GetString("GenderComboBox.Items"),
                                                  resources.GetString("GenderComboBox.Items1"),
                                                  resources.GetString("GenderComboBox.Items2")
                                              });
            GenderComboBox.Name = "GenderComboBox";
            // 
            // addGroupPanel
            // 
            addGroupPanel.BorderStyle = BorderStyle.Fixed3D;
            addGroupPanel.Controls.Add(addNewGroupTableLayoutPanel);
            resources.ApplyResources(addGroupPanel, "addGroupPanel");
            addGroupPanel.Name = "addGroupPanel";
            // 
            // addNewGroupTableLayoutPanel
            // 
            resources.ApplyResources(addNewGroupTableLayoutPanel, "addNewGroupTableLayoutPanel");
            addNewGroupTableLayoutPanel.Controls.Add(newGroupNameLabel, 0, 0);
            addNewGroupTableLayoutPanel.Controls.Add(newGroupNameTextBox, 1, 0);
            addNewGroupTableLayoutPanel.Name = "addNewGroupTableLayoutPanel";
            // 
            // newGroupNameLabel
            // 
            resources.ApplyResources(newGroupNameLabel, "newGroupNameLabel");
            newGroupNameLabel.Name = "newGroupNameLabel";
            // 
            // newGroupNameTextBox
            // 
            resources.ApplyResources(newGroupNameTextBox, "newGroupNameTextBox");
            newGroupNameTextBox.Name = "newGroupNameTextBox";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // MainPanel
            // 
            MainPanel.Controls.Add(addUserPanel);
            MainPanel.Controls.Add(tableLayoutPanel3);
            MainPanel.Controls.Add(userAndPermisionTabControl);
            MainPanel.Controls.Add(addGroupPanel);
            MainPanel.Controls.Add(label1);
            MainPanel.Controls.Add(label2);
            resources.ApplyResources(MainPanel, "MainPanel");
            MainPanel.Name = "MainPanel";
            // 
            // formTimer
            // 
            formTimer.Interval = 50;
            // 
            // menuItem1
            // 
            menuItem1.Index = 0;
            resources.ApplyResources(menuItem1, "menuItem1");
            // 
            // menuItem2
            // 
            menuItem2.Index = 1;
            resources.ApplyResources(menuItem2, "menuItem2");
            // 
            // menuItem3
            // 
            menuItem3.Index = 2;
            resources.ApplyResources(menuItem3, "menuItem3");
            // 
            // menuItem4
            // 
            menuItem4.Index = 3;
            resources.ApplyResources(menuItem4, "menuItem4");
            // 
            // menuItem5
            // 
            menuItem5.Index = 4;
            resources.ApplyResources(menuItem5, "menuItem5");
            // 
            // menuItem6
            // 
            menuItem6.Index = 5;
            resources.ApplyResources(menuItem6, "menuItem6");
            // 
            // cnm
            // 
            cnm.MenuItems.AddRange(new[] { menuItem1, menuItem2, menuItem3, menuItem4, menuItem5, menuItem6 });
            // 
            // UserPermissionForm
            // 
            BackColor = Color.FromArgb(213, 217, 227);
            resources.ApplyResources(this, "$this");
            Controls.Add(MainPanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "UserPermissionForm";
            Tag = "A";
            FormClosing += User_PermissionForm_FormClosing;
            Load += UserPermissionFormLoad;
            ((ISupportInitialize)errorProvider2).EndInit();
            tableLayoutPanel3.ResumeLayout(false);
            userAndPermisionTabControl.ResumeLayout(false);
            permisionsTabPage.ResumeLayout(false);
            permissionsTableLayoutPanel.ResumeLayout(false);
            showEntitiesTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)usersShortdataGridView).EndInit();
            ((ISupportInitialize)groupsShortDataGridView).EndInit();
            permissionsGroupBox.ResumeLayout(false);
            permissionsGroupBox.PerformLayout();
            ((ISupportInitialize)permissionsDataGridView).EndInit();
            groupsTabPage.ResumeLayout(false);
            ((ISupportInitialize)groupsDataGridViewer).EndInit();
            ((ISupportInitialize)GroupsBindingSource).EndInit();
            usersTabPage.ResumeLayout(false);
            ((ISupportInitialize)usersDataGridViewer).EndInit();
            addUserPanel.ResumeLayout(false);
            addUserTableLayoutPanel.ResumeLayout(false);
            addUserTableLayoutPanel.PerformLayout();
            addGroupPanel.ResumeLayout(false);
            addNewGroupTableLayoutPanel.ResumeLayout(false);
            addNewGroupTableLayoutPanel.PerformLayout();
            MainPanel.ResumeLayout(false);
            MainPanel.PerformLayout();
            ((ISupportInitialize)personBindingSource1).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        ///     Get current user Permission.
        /// </summary>
        private void FetchUserPermission()
        {
            // Each of the three buttons is shown only when its own permission and EditAccess both
            // pass, so lacking EditAccess hides all three; the non-short-circuit & evaluates both
            // calls.
            bool systemPermission =
                PermissionClass.IsValidUser(PermissionsEnum.EditAccess);
            ulong userPermission = CL_Variable.MainUser.UserPermission;

            newButton.Visible =
                PermissionClass.IsValidUser(PermissionsEnum.AddUsers) & systemPermission;
            editButton.Visible =
                PermissionClass.IsValidUser(PermissionsEnum.EditUsers) & systemPermission;
            deleteButton.Visible =
                PermissionClass.IsValidUser(PermissionsEnum.DeleteUsers) &
                systemPermission;
        }

        /// <summary>
        ///     Fill data grid view with user.
        /// </summary>
        private void FillUsersDataGridViewer()
        {
            // Rebuilds both the grid and the _tblUserAccounts cache from the context, so
            // duplicate-name checks and group membership tests see current rows. Group names come
            // from _tblUserGroups, which must already be filled.
            usersDataGridViewer.Rows.Clear();
            _tblUserAccounts.Clear();
            foreach (tblUserAccount t in _fingerprintModelInternal.TblUserAccounts)
            {
                _tblUserAccounts.Add(t);
                // Name is stored as 'first - last'. Splitting 'Ann - Lee' gives 'Ann ' and ' Lee';
                // the part before the hyphen goes to the column at index 3 and the part after to
                // index 4, which LoadData reads back as first and last name.
                string[] temp = t.Name.Split('-');
                string firstName = String.Empty;
                string lastName = String.Empty;
                if (temp.Length == 2)
                {
                    lastName = temp[0];
                    firstName = temp[1];
                }
                else
                {
                    // A name without a hyphen, stored when the first name was empty, lands in
                    // column 4, the last-name column. With more than one hyphen, such as 'A-B-C',
                    // only 'A' is kept, in column 4, and column 3 stays empty.
                    firstName = temp[0];
                }

                int tempNumber = t.UserGroupCode;
                // Accounts whose group code matches no cached group show an empty group name
                // instead of failing.
                tblUserGroup tempUserGroup = _tblUserGroups.FirstOrDefault(gp => gp.UserGroupId == tempNumber);

                String groupName = String.Empty;
                if (tempUserGroup != null)
                    groupName = tempUserGroup.UserGroupName;

                // Status is added as the entity's bool; LoadData later casts cell 5 back to bool.
                usersDataGridViewer.Rows.Add(t.UserAccountId, groupName, t.UserName, lastName, firstName, t.Status);
            }
        }

        /// <summary>
        ///     Fill data grid view with groups.
        /// </summary>
        private void FillGroupsDataGridViewer()
        {
            // The cache is refilled after the grid and combo are rebound; it keeps every group,
            // including ids of zero or below that the grid and combo omit, and
            // FillGroupsShortDataGridViewer and AddGroup read it.
            _tblUserGroups.Clear();

            // Only groups with a positive id are shown in the groups grid and offered in the group
            // combo box.
            var tblusergroups = _fingerprintModelInternal.TblUserGroups.Where(gp => gp.UserGroupId>0).ToList();

            this.GroupsBindingSource.DataSource = tblusergroups;
            groupsDataGridViewer.DataSource = GroupsBindingSource;
            groupsDataGridViewer.Columns[0].HeaderText = MainResource.GroupId;
            groupsDataGridViewer.Columns[1].HeaderText = MainResource.GroupName;

            // Overrides the designer's property names so the two fixed columns bind to the
            // entity's properties.
            groupsDataGridViewer.Columns[0].DataPropertyName = "UserGroupId";
            groupsDataGridViewer.Columns[1].DataPropertyName = "UserGroupName";

            groupNameComboBox.DataSource = tblusergroups;
            groupNameComboBox.DisplayMember = "UserGroupName";
            // ValueMember is the name, not the id: validation and saving look the group up by
            // groupNameComboBox.Text.
            groupNameComboBox.ValueMember = "UserGroupName";
            foreach (tblUserGroup t in _fingerprintModelInternal.TblUserGroups)
            {
                _tblUserGroups.Add(t);
            }
        }

        /// <summary>
        ///     Fill user groupnameDataGridViewer.
        /// </summary>
        private void FillUsersShortDataGridViewer()
        {
            // Lists the members of the one selected group; with no selection or several, the list
            // is left empty.
            usersShortdataGridView.Rows.Clear();
            if (groupsShortDataGridView.SelectedRows.Count != 1)
                return;
            // Compares each cached account's UserGroupCode with the id unboxed from cell 1 of the
            // selected group row.
            foreach (tblUserAccount item in _tblUserAccounts.Where(item => item.UserGroupCode ==
                                                                           (int)
                                                                           groupsShortDataGridView.SelectedRows[0].Cells[1].Value))
                usersShortdataGridView.Rows.Add(item.UserName, item.UserAccountId);

            usersShortdataGridView.Refresh();
            // Clears the automatic selection of the first user so the selected group stays the
            // entity whose permissions are shown; the user selection handler ignores an empty
            // selection.
            if (usersShortdataGridView.Rows.Count > 0)
                usersShortdataGridView.Rows[0].Selected = false;
        }

        /// <summary>
        ///     Fill user groupnameDataGridViewer.
        /// </summary>
        private void FillGroupsShortDataGridViewer()
        {
            // Built from _tblUserGroups, so groups with non-positive ids appear here too.
            groupsShortDataGridView.Rows.Clear();

            foreach (tblUserGroup t in this._tblUserGroups)
            {

                groupsShortDataGridView.Rows.Add(t.UserGroupName, t.UserGroupId);
            }
            groupsShortDataGridView.Refresh();
            // Selecting the first group gives FillUsersShortDataGridViewer and the group
            // permission fill a row to work on.
            if (groupsShortDataGridView.Rows.Count > 0)
                groupsShortDataGridView.Rows[0].Selected = true;
        }

        /// <summary>
        ///     Fill permission data grid view with permissions list.
        /// </summary>
        private void FillPermissionDataGridViewer()
        {
            //Permission defs.
            try
            {
                // Handlers are muted while rows and combo items change; they are turned back on at
                // the end of the try block.
                _enablehandlers = false;
                permissionsDataGridView.Rows.Clear();
                permissionTypeComboBox.Items.Clear();
                // Index 0 of the filter combo means show all; each permission group whose resource
                // name exists follows it.
                permissionTypeComboBox.Items.Add(" --- ");
                permissionTypeComboBox.SelectedIndex = 0;
                // Items are added in enum order and a group without a resource string is skipped,
                // so each skipped group moves the following items down one index.
                foreach (PermissionGroups pg in Enum.GetValues(typeof(PermissionGroups)))
                {
                    var perNme = MainResource.ResourceManager.GetString(pg.ToString());
                    if (perNme != null) permissionTypeComboBox.Items.Add(perNme);
                }

                foreach (PermissionsEnum per in Enum.GetValues(typeof(PermissionsEnum)))
                {
                    // Group code by the bit range the permission lies in.
                    int group = 0;
                    // The top byte is tested first. A value with only bit 0x0100 set misses the
                    // first three masks and matches 0x000000000000FF00, giving group 4; a bit
                    // lying only in bytes the masks leave out keeps group 0, which only the
                    // show-all filter index displays.
                    if ((per & (PermissionsEnum)0xFF00000000000000) != 0)
                        group = 1;
                    else if ((per & (PermissionsEnum)0x0000FF0000000000) != 0)
                        group = 2;
                    else if ((per & (PermissionsEnum)0x00000000FF000000) != 0)
                        group = 3;
                    else if ((per & (PermissionsEnum)0x000000000000FF00) != 0)
                        group = 4;
                    else if ((per & (PermissionsEnum)0x00000000000000FF) != 0)
                        group = 5;

                    // Cell 1 starts null and cell 4 is left empty;
                    // FillUserOrGroupPermissionCollumn fills both with bools. The bit is stored as
                    // a ulong so later code can unbox it with (ulong).
                    permissionsDataGridView.Rows.Add(MainResource.ResourceManager.GetString(per.ToString()), null, group,
                                                     (ulong)per);
                }

                _enablehandlers = true;
            }
            catch (Exception ex)
            {
                // The exception message is shown; rows added before the failure stay in the grid.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        ///     Fill permissionDataGridView user or group all Permission.
        /// </summary>
        /// <param name="entityMode"></param>
        private void FillUserOrGroupPermissionCollumn(Permissionmode entityMode)
        {
            // Clearing the flag makes PermissionsDataGridViewCellContentClick ignore clicks while
            // checkboxes are set programmatically; it is set again at the end.
            _permissionChanged = false;
            // Entering ViewPermissions first also selects tab 0 and disables the accept button,
            // dropping any pending edit state.
            SetControlsPermissions(FormStatus.ViewPermissions);
            ulong permission;
            switch (entityMode)
            {
                case Permissionmode.GroupPermission:
                    // Nothing is loaded when no group is selected; the flag then stays false, so
                    // checkbox clicks do not start editing.
                    if (groupsShortDataGridView.SelectedRows.Count == 0) return;
                    try
                    {
                        // Any exception from BeginEdit is ignored so loading continues.
                        permissionsDataGridView.BeginEdit(true);
                    }
                    catch
                    {
                    }
                    // The caption built here is also what SetReadOnlyRows searches to decide which
                    // rows to lock.
                    permissionsGroupBox.Text = MainResource.permissionGroupBoxText + MainResource.group +
                                               groupsShortDataGridView.SelectedRows[0].Cells[0].Value;
                    // The group id from cell 1 is both the lookup key and the decryption key.
                    int tempgroupid = (int)groupsShortDataGridView.SelectedRows[0].Cells[1].Value;
                    // The stored string decrypts to a decimal number. First throws if the group
                    // row is gone and ulong.Parse throws on text that is not a number; neither is
                    // caught here.
                    permission =
                        ulong.Parse(
                            _fingerprintModelInternal.TblUserGroups.Where(item => item.UserGroupId == tempgroupid).
                                First().GroupPermission.Decrypt(tempgroupid.ToString()));
                    for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                    {
                        // A row is checked when its bit is in the mask. With mask 6 (binary 110),
                        // a row of value 4 gives 4 & 6 = 4, so true, and a row of value 1 gives 0,
                        // so false. Cell 4 gets the same value as the baseline for change
                        // detection.
                        permissionsDataGridView.Rows[i].Cells[1].Value =
                            (((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permission) == 0) ? false : true;
                        permissionsDataGridView.Rows[i].Cells[4].Value =
                            (((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permission) == 0) ? false : true;
                    }
                    // Only the checkbox column is made editable; the grid was created read-only.
                    permissionsDataGridView.ReadOnly = false;
                    permissionsDataGridView.Columns[0].ReadOnly = true;
                    permissionsDataGridView.Columns[1].ReadOnly = false;

                    break;
                case Permissionmode.UserPermission:
                    // Same path for a user: the account id from cell 1 keys both lookup and
                    // decryption, and with no selected user the flag stays false.
                    if (usersShortdataGridView.SelectedRows.Count == 0) return;
                    try
                    {
                        permissionsDataGridView.BeginEdit(true);
                    }
                    catch
                    {
                    }
                    permissionsGroupBox.Text = MainResource.permissionGroupBoxText + MainResource.user +
                                               usersShortdataGridView.SelectedRows[0].Cells[0].Value;
                    int tempUserId = (int)usersShortdataGridView.SelectedRows[0].Cells[1].Value;
                    // Reads the user's own stored mask, which can hold fewer bits than its group's
                    // after a per-user edit.
                    permission =
                        ulong.Parse(_fingerprintModelInternal.TblUserAccounts.Where(item => item.UserAccountId == tempUserId).First().UserPermission.Decrypt(tempUserId.ToString()));
                    for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                    {
                        permissionsDataGridView.Rows[i].Cells[1].Value =
                            (((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permission) == 0) ? false : true;
                        permissionsDataGridView.Rows[i].Cells[4].Value =
                            (((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permission) == 0) ? false : true;
                    }

                    break;
            }
            // Locking runs after the caption is set because it decides by the caption text.
            SetReadOnlyRows();
            try
            {
                // Commits the programmatic values; exceptions are ignored.
                permissionsDataGridView.EndEdit();
            }
            catch
            {
            }
            // From here on a checkbox click that differs from cell 4 can switch the form to
            // EditPermissions.
            _permissionChanged = true;
        }

        /// <summary>
        ///     Set read only rows from DataGrid view cells.
        /// </summary>
        private void SetReadOnlyRows()
        {
            bool readOnly = false;
            Color thsSetColor = Color.White;
            // If the caption contains 'admin' in any case or the second literal, every row is
            // greyed and its checkbox locked, so that entity's permissions cannot be changed here.
            if (permissionsGroupBox.Text.ToLower().Contains("admin") || permissionsGroupBox.Text.Contains("مدیر"))
            {
                thsSetColor = Color.FromArgb(223, 225, 232);
                readOnly = true;
            }
            // Every row is first reset to the chosen colour and lock state, clearing locks left
            // from the previously shown entity.
            for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
            {
                permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = thsSetColor;
                permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnly;
            }
            if (readOnly)
                return;

            thsSetColor = Color.FromArgb(223, 225, 232);
            readOnly = true;
            // For other groups, and for users when the first row of the users short grid is not
            // named 'admin', rows of group code 1 are greyed and locked; all other rows stay
            // editable.
            if (permissionsGroupBox.Text.ToLower().Contains("group") || permissionsGroupBox.Text.ToLower().Contains("گروه"))
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    // Cell 2 holds the int group code set by FillPermissionDataGridViewer.
                    if ((int)permissionsDataGridView.Rows[i].Cells[2].Value == 1)
                    {
                        permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = thsSetColor;
                        permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnly;
                    }
                }
            }
            else if (usersShortdataGridView.Rows.Count > 0 && usersShortdataGridView.Rows[0].Cells[0].Value.ToString() != "admin")
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    if ((int)permissionsDataGridView.Rows[i].Cells[2].Value == 1)
                    {
                        permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = thsSetColor;
                        permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnly;
                    }
                }
            }

        }

        /// <summary>
        ///     Clear all datas.
        /// </summary>
        private void ClearNewUserPanel()
        {
            userNameTextBox.Text = string.Empty;
            // Needs at least one item in the group combo, otherwise setting index 0 throws.
            groupNameComboBox.SelectedIndex = 0;
            firstNameTextBox.Text = string.Empty;

            lastNameTextBox.Text = string.Empty;
            passwordTextBox.Text = string.Empty;
            confirmPasswordTextBox.Text = string.Empty;
            // New users default to active and to gender index 1, which AddUser stores as Jensiat
            // 1.
            statusCheckBox.Checked = true;
            GenderComboBox.SelectedIndex = 1;
            errorProvider2.Clear();
        }

        /// <summary>
        ///     Clear new group data
        /// </summary>
        private void ClearNewGroupPanel()
        {
            newGroupNameTextBox.Text = string.Empty;
            errorProvider2.Clear();
        }

        /// <summary>
        ///     Set edit and delete button.
        /// </summary>
        /// <param name="formTabType">Selected temp.</param>
        private void SetEditAndDeleteButton(TabType formTabType)
        {
            // Exactly one selected row enables edit and delete; several enable only delete,
            // because editing loads a single row; none disables both.
            switch (formTabType)
            {
                case TabType.User:
                    if (usersDataGridViewer.SelectedRows.Count == 1)
                    {
                        editButton.Enabled = true;
                        deleteButton.Enabled = true;
                    }
                    else if (usersDataGridViewer.SelectedRows.Count > 1)
                    {
                        editButton.Enabled = false;
                        deleteButton.Enabled = true;
                    }
                    else
                    {
                        editButton.Enabled = false;
                        deleteButton.Enabled = false;
                    }
                    break;

                case TabType.Group:
                    if (groupsDataGridViewer.SelectedRows.Count == 1)
                    {
                        editButton.Enabled = true;
                        deleteButton.Enabled = true;
                    }
                    else if (groupsDataGridViewer.SelectedRows.Count > 1)
                    {
                        editButton.Enabled = false;
                        deleteButton.Enabled = true;
                    }
                    else
                    {
                        editButton.Enabled = false;
                        deleteButton.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        ///     Load data for edit.
        /// </summary>
        /// <param name="dataType">Type of data to load.</param>
        private void LoadData(TabType dataType)
        {
            switch (dataType)
            {
                case TabType.User:
                    // Reads the selected row's cells: 2 user name, 3 and 4 the name parts as split
                    // by FillUsersDataGridViewer, 1 group name, 5 the status bool.
                    userNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[2].Value;
                    firstNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[3].Value;
                    lastNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[4].Value;
                    groupNameComboBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[1].Value;
                    statusCheckBox.Checked = (bool)usersDataGridViewer.SelectedRows[0].Cells[5].Value;
                    // Takes the first cached account with the row's id and returns at once.
                    // Jensiat 1 selects gender index 1 and any other value index 2, matching the
                    // mapping used when saving.
                    foreach (var t in _tblUserAccounts.Where(item => item.UserAccountId == (int)usersDataGridViewer.SelectedRows[0].Cells[0].Value))
                    {
                        GenderComboBox.SelectedIndex = t.Jensiat == 1 ? 1 : 2;
                        _tempUserAccount = new tblUserAccount();
                        // _tempUserAccount ends up referring to the cached entity;
                        // CheckUserDataValid compares names with it and EditUser looks the account
                        // up by its id.
                        _tempUserAccount = t;
                        return;
                    }
                    break;
                case TabType.Group:
                    // Puts the selected group's name into the shared group text box that EditGroup
                    // reads.
                    newGroupNameTextBox.Text = (string)groupsDataGridViewer.SelectedRows[0].Cells[1].Value;
                    break;
            }
        }

        /// <summary>
        ///     Set controls or design form or change to another form type.
        /// </summary>
        /// <param name="usersformstatus">From status</param>
        private void SetControlsPermissions(FormStatus usersformstatus)
        {
            //Call disable controls.
            DisableControls();
            // Every state starts from the DisableControls baseline: new, edit, delete and the tab
            // control off, both panels hidden, accept and cancel on; each case then switches on
            // only what it needs.
            switch (usersformstatus)
            {
                case FormStatus.ViewUsers:
                    newButton.Enabled = true;
                    acceptButton.Enabled = false;
                    userAndPermisionTabControl.Enabled = true;
                    // Setting SelectedIndex can raise the tab handler; callers that must avoid
                    // that turn _enablehandlers off first.
                    userAndPermisionTabControl.SelectedIndex = 2;
                    break;
                case FormStatus.AddUser:
                    addUserPanel.Visible = true;
                    // ClearNewUserPanel also resets the group combo to index 0, so the panel opens
                    // with empty text boxes.
                    ClearNewUserPanel();
                    errorProvider2.Clear();
                    addUserPanel.BringToFront();
                    groupNameComboBox.SelectedIndex = 0;
                    userNameTextBox.Focus();
                    break;
                case FormStatus.EditUser:
                    addUserPanel.Visible = true;
                    addUserPanel.BringToFront();
                    break;
                case FormStatus.DeleteUser:
                // Accept and cancel are both disabled while the delete confirmation is shown; the
                // delete methods move back to a view state afterwards.
                case FormStatus.DeleteGroup:
                    acceptButton.Enabled = false;
                    cancelButton.Enabled = false;
                    break;
                case FormStatus.ViewGroups:
                    errorProvider2.Clear();
                    newButton.Enabled = true;
                    acceptButton.Enabled = false;
                    userAndPermisionTabControl.Enabled = true;
                    userAndPermisionTabControl.SelectedIndex = 1;
                    break;
                case FormStatus.AddGroup:
                    addGroupPanel.Visible = true;
                    addGroupPanel.BringToFront();
                    newGroupNameTextBox.Text = string.Empty;
                    newGroupNameTextBox.Focus();
                    break;
                case FormStatus.EditGroup:
                    addGroupPanel.Visible = true;
                    addGroupPanel.BringToFront();
                    newGroupNameTextBox.Focus();
                    break;
                case FormStatus.ViewPermissions:
                    acceptButton.Enabled = false;
                    userAndPermisionTabControl.Enabled = true;
                    userAndPermisionTabControl.SelectedIndex = 0;
                    break;
                // Leaves accept enabled from the baseline while new, edit and delete stay off, so
                // the ways out are accept, cancel or another tab.
                case FormStatus.EditPermissions:
                    userAndPermisionTabControl.Enabled = true;
                    break;
            }

            // Stored so newButton_Click, acceptButton_Click and cancelButton_Click can branch on
            // it; label1 shows the state name.
            _userAndPermissionFormStatus = usersformstatus;
            label1.Text = _userAndPermissionFormStatus.ToString();
        }

        /// <summary>
        ///     Disable form control.
        /// </summary>
        private void DisableControls()
        {
            newButton.Enabled = false;
            editButton.Enabled = false;
            deleteButton.Enabled = false;
            userAndPermisionTabControl.Enabled = false;
            addGroupPanel.Visible = false;
            addUserPanel.Visible = false;
            // The user input fields are re-enabled; confirmPasswordTextBox is not among them and
            // stays as editButton_Click or passwordTextBox_TextChanged left it.
            userNameTextBox.Enabled = true;
            groupNameComboBox.Enabled = true;
            firstNameTextBox.Enabled = true;
            lastNameTextBox.Enabled = true;
            statusCheckBox.Enabled = true;
            GenderComboBox.Enabled = true;
            acceptButton.Enabled = true;
            cancelButton.Enabled = true;
        }

        /// <summary>
        ///     Check if new user data is valid.
        /// </summary>
        /// <param name="userType">Type of user.</param>
        /// <returns></returns>
        private bool CheckUserDataValid(string userType)
        {
            // Checks run in a fixed order and stop at the first failure, which sets an error icon
            // on the field and focuses it.
            if (userNameTextBox.Text.Trim() == string.Empty)
            {
                errorProvider2.SetError(userNameTextBox, MainResource.EmptyName);
                userNameTextBox.Focus();
                return false;
            }
            // The group must exist in the context under exactly the text in the combo box; AddUser
            // and EditUser repeat this lookup and take its id.
            if (_fingerprintModelInternal.TblUserGroups.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text) == null)
            {
                errorProvider2.SetError(groupNameComboBox, MainResource.InvalidData);
                groupNameComboBox.Focus();
                return false;
            }
            // userType must be exactly "new user" or "existing user"; any other value skips the
            // duplicate-name check.
            switch (userType)
            {
                case "new user":
                    // Compared against the cached account list with case-sensitive equality on the
                    // trimmed name.
                    if (_tblUserAccounts.Any(
                        temp => temp.UserName == userNameTextBox.Text.Trim()))
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.DuplicateUserName);
                        errorProvider2.SetError(userNameTextBox, MainResource.DuplicateUserName);
                        userNameTextBox.Text = string.Empty;
                        userNameTextBox.Focus();
                        return false;
                    }
                    break;
                case "existing user":
                    // Keeping the account's current name passes; only a change to a name another
                    // cached account already uses fails.
                    if (userNameTextBox.Text.Trim() != _tempUserAccount.UserName
                        &&
                        _tblUserAccounts.Any(
                            temp => temp.UserName == userNameTextBox.Text.Trim()))
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.DuplicateUserName);
                        errorProvider2.SetError(userNameTextBox, MainResource.DuplicateUserName);
                        userNameTextBox.Text = string.Empty;
                        userNameTextBox.Focus();
                        return false;
                    }
                    break;
            }

            if (lastNameTextBox.Text.Trim() == string.Empty)
            {
                errorProvider2.SetError(lastNameTextBox, MainResource.DuplicateUserName);
                lastNameTextBox.Focus();
                return false;
            }
            // Mismatched texts always fail. An empty password fails only while the confirm box is
            // enabled: in edit mode it starts disabled, so leaving both empty keeps the old
            // password, and typing a password enables it through passwordTextBox_TextChanged.
            if ((passwordTextBox.Text != confirmPasswordTextBox.Text)
                ||
                (passwordTextBox.Text == string.Empty && confirmPasswordTextBox.Enabled)
                )
            {
                errorProvider2.SetError(passwordTextBox, MainResource.PasswordIsWorng);
                passwordTextBox.Text = string.Empty;
                confirmPasswordTextBox.Text = string.Empty;
                passwordTextBox.Focus();
                return false;
            }

            return true;

        }


        /// <summary>
        ///     Check if group have member.
        /// </summary>
        /// <param name="tblUg">Current group.</param>
        /// <returns></returns>
        private bool CheckHaveMember(tblUserGroup tblUg)
        {
            // Uses the cached account list, so membership is judged as of the last
            // FillUsersDataGridViewer.
            return _tblUserAccounts.Any(item => item.UserGroupCode == tblUg.UserGroupId);
        }

        /// <summary>
        ///     Click on New Button.
        /// </summary>
        /// <param name="sender">Button.</param>
        /// <param name="e">Click event.</param>
        private void newButton_Click(object sender, EventArgs e)
        {
            // Only the users and groups view states open an add panel; in other states the click
            // just enables accept.
            acceptButton.Enabled = true;
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.ViewUsers:
                    SetControlsPermissions(FormStatus.AddUser);
                    break;
                case FormStatus.ViewGroups:
                    SetControlsPermissions(FormStatus.AddGroup);
                    break;
            }
        }


        /// <summary>
        ///     Click on edit button.
        /// </summary>
        /// <param name="sender">Edit button.</param>
        /// <param name="e">Event click.</param>
        private void editButton_Click(object sender, EventArgs e)
        {
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 1:
                    // The group name in cell 1 is compared with the second literal or with 'admin'
                    // in any case; such a group cannot be edited.
                    if ((String)groupsDataGridViewer.SelectedRows[0].Cells[1].Value == "مدیر" ||
                        ((String)groupsDataGridViewer.SelectedRows[0].Cells[1].Value).ToLower() == "admin")
                    {
                        _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow,
                                                        CL_Enums.DialogResultType.Ok);
                        _baseGenMsg.ShowDialog();
                    }
                    else
                    {
                        SetControlsPermissions(FormStatus.EditGroup);
                        LoadData(TabType.Group);
                    }
                    break;
                case 2:
                    // An account named 'admin' in any case cannot be edited from here.
                    if (((String)usersDataGridViewer.SelectedRows[0].Cells[2].Value).ToLower() == "admin")
                    {
                        _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow,
                                                        CL_Enums.DialogResultType.Ok);
                        _baseGenMsg.ShowDialog();
                    }
                    else
                    {
                        SetControlsPermissions(FormStatus.EditUser);
                        LoadData(TabType.User);
                        // Password fields start empty with a grey box and a disabled confirm box;
                        // entering the box turns it white, typing enables the confirm box, and an
                        // empty password means no change.
                        passwordTextBox.Text = string.Empty;
                        passwordTextBox.BackColor = Color.LightGray;
                        confirmPasswordTextBox.Text = string.Empty;
                        confirmPasswordTextBox.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        ///     Delete button clicked or Tapped.
        /// </summary>
        /// <param name="sender">Button.</param>
        /// <param name="e">Click event</param>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            // Tab index 1 is groups and 2 is users; on the permissions tab the button does
            // nothing.
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 1:
                    DeleteGroups();
                    break;
                case 2:
                    DeleteUsers();
                    break;
            }
        }

        /// <summary>
        ///     Delete groups from list.
        /// </summary>
        private void DeleteGroups()
        {
            // If any selected group's name equals the second literal, a message is shown and
            // nothing is deleted.
            for (int i = 0; i < groupsDataGridViewer.SelectedRows.Count; i++)
            {
                if ((string)groupsDataGridViewer.SelectedRows[i].Cells[1].Value == "مدیر")
                {
                    _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow,
                                                    CL_Enums.DialogResultType.Ok);
                    _baseGenMsg.ShowDialog();
                    return;
                }
            }

            // Switches to DeleteGroup before asking so accept and cancel are off during the
            // question.
            SetControlsPermissions(FormStatus.DeleteGroup);
            DialogResult answer = BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, "delete alert", MessageBoxButtons.YesNo);
            try
            {
                if (answer == DialogResult.Yes)
                {
                    for (int i = 0; i < groupsDataGridViewer.SelectedRows.Count; i++)
                    {
                        // Matches cached groups to the id in cell 0. Removal goes to the context's
                        // set, not to _tblUserGroups, so this enumeration is not disturbed.
                        foreach (tblUserGroup temp in _tblUserGroups.Where(temp => temp.UserGroupId == (int)groupsDataGridViewer.SelectedRows[i].Cells[0].Value))
                        {
                            // Groups that still have accounts are reported by name and kept; the
                            // rest are recorded in _tblDeletedUserGroups and removed.
                            if (CheckHaveMember(temp))
                            {
                                BRIRARIAMessageBoxOk.Show(string.Format("{0}{1}{2}",
                                                                   temp.UserGroupName, Environment.NewLine,
                                                                   MainResource.HaveMember));
                            }
                            else
                            {
                                _tblDeletedUserGroups.Add(temp);
                                _fingerprintModelInternal.TblUserGroups.Remove(temp);
                            }
                        }
                    }
                    // One save writes all removals; any exception is swallowed.
                    _fingerprintModelInternal.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
            // Reloading refreshes the grid, combo and cache whatever the outcome.
            FillGroupsDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
        }

        /// <summary>
        ///     Delete user from list.
        /// </summary>
        private void DeleteUsers()
        {
            for (int i = 0; i < usersDataGridViewer.SelectedRows.Count; i++)
            {
                // Deletion stops before any change if an 'admin' account in any case is among the
                // selected rows.
                if (((String)usersDataGridViewer.SelectedRows[i].Cells[2].Value).ToLower() == "admin")
                {
                    _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow,
                                                    CL_Enums.DialogResultType.Ok);
                    _baseGenMsg.ShowDialog();
                    return;
                }
            }
            SetControlsPermissions(FormStatus.DeleteUser);
            DialogResult answer = BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, "delete alert", MessageBoxButtons.YesNo);
            try
            {
                if (answer == DialogResult.Yes)
                {
                    for (int i = 0; i < usersDataGridViewer.SelectedRows.Count; i++)
                    {
                        // Each selected row's id in cell 0 picks the cached account, which is
                        // recorded and removed from the context; one SaveChanges then writes all
                        // removals.
                        foreach (tblUserAccount temp in _tblUserAccounts.Where(temp => temp.UserAccountId == (int)usersDataGridViewer.SelectedRows[i].Cells[0].Value))
                        {
                            _tblDeletedUserAccounts.Add(temp);
                            _fingerprintModelInternal.TblUserAccounts.Remove(temp);
                        }
                    }
                    _fingerprintModelInternal.SaveChanges();
                }
            }
            catch
            {
                // On failure the form returns to ViewUsers without reloading the grid or cache.
                MessageBox.Show("some problem to delete");
                SetControlsPermissions(FormStatus.ViewUsers);
                return;
            }
            FillUsersDataGridViewer();
            SetControlsPermissions(FormStatus.ViewUsers);
        }

        /// <summary>
        ///     Click on add or edit button.
        /// </summary>
        /// <param name="sender">Button.</param>
        /// <param name="e">Click Event</param>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Each save method returns false when validation fails, which leaves the form in its
            // edit state with no message; on success they switch back to a view state themselves,
            // except editPermission, whose view state is set here.
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.ViewUsers:
                case FormStatus.ViewGroups:
                case FormStatus.ViewPermissions:
                    return;
                case FormStatus.AddUser:
                    if (!AddUser()) return;
                    break;
                case FormStatus.EditUser:
                    if (!EditUser()) return;
                    break;
                case FormStatus.AddGroup:
                    if (!AddGroup()) return;
                    break;
                case FormStatus.EditGroup:
                    if (!EditGroup()) return;
                    break;
                case FormStatus.EditPermissions:
                    if (!editPermission()) return;
                    SetControlsPermissions(FormStatus.ViewPermissions);
                    break;
            }
            // Shown after every operation that returned true.
            _baseGenMsg = new FrmGenMessage(MainResource.UpdateComplete,
                            CL_Enums.DialogResultType.Ok);
            _baseGenMsg.ShowDialog();
        }

        /// <summary>
        ///     Add new user to users list.
        /// </summary>
        private bool AddUser()
        {
            if (CheckUserDataValid("new user"))
            {
                // Builds a fresh entity; fields the form has no input for get fixed defaults.
                _tempUserAccount = new tblUserAccount();
                _tempUserAccount.UserName = userNameTextBox.Text.Trim();
                // The stored password is Encrypt1 of the text, a '*', then the text encrypted with
                // that first part as key.
                string passEnc1 = passwordTextBox.Text.Encrypt1();
                string passEncPass = passEnc1 + "*" + passwordTextBox.Text.Encrypt(passEnc1);
                _tempUserAccount.Password = passEncPass;
                _tempUserAccount.IfEntryToSystem = false;
                _tempUserAccount.Status = statusCheckBox.Checked;
                _tempUserAccount.IEPwd = string.Empty;
                _tempUserAccount.HostName = string.Empty;
                _tempUserAccount.ActiveTalar = false;
                _tempUserAccount.SendToTalar = 0;
                // An empty first name stores only the last name; otherwise 'first - last', which
                // FillUsersDataGridViewer splits on the hyphen.
                _tempUserAccount.Name = (firstNameTextBox.Text.Trim() == string.Empty) ? lastNameTextBox.Text.Trim() : firstNameTextBox.Text.Trim() + " - " + lastNameTextBox.Text.Trim();
                _tempUserAccount.PersonCode = 0;
                // Gender index 2 stores Jensiat 0; any other index stores 1.
                _tempUserAccount.Jensiat = GenderComboBox.SelectedIndex == 2 ? (byte)0 : (byte)1;
                _tempUserAccount.RollCallPermission = false;
                _tempUserAccount.IsOnline = false;
                // Throws if no group has the combo's name, but CheckUserDataValid has already
                // required one.
                _tempUserAccount.UserGroupCode =
                    _fingerprintModelInternal.TblUserGroups.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text).UserGroupId;
                // The new account starts with its group's mask, decrypted with the group id as
                // key.
                string tempUserGRoupPermission = _fingerprintModelInternal.TblUserGroups.Where(item => item.UserGroupId == _tempUserAccount.UserGroupCode).First().GroupPermission.Decrypt(_tempUserAccount.UserGroupCode.ToString());
                // Left empty until the account id is known.
                _tempUserAccount.UserPermission = "";

                try
                {
                    // The first save assigns UserAccountId; the account is then read back by user
                    // name, which validation made unique in the cache, and its mask is encrypted
                    // with that id and saved again.
                    _fingerprintModelInternal.TblUserAccounts.Add(_tempUserAccount);
                    _fingerprintModelInternal.SaveChanges();
                    tblUserAccount t =
                        _fingerprintModelInternal.TblUserAccounts.Where(item => item.UserName == _tempUserAccount.UserName)
                            .First();
                    t.UserPermission =
                        tempUserGRoupPermission.Encrypt(t.UserAccountId.ToString());
                    _fingerprintModelInternal.SaveChanges();
                }
                catch (Exception ex)
                {
                    // After a failure the full exception text is shown and the method goes on to
                    // reload the grid.
                    MessageBox.Show(ex.ToString());
                }

                FillUsersDataGridViewer();
                SetControlsPermissions(FormStatus.ViewUsers);
                errorProvider2.Clear();
                return true;
            }
            return false;
        }

        /// <summary>
        ///     Edit selected user from list.
        /// </summary>
        private bool EditUser()
        {
            if (CheckUserDataValid("existing user"))
            {
                try
                {
                    // Edits the entity found by the id that LoadData kept in _tempUserAccount; if
                    // it is gone nothing is saved but the grid still reloads.
                    tblUserAccount uc =
                        _fingerprintModelInternal.TblUserAccounts.
                        FirstOrDefault(u => u.UserAccountId == _tempUserAccount.UserAccountId);

                    if (uc != null)
                    {
                        uc.UserName = userNameTextBox.Text.Trim();
                        uc.Name = (firstNameTextBox.Text.Trim() == string.Empty) ? lastNameTextBox.Text.Trim() : firstNameTextBox.Text.Trim() + " - " + lastNameTextBox.Text.Trim();
                        uc.Status = statusCheckBox.Checked;
                        uc.Jensiat = GenderComboBox.SelectedIndex == 2 ? (byte)0 : (byte)1;
                        int newUserGroupCode = _fingerprintModelInternal.TblUserGroups.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text).UserGroupId;
                        // Moving to another group replaces the user's mask with that group's mask,
                        // encrypted with the account id; staying in the same group keeps any
                        // per-user mask.
                        if (uc.UserGroupCode != newUserGroupCode)
                        {
                            uc.UserGroupCode = newUserGroupCode;
                            string tempUserGRoupPermission =
                                _fingerprintModelInternal.TblUserGroups.Where(
                                    item => item.UserGroupId == uc.UserGroupCode).First().GroupPermission.Decrypt(
                                        _tempUserAccount.UserGroupCode.ToString());
                            uc.UserPermission =
                                tempUserGRoupPermission.Encrypt(uc.UserAccountId.ToString());
                        }
                        // An empty password box leaves the stored password unchanged; otherwise it
                        // is re-encoded as in AddUser.
                        if (!String.IsNullOrEmpty(passwordTextBox.Text))
                        {
                            string passEnc1 = passwordTextBox.Text.Encrypt1();
                            string passEncPass = passEnc1 + "*" + passwordTextBox.Text.Encrypt(passEnc1);
                            uc.Password = passEncPass;
                        }
                        _fingerprintModelInternal.SaveChanges();
                    }
                    FillUsersDataGridViewer();
                    SetControlsPermissions(FormStatus.ViewUsers);
                    errorProvider2.Clear();
                }
                catch
                {
                    // Any failure shows a short message; the method still returns true, so the
                    // completion message follows.
                    MessageBox.Show("error");
                }
                return true;
            }
            return false;

        }

        /// <summary>
        ///     Add a new group of users.
        /// </summary>
        private bool AddGroup()
        {
            try
            {
                // Group names must be unique across all stored groups, compared after trimming.
                if (
                    _fingerprintModelInternal.TblUserGroups.
                        FirstOrDefault(u => u.UserGroupName == newGroupNameTextBox.Text.Trim()) != null)
                {
                    errorProvider2.SetError(newGroupNameTextBox, MainResource.DuplicateGroup);
                    newGroupNameTextBox.Focus();
                    return false;
                }
                // The new id and code are one more than those of the last group in _tblUserGroups,
                // taken in the order the context returned them. With an empty cache the index is
                // -1 and the exception goes to the general catch.
                tblUserGroup tug = new tblUserGroup
                {
                    UserGroupCode = _tblUserGroups[_tblUserGroups.Count - 1].UserGroupCode + 1,
                    UserGroupId = _tblUserGroups[_tblUserGroups.Count - 1].UserGroupId + 1,
                    UserGroupName = newGroupNameTextBox.Text.Trim(),
                    ShobeCode = 0,
                    GroupPermission = string.Empty
                };
                _fingerprintModelInternal.TblUserGroups.Add(tug);
                _fingerprintModelInternal.SaveChanges();

                tblUserGroup tugt =
                    _fingerprintModelInternal.TblUserGroups.Where(q => q.UserGroupName == tug.UserGroupName).FirstOrDefault();
                if (tugt != null)
                {
                    // Saved a second time with the mask "0", no bits, encrypted with the stored id
                    // as key; looked up by name because the name was checked unique.
                    tugt.GroupPermission = "0".Encrypt(tugt.UserGroupId.ToString());
                    _fingerprintModelInternal.SaveChanges();
                }
            }
            catch(System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                // Validation errors are only traced per property and message; nothing is shown to
                // the user.
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Trace.TraceInformation("Property: {0} Error: {1}",
                                                validationError.PropertyName,
                                                validationError.ErrorMessage);
                    }
                }
            
            }
            catch (Exception ex)
            {
                MessageBox.Show("can not connect DB");
                MessageBox.Show(ex.ToString());
            }

            // Reloading and returning to ViewGroups happen after success and after either caught
            // exception.
            FillGroupsDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
            return true;
        }

        /// <summary>
        ///     Edit a group from users groups.
        /// </summary>
        private bool EditGroup()
        {
            try
            {
                // Looks for any group already using the typed name.
                tblUserGroup tug =
                    _fingerprintModelInternal.TblUserGroups.
                        FirstOrDefault(u => u.UserGroupName == newGroupNameTextBox.Text.Trim());
                if (tug != null)
                {
                    // Another group with that name is a duplicate; the same group means the name
                    // is unchanged and nothing is saved.
                    if (tug.UserGroupId != (int)groupsDataGridViewer.SelectedRows[0].Cells[0].Value)
                    {
                        errorProvider2.SetError(newGroupNameTextBox, MainResource.DuplicateGroup);
                        newGroupNameTextBox.Focus();
                        return false;
                    }
                }
                else
                {
                    // The id from cell 0 of the selected row picks the group to rename.
                    int tempno = (int)groupsDataGridViewer.SelectedRows[0].Cells[0].Value;
                    tug = _fingerprintModelInternal.TblUserGroups.FirstOrDefault(u => u.UserGroupId == tempno);
                    tug.UserGroupName = newGroupNameTextBox.Text.Trim();
                    _fingerprintModelInternal.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("can not connect DB");
                MessageBox.Show(ex.ToString());
            }

            FillGroupsDataGridViewer();
            // Users are reloaded too because the users grid shows group names.
            FillUsersDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
            return true;
        }

        /// <summary>
        ///     Edit current permission.
        /// </summary>
        private bool editPermission()
        {
            // ORs the bit values of all checked rows: with rows of value 1 and 4 checked the mask
            // is 5. Every row's cell 1 must hold a bool, as it does after
            // FillUserOrGroupPermissionCollumn has filled the grid.
            ulong permission = 0;
            for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
            {
                if ((bool)permissionsDataGridView.Rows[i].Cells[1].Value)
                {
                    permission |= (ulong)permissionsDataGridView.Rows[i].Cells[3].Value;
                }
            }

            // _formPermissionmode records whether a group or a user was last selected in the short
            // grids.
            switch (_formPermissionmode)
            {
                case Permissionmode.GroupPermission:
                    int tempGroupId = (int)groupsShortDataGridView.SelectedRows[0].Cells[1].Value;
                    // The group's mask is encrypted with its id as key; it is saved together with
                    // the members' updates below.
                    _fingerprintModelInternal.TblUserGroups.Where(item => item.UserGroupId == tempGroupId).First().GroupPermission =
                        (permission.ToString()).Encrypt(tempGroupId.ToString());
                    try
                    {
                        // Every member of the group gets the same mask, encrypted with its own
                        // account id, so earlier per-user changes are overwritten.
                        foreach (
                            tblUserAccount temp in
                                _fingerprintModelInternal.TblUserAccounts.Where(q => q.UserGroupCode == tempGroupId))
                            temp.UserPermission = permission.ToString().Encrypt(temp.UserAccountId.ToString());
                        _fingerprintModelInternal.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("cant update db");
                        MessageBox.Show(ex.ToString());
                        return false;
                    }

                    break;
                case Permissionmode.UserPermission:
                    int tempUserId = (int)usersShortdataGridView.SelectedRows[0].Cells[1].Value;
                    var tempTblAccount =
                        _fingerprintModelInternal.TblUserAccounts.Where(item => item.UserAccountId == tempUserId).First();
                    ulong groupPermission =
                        ulong.Parse(
                            _fingerprintModelInternal.TblUserGroups.Where(item => item.UserGroupId == tempTblAccount.UserGroupCode).First().GroupPermission.Decrypt(tempTblAccount.UserGroupCode.ToString()));
                    // A user cannot hold bits the group lacks: checked 5 against group mask 4
                    // stores 4.
                    permission = permission & groupPermission;
                    tempTblAccount.UserPermission = permission.ToString().Encrypt(tempUserId.ToString());
                    try
                    {
                        _fingerprintModelInternal.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("cant update db");
                        MessageBox.Show(ex.ToString());
                        return false;
                    }
                    _fingerprintModelInternal.SaveChanges();
                    break;
                case Permissionmode.None:
                    break;
            }
            return true;
        }

        /// <summary>
        ///     click on cancel button.
        /// </summary>
        /// <param name="sender">Cancel click.</param>
        /// <param name="e">Click event.</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Leaving an add or edit state returns to the matching view; in a view state cancel
            // closes the form.
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.AddUser:
                    ClearNewUserPanel();
                    SetControlsPermissions(FormStatus.ViewUsers);
                    SetEditAndDeleteButton(TabType.User);
                    break;
                case FormStatus.EditUser:
                    ClearNewUserPanel();
                    SetControlsPermissions(FormStatus.ViewUsers);
                    SetEditAndDeleteButton(TabType.User);
                    break;
                case FormStatus.ViewUsers:
                case FormStatus.ViewGroups:
                case FormStatus.ViewPermissions:
                    Close();
                    break;
                case FormStatus.AddGroup:
                    ClearNewGroupPanel();
                    SetControlsPermissions(FormStatus.ViewGroups);
                    break;
                case FormStatus.EditGroup:
                    newGroupNameTextBox.Text = String.Empty;
                    SetControlsPermissions(FormStatus.ViewGroups);
                    // A group was selected before editing, so edit and delete are re-enabled
                    // directly.
                    editButton.Enabled = true;
                    deleteButton.Enabled = true;
                    break;
                case FormStatus.EditPermissions:
                    // Reloads the selected entity's masks from the context, dropping the unsaved
                    // checkboxes; a selected group is preferred over a user.
                    FillUserOrGroupPermissionCollumn(groupsShortDataGridView.SelectedRows.Count > 0
                                                         ? Permissionmode.GroupPermission
                                                         : Permissionmode.UserPermission);
                    SetControlsPermissions(FormStatus.ViewPermissions);
                    break;
            }
            // No state reached from cancel has anything to accept.
            acceptButton.Enabled = false;
        }

        /// <summary>
        ///     Load form permissions and datas.
        /// </summary>
        /// <param name="sender">Formload</param>
        /// <param name="e">Load event.</param>
        private void UserPermissionFormLoad(object sender, EventArgs e)
        {
            // Caches and the context must exist before any fill; groups are filled before users
            // because the users grid takes group names from _tblUserGroups.
            _tblUserAccounts = new List<tblUserAccount>();
            _tblDeletedUserAccounts = new List<tblUserAccount>();
            _tblUserGroups = new List<tblUserGroup>();
            _tblDeletedUserGroups = new List<tblUserGroup>();
            _currentUserPermissions = new List<int>();
            // One context serves the whole life of the form and is disposed on closing.
            _fingerprintModelInternal = ConnectionClass.CreateDataModel();
            FillGroupsDataGridViewer();
            FillUsersDataGridViewer();
            FillPermissionDataGridViewer();
            FetchUserPermission();
            acceptButton.Enabled = false;
            // Starts on the users tab, and the state is set to ViewUsers explicitly so the buttons
            // behave as on that tab.
            userAndPermisionTabControl.SelectedIndex = 2;
            _userAndPermissionFormStatus = FormStatus.ViewUsers;
            // Makes only the checkbox column of the permissions grid editable.
            permissionsDataGridView.ReadOnly = false;
            permissionsDataGridView.Columns[0].ReadOnly = true;
            permissionsDataGridView.Columns[1].ReadOnly = false;
        }

        /// <summary>
        ///     Closing form.
        /// </summary>
        /// <param name="sender">Form.</param>
        /// <param name="e">Closing</param>
        private void User_PermissionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the context created on load.
            _fingerprintModelInternal.Dispose();
        }

        /// <summary>
        ///     CurrentChange Event started in controller.
        /// </summary>
        /// <param name="sender">Controller.</param>
        /// <param name="e">Event.</param>
        private void userAndPermisionTabControl_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Ignored while code elsewhere changes tabs or refills grids.
            if (!_enablehandlers) return;
            // Leaving tab 0 with unsaved permission edits asks whether to save: No drops them, Yes
            // saves and keeps the chosen tab, Cancel returns to tab 0 and stays in
            // EditPermissions.
            if (_userAndPermissionFormStatus == FormStatus.EditPermissions && userAndPermisionTabControl.SelectedIndex != 0)
            {
                DialogResult tempDialogResult = BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges, "save", MessageBoxButtons.YesNoCancel);
                switch (tempDialogResult)
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // The chosen index is kept and restored around the save.
                        int selectedTab = userAndPermisionTabControl.SelectedIndex;
                        editPermission();
                        userAndPermisionTabControl.SelectedIndex = selectedTab;
                        break;
                    case DialogResult.Cancel:
                        // Handlers are off while switching back so this handler does not run again
                        // for that change.
                        _enablehandlers = false;
                        userAndPermisionTabControl.SelectedIndex = 0;
                        SetControlsPermissions(FormStatus.EditPermissions);
                        _enablehandlers = true;
                        return;
                }
            }
            // Handlers stay off while the chosen tab is set up, because SetControlsPermissions
            // sets SelectedIndex and the short grids' selection changes would otherwise reload
            // permissions.
            _enablehandlers = false;
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 0:
                    // Permissions sheet
                    userAndPermisionTabControl.Height = 480;
                    SetControlsPermissions(FormStatus.ViewPermissions);
                    FillGroupsShortDataGridViewer();
                    FillUsersShortDataGridViewer();
                    // Group mode is loaded first, for the group that FillGroupsShortDataGridViewer
                    // selected.
                    FillUserOrGroupPermissionCollumn(Permissionmode.GroupPermission);
                    break;
                case 1:
                    // Group sheet
                    SetControlsPermissions(FormStatus.ViewGroups);
                    SetEditAndDeleteButton(TabType.Group);
                    userAndPermisionTabControl.Height = 349;
                    break;
                case 2:
                    //User sheet
                    SetControlsPermissions(FormStatus.ViewUsers);
                    SetEditAndDeleteButton(TabType.User);
                    userAndPermisionTabControl.Height = 349;
                    break;
            }
            _enablehandlers = true;
        }

        /// <summary>
        ///     Changing users datagridviewSelection.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void usersDataGridViewer_SelectionChanged(object sender, EventArgs e)
        {
            SetEditAndDeleteButton(TabType.User);
        }

        /// <summary>
        ///     Changing groups datagridviewSelection.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void groupsDataGridViewer_SelectionChanged(object sender, EventArgs e)
        {
            // Only reacts on the groups tab, so rebinding that grid from elsewhere does not change
            // the buttons of another tab.
            if (userAndPermisionTabControl.SelectedIndex == 1)
            {
                SetEditAndDeleteButton(TabType.Group);
            }
        }

        /// <summary>
        ///     Password change in new user.
        /// </summary>
        /// <param name="sender">Text box.</param>
        /// <param name="e">Event.</param>
        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            // Typing a password in edit mode enables the confirm box, after which
            // CheckUserDataValid requires both to match and rejects an empty password.
            if (!String.IsNullOrEmpty(passwordTextBox.Text) && !confirmPasswordTextBox.Enabled)
            {
                confirmPasswordTextBox.Enabled = true;
            }
        }

        /// <summary>
        ///     Changing color of empty password.
        /// </summary>
        /// <param name="sender">Password box.</param>
        /// <param name="e">OnEnterEvent.</param>
        private void passwordTextBox_Enter(object sender, EventArgs e)
        {
            // Undoes the grey set by editButton_Click.
            passwordTextBox.BackColor = Color.White;
        }

        /// <summary>
        ///     Changing groupDatagridview selection.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void groupsShortDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Skipped during programmatic changes; otherwise lists the group's users, shows its
            // masks and records group mode.
            if (!_enablehandlers) return;
            _enablehandlers = false;
            FillUsersShortDataGridViewer();
            FillUserOrGroupPermissionCollumn(Permissionmode.GroupPermission);
            _formPermissionmode = Permissionmode.GroupPermission;
            _enablehandlers = true;

        }

        /// <summary>
        ///     Changing userDatagridview selection.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void usersShortdataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // A selection cleared to nothing is ignored, which FillUsersShortDataGridViewer relies
            // on when it deselects the first row.
            if (!_enablehandlers || usersShortdataGridView.SelectedRows.Count == 0) return;
            _enablehandlers = false;
            FillUserOrGroupPermissionCollumn(Permissionmode.UserPermission);
            _formPermissionmode = Permissionmode.UserPermission;
            // Deselecting the group makes the user the only selected entity; with handlers off
            // this does not reload group permissions.
            if (groupsShortDataGridView.SelectedRows.Count > 0)
                groupsShortDataGridView.SelectedRows[0].Selected = false;
            _enablehandlers = true;
        }

        /// <summary>
        ///     Changing permissionTypeDataGridView.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void permissionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler unsubscribes itself while it runs and subscribes again at the end.
            permissionTypeComboBox.SelectedIndexChanged -= permissionTypeComboBox_SelectedIndexChanged;

            // Index 0 shows every row; another index shows only rows whose group code in cell 2
            // equals that index, so group 1 rows appear for index 1.
            if (permissionTypeComboBox.SelectedIndex == 0)
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    permissionsDataGridView.Rows[i].Visible =
                        true;
                }
            }
            else
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    permissionsDataGridView.Rows[i].Visible =
                        (int)permissionsDataGridView.Rows[i].Cells[2].Value ==
                        permissionTypeComboBox.SelectedIndex;
                }
            permissionsDataGridView.Refresh();
            permissionTypeComboBox.SelectedIndexChanged += permissionTypeComboBox_SelectedIndexChanged;
        }

        /// <summary>
        ///     Changing checkbox in Permissions.
        /// </summary>
        /// <param name="sender">Datagridview.</param>
        /// <param name="e">Event</param>
        private void PermissionsDataGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Commits the clicked checkbox so cell 1 holds the new value; exceptions are
                // ignored.
                permissionsDataGridView.EndEdit();
            }
            catch
            {
            }
            // Nothing happens once already editing or while the grid is being filled.
            if (_userAndPermissionFormStatus == FormStatus.EditPermissions || !_permissionChanged) return;
            Application.DoEvents();
            permissionsDataGridView.Refresh();
            // Header clicks have row index -1.
            if (e.RowIndex < 0) return;

            // Editing starts only when the main user's mask has its highest bit set (1 shifted
            // left by 63), the click is in the checkbox column and the new value differs from the
            // loaded one in cell 4; unchecking a loaded true gives false != true.
            if ((CL_Variable.MainUser.UserPermission & (ulong)1 << 63) != 0 &&
                e.ColumnIndex == 1 &&
                (bool)permissionsDataGridView.Rows[e.RowIndex].Cells[1].Value !=
                (bool)permissionsDataGridView.Rows[e.RowIndex].Cells[4].Value)
                SetControlsPermissions(FormStatus.EditPermissions);
        }

        /// <summary>
        /// Sorts the groups grid by id for column 0 and by name for column 1, toggling direction
        /// with one flag shared by both columns: starting empty, the first click sorts descending
        /// and the next ascending. The sorted lists hold all groups, without the positive-id filter
        /// used by FillGroupsDataGridViewer.
        /// </summary>
        private void GroupsDataGridViewerColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (_isDesc == "desc")
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.TblUserGroups.OrderBy(item => item.UserGroupId).ToList();
                    _isDesc = "asc";
                }
                else
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.TblUserGroups.OrderByDescending(g => g.UserGroupId).ToList();
                    _isDesc = "desc";
                }
            }
            if (e.ColumnIndex == 1)
            {
                if (_isDesc == "desc")
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.TblUserGroups.OrderBy(item => item.UserGroupName).ToList();
                    _isDesc = "asc";
                }
                else
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.TblUserGroups.OrderByDescending(g => g.UserGroupName).ToList();
                    _isDesc = "desc";
                }
            }
        }
    }
}

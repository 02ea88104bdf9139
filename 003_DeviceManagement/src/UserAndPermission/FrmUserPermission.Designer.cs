using System;
using System.Windows.Forms;
using DeviceManagement.UserAndPermission.Enums;
using DeviceManagement.Properties;

namespace DeviceManagement.UserAndPermission
{
    partial class FrmUserPermission 
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUserPermission));
            this.cnmRefresh = new System.Windows.Forms.ContextMenu();
            this.mnuItemRefresh = new System.Windows.Forms.MenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.newButton = new System.Windows.Forms.Button();
            this.userAndPermisionTabControl = new System.Windows.Forms.TabControl();
            this.permisionsTabPage = new System.Windows.Forms.TabPage();
            this.permissionsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.showEntitiesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.usersShortdataGridView = new System.Windows.Forms.DataGridView();
            this.userNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupsShortDataGridView = new System.Windows.Forms.DataGridView();
            this.groupNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.permissionsGroupBox = new System.Windows.Forms.GroupBox();
            this.permissionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.permissionsDataGridView = new System.Windows.Forms.DataGridView();
            this.operation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.permission = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MethodGroupCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MethodCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oldPermission = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupsTabPage = new System.Windows.Forms.TabPage();
            this.groupsDataGridViewer = new System.Windows.Forms.DataGridView();
            this.GroupID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupName1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.usersTabPage = new System.Windows.Forms.TabPage();
            this.usersDataGridViewer = new System.Windows.Forms.DataGridView();
            this.userAccountId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addUserPanel = new System.Windows.Forms.Panel();
            this.addUserTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lastNameTextBox = new System.Windows.Forms.TextBox();
            this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.firstNameTextBox = new System.Windows.Forms.TextBox();
            this.confirmPasswordLabel = new System.Windows.Forms.Label();
            this.genderLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.firstNameLabel = new System.Windows.Forms.Label();
            this.lastNameLabel = new System.Windows.Forms.Label();
            this.groupNameLabel = new System.Windows.Forms.Label();
            this.userNameLable = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.groupNameComboBox = new System.Windows.Forms.ComboBox();
            this.statusCheckBox = new System.Windows.Forms.CheckBox();
            this.GenderComboBox = new System.Windows.Forms.ComboBox();
            this.addGroupPanel = new System.Windows.Forms.Panel();
            this.addNewGroupTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.newGroupNameLabel = new System.Windows.Forms.Label();
            this.newGroupNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.formTimer = new System.Windows.Forms.Timer(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.cnm = new System.Windows.Forms.ContextMenu();
            this.personBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.MainPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.userAndPermisionTabControl.SuspendLayout();
            this.permisionsTabPage.SuspendLayout();
            this.permissionsTableLayoutPanel.SuspendLayout();
            this.showEntitiesTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.usersShortdataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupsShortDataGridView)).BeginInit();
            this.permissionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsDataGridView)).BeginInit();
            this.groupsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupsDataGridViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupsBindingSource)).BeginInit();
            this.usersTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.usersDataGridViewer)).BeginInit();
            this.addUserPanel.SuspendLayout();
            this.addUserTableLayoutPanel.SuspendLayout();
            this.addGroupPanel.SuspendLayout();
            this.addNewGroupTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource1)).BeginInit();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cnmRefresh
            // 
            this.cnmRefresh.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItemRefresh});
            // 
            // mnuItemRefresh
            // 
            this.mnuItemRefresh.Index = 0;
            resources.ApplyResources(this.mnuItemRefresh, "mnuItemRefresh");
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // errorProvider2
            // 
            this.errorProvider2.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider2.ContainerControl = this;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.cancelButton, 5, 1);
            this.tableLayoutPanel3.Controls.Add(this.acceptButton, 4, 1);
            this.tableLayoutPanel3.Controls.Add(this.deleteButton, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.editButton, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.newButton, 1, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // cancelButton
            // 
            this.cancelButton.Image = global::DeviceManagement.Properties.Resources.close36x361;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Image = global::DeviceManagement.Properties.Resources.accept36x361;
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::DeviceManagement.Properties.Resources.remove36x361;
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // editButton
            // 
            this.editButton.Image = global::DeviceManagement.Properties.Resources.configure36x361;
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // newButton
            // 
            this.newButton.Image = global::DeviceManagement.Properties.Resources.add36x361;
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.Name = "newButton";
            this.newButton.UseVisualStyleBackColor = true;
            this.newButton.Click += new System.EventHandler(this.newButton_Click);
            // 
            // userAndPermisionTabControl
            // 
            this.userAndPermisionTabControl.Controls.Add(this.permisionsTabPage);
            this.userAndPermisionTabControl.Controls.Add(this.groupsTabPage);
            this.userAndPermisionTabControl.Controls.Add(this.usersTabPage);
            resources.ApplyResources(this.userAndPermisionTabControl, "userAndPermisionTabControl");
            this.userAndPermisionTabControl.Name = "userAndPermisionTabControl";
            this.userAndPermisionTabControl.SelectedIndex = 0;
            this.userAndPermisionTabControl.SelectedIndexChanged += new System.EventHandler(this.userAndPermisionTabControl_SelectedIndexChanged);
            // 
            // permisionsTabPage
            // 
            this.permisionsTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.permisionsTabPage.Controls.Add(this.permissionsTableLayoutPanel);
            resources.ApplyResources(this.permisionsTabPage, "permisionsTabPage");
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
            this.usersShortdataGridView.AllowUserToAddRows = false;
            this.usersShortdataGridView.AllowUserToDeleteRows = false;
            this.usersShortdataGridView.AllowUserToResizeColumns = false;
            this.usersShortdataGridView.AllowUserToResizeRows = false;
            this.usersShortdataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.usersShortdataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.usersShortdataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.userNameColumn,
            this.userId});
            resources.ApplyResources(this.usersShortdataGridView, "usersShortdataGridView");
            this.usersShortdataGridView.MultiSelect = false;
            this.usersShortdataGridView.Name = "usersShortdataGridView";
            this.usersShortdataGridView.ReadOnly = true;
            this.usersShortdataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.usersShortdataGridView.SelectionChanged += new System.EventHandler(this.usersShortdataGridView_SelectionChanged);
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
            this.groupsShortDataGridView.AllowUserToAddRows = false;
            this.groupsShortDataGridView.AllowUserToDeleteRows = false;
            this.groupsShortDataGridView.AllowUserToResizeColumns = false;
            this.groupsShortDataGridView.AllowUserToResizeRows = false;
            this.groupsShortDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.groupsShortDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.groupsShortDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.groupNameColumn,
            this.groupcode});
            resources.ApplyResources(this.groupsShortDataGridView, "groupsShortDataGridView");
            this.groupsShortDataGridView.MultiSelect = false;
            this.groupsShortDataGridView.Name = "groupsShortDataGridView";
            this.groupsShortDataGridView.ReadOnly = true;
            this.groupsShortDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.groupsShortDataGridView.SelectionChanged += new System.EventHandler(this.groupsShortDataGridView_SelectionChanged);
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
            this.permissionsGroupBox.Controls.Add(this.permissionTypeComboBox);
            this.permissionsGroupBox.Controls.Add(this.label5);
            this.permissionsGroupBox.Controls.Add(this.permissionsDataGridView);
            resources.ApplyResources(this.permissionsGroupBox, "permissionsGroupBox");
            this.permissionsGroupBox.Name = "permissionsGroupBox";
            this.permissionsGroupBox.TabStop = false;
            // 
            // permissionTypeComboBox
            // 
            this.permissionTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.permissionTypeComboBox, "permissionTypeComboBox");
            this.permissionTypeComboBox.Name = "permissionTypeComboBox";
            this.permissionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.permissionTypeComboBox_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // permissionsDataGridView
            // 
            this.permissionsDataGridView.AllowUserToAddRows = false;
            this.permissionsDataGridView.AllowUserToDeleteRows = false;
            this.permissionsDataGridView.AllowUserToResizeColumns = false;
            this.permissionsDataGridView.AllowUserToResizeRows = false;
            this.permissionsDataGridView.BackgroundColor = System.Drawing.SystemColors.ActiveBorder;
            this.permissionsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.permissionsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.permissionsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.operation,
            this.permission,
            this.MethodGroupCode,
            this.MethodCode,
            this.oldPermission});
            resources.ApplyResources(this.permissionsDataGridView, "permissionsDataGridView");
            this.permissionsDataGridView.Name = "permissionsDataGridView";
            this.permissionsDataGridView.ReadOnly = true;
            this.permissionsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.permissionsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PermissionsDataGridViewCellContentClick);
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
            this.permission.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.permission.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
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
            this.oldPermission.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.oldPermission.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // groupsTabPage
            // 
            this.groupsTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.groupsTabPage.Controls.Add(this.groupsDataGridViewer);
            resources.ApplyResources(this.groupsTabPage, "groupsTabPage");
            this.groupsTabPage.Name = "groupsTabPage";
            // 
            // groupsDataGridViewer
            // 
            this.groupsDataGridViewer.AllowUserToAddRows = false;
            this.groupsDataGridViewer.AllowUserToDeleteRows = false;
            this.groupsDataGridViewer.AllowUserToOrderColumns = true;
            this.groupsDataGridViewer.AllowUserToResizeColumns = false;
            this.groupsDataGridViewer.AllowUserToResizeRows = false;
            this.groupsDataGridViewer.AutoGenerateColumns = false;
            this.groupsDataGridViewer.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.groupsDataGridViewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.groupsDataGridViewer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GroupID,
            this.GroupName1});
            this.groupsDataGridViewer.DataSource = this.GroupsBindingSource;
            resources.ApplyResources(this.groupsDataGridViewer, "groupsDataGridViewer");
            this.groupsDataGridViewer.Name = "groupsDataGridViewer";
            this.groupsDataGridViewer.ReadOnly = true;
            this.groupsDataGridViewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.groupsDataGridViewer.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GroupsDataGridViewerColumnHeaderMouseClick);
            this.groupsDataGridViewer.SelectionChanged += new System.EventHandler(this.groupsDataGridViewer_SelectionChanged);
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
            this.usersTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.usersTabPage.Controls.Add(this.usersDataGridViewer);
            resources.ApplyResources(this.usersTabPage, "usersTabPage");
            this.usersTabPage.Name = "usersTabPage";
            // 
            // usersDataGridViewer
            // 
            this.usersDataGridViewer.AllowUserToAddRows = false;
            this.usersDataGridViewer.AllowUserToDeleteRows = false;
            this.usersDataGridViewer.AllowUserToResizeColumns = false;
            this.usersDataGridViewer.AllowUserToResizeRows = false;
            this.usersDataGridViewer.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.usersDataGridViewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.usersDataGridViewer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.userAccountId,
            this.groupName,
            this.userName,
            this.name,
            this.lastName,
            this.status});
            resources.ApplyResources(this.usersDataGridViewer, "usersDataGridViewer");
            this.usersDataGridViewer.Name = "usersDataGridViewer";
            this.usersDataGridViewer.ReadOnly = true;
            this.usersDataGridViewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.usersDataGridViewer.SelectionChanged += new System.EventHandler(this.usersDataGridViewer_SelectionChanged);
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
            // addUserPanel
            // 
            this.addUserPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.addUserPanel.Controls.Add(this.addUserTableLayoutPanel);
            resources.ApplyResources(this.addUserPanel, "addUserPanel");
            this.addUserPanel.Name = "addUserPanel";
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
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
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
            this.groupNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            // addGroupPanel
            // 
            this.addGroupPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.addGroupPanel.Controls.Add(this.addNewGroupTableLayoutPanel);
            resources.ApplyResources(this.addGroupPanel, "addGroupPanel");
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // formTimer
            // 
            this.formTimer.Interval = 50;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 5;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            // 
            // cnm
            // 
            this.cnm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem6});
            // 
            // MainPanel
            // 
            this.MainPanel.Controls.Add(this.addUserPanel);
            this.MainPanel.Controls.Add(this.tableLayoutPanel3);
            this.MainPanel.Controls.Add(this.userAndPermisionTabControl);
            this.MainPanel.Controls.Add(this.addGroupPanel);
            this.MainPanel.Controls.Add(this.label1);
            this.MainPanel.Controls.Add(this.label2);
            resources.ApplyResources(this.MainPanel, "MainPanel");
            this.MainPanel.Name = "MainPanel";
            // 
            // FrmUserPermission
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.MainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmUserPermission";
            this.Tag = "A";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.User_PermissionForm_FormClosing);
            this.Load += new System.EventHandler(this.UserPermissionFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.userAndPermisionTabControl.ResumeLayout(false);
            this.permisionsTabPage.ResumeLayout(false);
            this.permissionsTableLayoutPanel.ResumeLayout(false);
            this.showEntitiesTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.usersShortdataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupsShortDataGridView)).EndInit();
            this.permissionsGroupBox.ResumeLayout(false);
            this.permissionsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsDataGridView)).EndInit();
            this.groupsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupsDataGridViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GroupsBindingSource)).EndInit();
            this.usersTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.usersDataGridViewer)).EndInit();
            this.addUserPanel.ResumeLayout(false);
            this.addUserTableLayoutPanel.ResumeLayout(false);
            this.addUserTableLayoutPanel.PerformLayout();
            this.addGroupPanel.ResumeLayout(false);
            this.addNewGroupTableLayoutPanel.ResumeLayout(false);
            this.addNewGroupTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource1)).EndInit();
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.ResumeLayout(false);
        }


        #endregion

        private bool _enablehandlers = true;
        private FrmGenMessage _baseGenMsg;
        private FormStatus _userAndPermissionFormStatus = FormStatus.Unknown;
        private Permissionmode _formPermissionmode = Permissionmode.GroupPermission;
        private string _isDesc = string.Empty;

        #region CTOR
        public FrmUserPermission()
        {
            InitializeComponent();
        }
        private ContextMenu cnmRefresh;
        private MenuItem mnuItemRefresh;
        private Label label4;
        private Label label9;
        private Label label3;
        private ErrorProvider errorProvider2;
        private TableLayoutPanel tableLayoutPanel3;
        private Button cancelButton;
        private Button acceptButton;
        private Button deleteButton;
        private Button editButton;
        private Button newButton;
        private Timer formTimer;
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
        private DataGridView usersDataGridViewer;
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
        private Label label2;
        private BindingSource personBindingSource1;
        private BindingSource fingerPrintDBDataSetBindingSource;
        private TableLayoutPanel showEntitiesTableLayoutPanel;
        private DataGridView usersShortdataGridView;
        private DataGridView groupsShortDataGridView;
        private DataGridViewTextBoxColumn groupNameColumn;
        private DataGridViewTextBoxColumn groupcode;
        private GroupBox permissionsGroupBox;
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
        private DataGridViewTextBoxColumn userAccountId;
        private DataGridViewTextBoxColumn groupName;
        private DataGridViewTextBoxColumn userName;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn lastName;
        private DataGridViewTextBoxColumn status;
        private DataGridViewTextBoxColumn GroupID;
        private DataGridViewTextBoxColumn GroupName1;
        private Panel MainPanel;

        #endregion

    }
}

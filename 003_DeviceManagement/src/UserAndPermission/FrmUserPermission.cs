/*
 * Manages user accounts, user groups and permission masks in a three-tab form, using one database
 * context that is created on load and disposed on close. SetControlsPermissions records the
 * current mode, such as viewing, adding or editing users, groups or permissions, and the accept
 * and cancel buttons act on that mode. A permission set is a 64-bit mask, stored encrypted as
 * decimal text keyed by the owning group or user id. The permission grid has one row per enum
 * value holding its bit and byte group, and on save the checked rows are OR-ed back into a mask.
 * The _enablehandlers flag keeps the tab and selection handlers from running while grids are
 * refilled in code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DeviceManagement.Classes;

using DeviceManagement.UserAndPermission.Utility;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.Models;
using Message = System.Windows.Forms.Message;
using DeviceManagement.UserAndPermission.Enums;
using DeviceManagement.UserAndPermission.Variables;
using DeviceManagement.MessageBoxes;
using System.Data.Entity.Validation;
using System.Diagnostics;
using Suprema;

namespace DeviceManagement.UserAndPermission
{
    public partial class FrmUserPermission : Form
    {
        #region FIELD
        /// <summary>
        /// Users as last read by FillUsersDataGridViewer. The duplicate-name checks, the group
        /// membership test and the short users grid all read this list rather than querying the
        /// context again.
        /// </summary>
        List<User> _tblUserAccounts;
        /// <summary>
        /// Collects the users that DeleteUsers removes from the context.
        /// </summary>
        List<User> _tblDeletedUserAccounts;
        /// <summary>
        /// Every group in the context, including those with UserGroupId of zero or below that the
        /// groups grid hides. AddGroup derives the next id and code from its last element.
        /// </summary>
        List<UserGroup> _tblUserGroups;
        /// <summary>
        /// Collects the groups that DeleteGroups removes from the context.
        /// </summary>
        List<UserGroup> _tblDeletedUserGroups;
        /// <summary>
        /// The account being edited: LoadData sets it, EditUser uses its id to find the row to
        /// update, and the "existing user" check lets a user keep its own name.
        /// </summary>
        User _tempUserAccount;

        /// <summary>
        /// The single context used for all reads and saves. UserPermissionFormLoad creates it and
        /// the FormClosing handler disposes it, so nothing may use it after the form closes.
        /// </summary>
        FingFaceContext _fingerprintModelInternal;

        List<int> _currentUserPermissions;
        /// <summary>
        /// False while FillUserOrGroupPermissionCollumn writes checkbox values, so
        /// PermissionsDataGridViewCellContentClick does not read those writes as user edits.
        /// </summary>
        bool _permissionChanged;

        /// <summary>
        /// Each mask selects one byte of a permission value. FillPermissionDataGridViewer tests
        /// them in order and gives a row the index 1 to 5 of the first mask that overlaps its bit,
        /// or 0 if none does.
        /// </summary>
        private const ulong FirstGroupMask = 0xFF00000000000000UL;
        private const ulong SecondGroupMask = 0x0000FF0000000000UL;
        private const ulong ThirdGroupMask = 0x00000000FF000000UL;
        private const ulong FourthGroupMask = 0x000000000000FF00UL;
        private const ulong FifthGroupMask = 0x00000000000000FFUL;
       
        #endregion

        #region METHOD

        #region Common Method
        /// <summary>
        /// Shows the new, edit and delete buttons only when the main user holds both EditAccess and
        /// the matching user permission. Visibility is separate from the Enabled state that
        /// SetEditAndDeleteButton and SetControlsPermissions change later.
        /// </summary>
        private void FetchUserPermission()
        {
            bool isValidUser = PermissionClass.IsValidUser(PermissionsEnum.EditAccess);
            ulong userPermision = CL_Variable.MainUser.UserPermission;

            //Users
            newButton.Visible = PermissionClass.IsValidUser(PermissionsEnum.AddUsers) & isValidUser;
            editButton.Visible = PermissionClass.IsValidUser(PermissionsEnum.EditUsers) & isValidUser;
            deleteButton.Visible = PermissionClass.IsValidUser(PermissionsEnum.DeleteUsers) & isValidUser;

        }
        /// <summary>
        /// Rebuilds the users grid and _tblUserAccounts from the context. The grid columns are
        /// account id, group name, user name, first name, last name and status.
        /// </summary>
        private void FillUsersDataGridViewer()
        {
            usersDataGridViewer.Rows.Clear();
            _tblUserAccounts.Clear();

            foreach (User tblua in _fingerprintModelInternal.Users)
            {
                _tblUserAccounts.Add(tblua);
                // Names are stored as "First - Last" by AddUser and EditUser. For example, "Ann -
                // Lee" splits into "Ann " and " Lee", with the spaces kept. A name with no dash,
                // or with more than one dash, falls to the else branch and its first piece is
                // shown as the last name.
                string[] fullname = tblua.Name.Split('-');
                // Looks up the display name of the group whose UserGroupId equals the user's
                // UserGroupCode.
                string groupname = _fingerprintModelInternal.UserGroup.FirstOrDefault(g => g.UserGroupCode == tblua.UserGroupCode).UserGroupName;
                string name = string.Empty;
                string lastname;
                if (fullname.Length == 2)
                {
                    name = fullname[0];
                    lastname = fullname[1];
                }
                else
                {
                    lastname = fullname[0];
                }

                usersDataGridViewer.Rows.Add(tblua.UserAccountId, groupname, tblua.UserName, name, lastname, tblua.Status);
            }
        }
        /// <summary>
        /// Rebinds the groups grid and the group combo box to the groups with a positive id, then
        /// reloads _tblUserGroups with every group.
        /// </summary>
        private void FillGroupsDataGridViewer()
        {
            _tblUserGroups.Clear();
            List<UserGroup> fullGroups = (from gp in _fingerprintModelInternal.UserGroup
                                          where gp.UserGroupId > 0
                                          select gp).ToList();
            // The grid is unbound while the list changes: Mono's grid throws when a shorter list
            // replaces the one its current row is in.
            groupsDataGridViewer.DataSource = null;
            GroupsBindingSource.DataSource = fullGroups;
            groupsDataGridViewer.DataSource = GroupsBindingSource;

            // Both headers and property names are set again after each rebind, so the two columns
            // always show UserGroupId and UserGroupName.
            groupsDataGridViewer.Columns[0].HeaderText = MainResource.GroupId;
            groupsDataGridViewer.Columns[1].HeaderText = MainResource.GroupName;

            groupsDataGridViewer.Columns[0].DataPropertyName = "UserGroupId";
            groupsDataGridViewer.Columns[1].DataPropertyName = "UserGroupName";

            // The combo box shares the filtered list, so a user can only be assigned a group whose
            // id is positive. DisplayMember and ValueMember are both the name, and the validation
            // and save code look groups up by that name.
            groupNameComboBox.DataSource = fullGroups;

            groupNameComboBox.DisplayMember = "UserGroupName";
            groupNameComboBox.ValueMember = "UserGroupName";

            foreach (UserGroup user in _fingerprintModelInternal.UserGroup)
            {
                _tblUserGroups.Add(user);
            }
        }
        /// <summary>
        /// Lists the members of the single selected group in the short users grid. Cell 1 of the
        /// group row holds the UserGroupId, which members carry as their UserGroupCode.
        /// </summary>
        private void FillUsersShortDataGridViewer()
        {
            usersShortdataGridView.Rows.Clear();
            if (groupsShortDataGridView.SelectedRows.Count != 1)
                return;
            foreach (User tblua in _tblUserAccounts.Where(item => item.UserGroupCode == (int)groupsShortDataGridView.SelectedRows[0].Cells[1].Value))
            {
                usersShortdataGridView.Rows.Add(tblua.UserName, tblua.UserAccountId);
            }
            usersShortdataGridView.Refresh();
            // The first row is left unselected, so the permission panel stays on the group until
            // someone clicks a user.
            if (usersShortdataGridView.Rows.Count != 0)
                usersShortdataGridView.Rows[0].Selected = false;
        }
        /// <summary>
        /// Fills the short groups grid with the name and id of every group in _tblUserGroups, then
        /// selects the first row.
        /// </summary>
        private void FillGroupsShortDataGridViewer()
        {
            groupsShortDataGridView.Rows.Clear();
            foreach (UserGroup user in _tblUserGroups)
            {
                groupsShortDataGridView.Rows.Add(user.UserGroupName, user.UserGroupId);
            }
            groupsShortDataGridView.Refresh();
            if (groupsShortDataGridView.Rows.Count > 0)
                groupsShortDataGridView.Rows[0].Selected = true;
        }

        #region Permission

        /// <summary>
        /// Builds the permission grid once at load. Each row holds the localized label, an empty
        /// checkbox, the byte-group index and the permission bit, and a second checkbox column
        /// (cell 4) holds the stored value. Handlers are off during the build because setting the
        /// filter combo's index raises its change event.
        /// </summary>
        private void FillPermissionDataGridViewer()
        {
            _enablehandlers = false;
            permissionsDataGridView.Rows.Clear();

            permissionTypeComboBox.Items.Clear();
            // Index 0 is the "show all" entry. Index k then matches the rows whose group index is
            // k in permissionTypeComboBox_SelectedIndexChanged.
            permissionTypeComboBox.Items.Add(" --- ");
            permissionTypeComboBox.SelectedIndex = 0;
            foreach (PermissionGroups permissionGroup in Enum.GetValues(typeof(PermissionGroups)))
            {
                permissionTypeComboBox.Items.Add(MainResource.ResourceManager.GetString(permissionGroup.ToString()));

            }

            // The array is allocated here but nothing in this method reads it.
            int[] selectedIndex =new int[5] ;
            foreach (PermissionsEnum permissionEnum in Enum.GetValues(typeof(PermissionsEnum)))
            {
                int selectedindex = 0;
                // Example: a bit of 0x0000010000000000 misses FirstGroupMask and hits
                // SecondGroupMask, so its row gets group index 2.
                if (((ulong)permissionEnum & FirstGroupMask) != 0)
                    selectedindex = 1;
                else if (((ulong)permissionEnum & SecondGroupMask) != 0)
                    selectedindex = 2;
                else if (((ulong)permissionEnum & ThirdGroupMask) != 0)
                    selectedindex = 3;
                else if (((ulong)permissionEnum & FourthGroupMask) != 0)
                    selectedindex = 4;
                else if (((ulong)permissionEnum & FifthGroupMask) != 0)
                    selectedindex = 5;
                permissionsDataGridView.Rows.Add(MainResource.ResourceManager.GetString(permissionEnum.ToString()), null, selectedindex, (ulong)permissionEnum);
            }
            _enablehandlers = true;
        }
       
      
       /// <summary>
       /// Loads the stored mask of the selected group or user into the checkbox column and copies
       /// each value into cell 4 as the baseline that change detection compares against. The method
       /// first switches to the permissions view state. It returns early, leaving
       /// _permissionChanged false, when nothing is selected in the short grid for the requested
       /// mode.
       /// </summary>
       private void FillUserOrGroupPermissionCollumn(Permissionmode entityMode)
        {
            _permissionChanged = false;
            SetControlsPermissions(FormStatus.ViewPermissions);
            switch (entityMode)
            {
                case Permissionmode.UserPermission:
                    {
                        if (usersShortdataGridView.SelectedRows.Count == 0)
                        {

                            return;
                        }

                        // Any exception raised while entering edit mode is ignored, and the cell
                        // values are written either way.
                        try
                        {
                            permissionsDataGridView.BeginEdit(true);
                        }
                        catch
                        {

                        }


                        // SetReadOnlyRows later searches this caption for "admin" and for the
                        // group or user wording, so the format of the caption matters.
                        permissionsGroupBox.Text = String.Format("{0}{1}{2}", MainResource.permissionGroupBoxText, MainResource.user, usersShortdataGridView.SelectedRows[0].Cells[0].Value);
                        int tempUserId = (int)usersShortdataGridView.SelectedRows[0].Cells[1].Value;
                        User tempTblAccount = _fingerprintModelInternal.Users.First(item => item.UserAccountId == tempUserId);
                        // The stored text is decrypted with the account id as the key and must
                        // parse as a decimal UInt64. An empty or unparsable value makes Parse
                        // throw here.
                        string permission =
                                   CL_Tools.Decrypt(tempTblAccount.UserPermission, tempUserId.ToString());
                        ulong userPermissions = UInt64.Parse(permission);
                        for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                        {
                            // A row is checked when its bit is set in the mask. For example, mask
                            // 5 (binary 101) checks the rows whose bits are 1 and 4.
                            permissionsDataGridView.Rows[i].Cells[1].Value = ((((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & userPermissions) != 0));
                            permissionsDataGridView.Rows[i].Cells[4].Value = ((((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & userPermissions) != 0));
                        }

                        break;
                    }

                case Permissionmode.GroupPermission:
                    {
                        if (groupsShortDataGridView.SelectedRows.Count == 0)
                        {
                            return;
                        }
                        try
                        {
                            permissionsDataGridView.BeginEdit(true);
                        }
                        catch
                        {

                        }



                        permissionsGroupBox.Text = String.Format("{0}{1}{2}", MainResource.permissionGroupBoxText, MainResource.group, groupsShortDataGridView.SelectedRows[0].Cells[0].Value);
                        int tempgroupid = (int)groupsShortDataGridView.SelectedRows[0].Cells[1].Value;
                        // The group mask is decrypted with the group id as the key, which is the
                        // same key AddGroup and editPermission use when they encrypt it.
                        string grouppermision =
                            CL_Tools.Decrypt(
                                _fingerprintModelInternal.UserGroup.First(item => item.UserGroupId == tempgroupid)
                                    .GroupPermission, tempgroupid.ToString());


                        ulong permissionValue = UInt64.Parse(grouppermision);



                        for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                        {
                            permissionsDataGridView.Rows[i].Cells[1].Value = ((((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permissionValue) != 0));
                            permissionsDataGridView.Rows[i].Cells[4].Value = ((((ulong)permissionsDataGridView.Rows[i].Cells[3].Value & permissionValue) != 0)); ;
                        }

                        // Only the group branch explicitly unlocks the checkbox column. The user
                        // branch relies on the setting made at form load.
                        permissionsDataGridView.ReadOnly = false;
                        permissionsDataGridView.Columns[0].ReadOnly = true;
                        permissionsDataGridView.Columns[1].ReadOnly = false;
                        break;
                    }
            }
            // Row locks depend on the caption just set, so they must be applied after the values
            // are written.
            SetReadOnlyRows();
            try
            {
                permissionsDataGridView.EndEdit();
                
            }
            catch
            {
            }
            // From here on, checkbox clicks count as edits.
            _permissionChanged = true;
        }
        /// <summary>
        /// Locks rows in the permission grid based on the caption text. If the caption contains
        /// "admin" or the other literal, every row is greyed and read-only. Otherwise the rows in
        /// byte group 1 are locked for a group, and for a user only when the first listed user is
        /// not "admin". Unlocked rows are reset to white first, so locks from an earlier selection
        /// do not carry over.
        /// </summary>
        private void SetReadOnlyRows()
        {
            bool readOnlyStatus = false;
            Color backColor = Color.White;

            // The caption includes the group or user name, so any name containing "admin", such as
            // "sysadmin", also locks every row.
            if (permissionsGroupBox.Text.ToLower().Contains("admin") || permissionsGroupBox.Text.Contains("مدیر"))
            {
                backColor = Color.FromArgb(223, 225, 232);                
                readOnlyStatus = true;
            }

            for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
            {
                permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = backColor;
                permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnlyStatus;
            }
            if(readOnlyStatus)
                return;

            backColor = Color.FromArgb(223, 225, 232);                
            readOnlyStatus = true;

            // The caption holds the resource word for group or user, so this test works only while
            // that resource text contains one of these two words.
            if (permissionsGroupBox.Text.ToLower().Contains("group") || permissionsGroupBox.Text.ToLower().Contains("گروه"))
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    if ((int)permissionsDataGridView.Rows[i].Cells[2].Value == 1)
                    {
                        permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = backColor;
                        permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnlyStatus;

                    }
                }
            }
            else
            {
                // Reads the first row of the short users grid, not the selected one, and requires
                // at least one row there.
                if (usersShortdataGridView.Rows.Count > 0 &&
                    (usersShortdataGridView.Rows[0].Cells[0].Value.ToString() != "admin"))
                {
                    for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                    {
                        if ((int)permissionsDataGridView.Rows[i].Cells[2].Value == 1)
                        {
                            permissionsDataGridView.Rows[i].DefaultCellStyle.BackColor = backColor;
                            permissionsDataGridView.Rows[i].Cells[1].ReadOnly = readOnlyStatus;

                        }
                    }
                } 

            }

        }

        #endregion

        /// <summary>
        /// Resets the user panel to its defaults: first group, active status, and gender at index
        /// 1. AddUser stores that index as Jensiat 1.
        /// </summary>
        private void ClearNewUserPanel()
        {
            userNameTextBox.Text = string.Empty;
            groupNameComboBox.SelectedIndex = 0;
            firstNameTextBox.Text = string.Empty;
            lastNameTextBox.Text = string.Empty;
            passwordTextBox.Text = string.Empty;
            confirmPasswordTextBox.Text = string.Empty;
            statusCheckBox.Checked = true;
            GenderComboBox.SelectedIndex = 1;
            errorProvider2.Clear();
        }
        private void ClearNewGroupPanel()
        {
            newGroupNameTextBox.Text = string.Empty;
            errorProvider2.Clear();
        }

    
        /// <summary>
        /// Enables edit only for exactly one selected row and delete for one or more. For example,
        /// selecting three users leaves edit disabled and delete enabled.
        /// </summary>
        private void SetEditAndDeleteButton(TabType formTabType)
        {
            if (formTabType == TabType.User)
            {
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
            }
            else if (formTabType == TabType.Group)
            {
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
            }
        }
        /// <summary>
        /// Copies the selected grid row into the edit panel. For a user it also sets the gender
        /// from Jensiat (1 gives index 1, anything else gives index 2) and keeps the account in
        /// _tempUserAccount for EditUser.
        /// </summary>
        private void LoadData(TabType dataType)
        {
            if (dataType==TabType.User)
            {
                userNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[2].Value;
                firstNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[3].Value;
                lastNameTextBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[4].Value;
                // Setting the text of the drop-down-list combo selects the item whose display name
                // matches, so the group name shown in the grid chooses the group.
                groupNameComboBox.Text = (string)usersDataGridViewer.SelectedRows[0].Cells[1].Value;
                statusCheckBox.Checked = (bool)usersDataGridViewer.SelectedRows[0].Cells[5].Value;               

                foreach (User user in _tblUserAccounts.Where(item =>
                   item.UserAccountId == ((int)(usersDataGridViewer.SelectedRows[0].Cells[0].Value))))
                {
                    GenderComboBox.SelectedIndex = user.Jensiat == 1 ? 1 : 2;

                    _tempUserAccount = new User();

                    _tempUserAccount = user;
                    break;
                }
            }

            else if(dataType==TabType.Group)
            {
                newGroupNameTextBox.Text = (string) groupsDataGridViewer.SelectedRows[0].Cells[1].Value;
            }
            
        }
        #region SetControlPermission

        /// <summary>
        /// Every state change starts from DisableControls and then turns back on only what that
        /// state needs. The chosen state is stored for acceptButton_Click and cancelButton_Click
        /// and shown in label1.
        /// </summary>
        private void SetControlsPermissions(FormStatus usersformstatus)
        {
            DisableControls();
            switch (usersformstatus)
            {
                case FormStatus.ViewUsers:
                    {
                        newButton.Enabled = true;
                        acceptButton.Enabled = false;
                        userAndPermisionTabControl.Enabled = true;
                        // Tabs are indexed 0 permissions, 1 groups, 2 users. Callers that run
                        // inside the tab handler turn _enablehandlers off first so that this
                        // assignment does not start the handler again.
                        userAndPermisionTabControl.SelectedIndex = 2;
                        break;
                    }
                case FormStatus.AddUser:
                    {
                        addUserPanel.Visible = true;
                        ClearNewUserPanel();
                        errorProvider2.Clear();
                        addUserPanel.BringToFront();
                        groupNameComboBox.SelectedIndex = 0;
                        userNameTextBox.Focus();
                        break;
                    }
                case FormStatus.EditUser:
                    {
                        addUserPanel.Visible = true;
                        addUserPanel.BringToFront();
                        break;
                    }
                case FormStatus.DeleteUser:
                    {
                        // Both buttons stay disabled while the delete confirmation is open. The
                        // delete methods then return to a view state.
                        acceptButton.Enabled = false;
                        cancelButton.Enabled = false;
                         break;
                    }
                case FormStatus.ViewGroups:
                    {
                        errorProvider2.Clear();
                        newButton.Enabled = true;
                        acceptButton.Enabled = false;
                        userAndPermisionTabControl.Enabled = true;
                        userAndPermisionTabControl.SelectedIndex = 1;
                        break;
                    }

                case FormStatus.AddGroup:
                    {
                        addGroupPanel.Visible = true;
                        addGroupPanel.BringToFront();
                        newGroupNameTextBox.Text = string.Empty;
                        newGroupNameTextBox.Focus();
                        break;
                    }
                case FormStatus.EditGroup:
                    {
                        addGroupPanel.Visible = true;
                        addGroupPanel.BringToFront();
                        newGroupNameTextBox.Focus();
                        break;
                    }
                case FormStatus.DeleteGroup:
                    {
                        acceptButton.Enabled = false;
                        cancelButton.Enabled = false;
                        break;
                    }

                case FormStatus.ViewPermissions:
                    {
                        acceptButton.Enabled = false;
                        userAndPermisionTabControl.Enabled = true;
                        userAndPermisionTabControl.SelectedIndex = 0;
                        break;
                    }
                case FormStatus.EditPermissions:
                    {
                        userAndPermisionTabControl.Enabled = true;
                        break;
                    }
            }
            _userAndPermissionFormStatus = usersformstatus;
            label1.Text = _userAndPermissionFormStatus.ToString();
        }
        /// <summary>
        /// Also re-enables the user input controls and both accept and cancel, so every state
        /// begins from the same baseline.
        /// </summary>
        private void DisableControls()
        {
            newButton.Enabled = false;
            editButton.Enabled = false;
            deleteButton.Enabled = false;
            userAndPermisionTabControl.Enabled = false;
            addGroupPanel.Visible = false;
            addUserPanel.Visible = false;
            userNameTextBox.Enabled = true;
            groupNameComboBox.Enabled = true;
            firstNameTextBox.Enabled = true;
            lastNameTextBox.Enabled = true;
            statusCheckBox.Enabled = true;
            GenderComboBox.Enabled = true;
            acceptButton.Enabled = true; 
            cancelButton.Enabled = true;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Checks the user panel in this order: a non-blank user name, an existing group, a free
        /// user name, a non-blank last name, and then the password. It stops at the first failure,
        /// marks that control and focuses it. userType must be "new user" or "existing user"; any
        /// other value skips the name-clash check.
        /// </summary>
        private bool CheckUserDataValid(string userType)
        {
            if (userNameTextBox.Text.Trim() == string.Empty)
            {
                errorProvider2.SetError(userNameTextBox, MainResource.EmptyName);
                userNameTextBox.Focus();
                return false;
            }
         if (_fingerprintModelInternal.UserGroup.
                FirstOrDefault(item =>
                    item.UserGroupName == groupNameComboBox.Text) == null)
            {
                errorProvider2.SetError(groupNameComboBox, MainResource.InvalidData);
                groupNameComboBox.Focus();
                return false;

            }
            switch (userType)
            {
                case "new user":
                    {
                        if (_tblUserAccounts.Any(temp => temp.UserName == userNameTextBox.Text.Trim() ))
                        {
                            MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.DuplicateUserName);
                            errorProvider2.SetError(userNameTextBox, MainResource.DuplicateUserName);
                            userNameTextBox.Text = string.Empty;
                            userNameTextBox.Focus();
                            return false;
                        }
                    } break;

                case "existing user":
                    {
                        // An edited user may keep its own name. For example, renaming "bob" to
                        // "bob" passes, but renaming it to another user's name fails.
                        if (userNameTextBox.Text.Trim() != _tempUserAccount.UserName &&
                            _tblUserAccounts.Any(temp => temp.UserName == userNameTextBox.Text.Trim()))
                        {
                            MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.DuplicateUserName);
                            errorProvider2.SetError(userNameTextBox, MainResource.DuplicateUserName);
                            userNameTextBox.Text = string.Empty;
                            userNameTextBox.Focus();
                            return false;
                        }
                    } break;
            }

            if (lastNameTextBox.Text.Trim() == string.Empty)
            {

                errorProvider2.SetError(lastNameTextBox, MainResource.EmptyName);
                lastNameTextBox.Focus();
                return false;
            }
            // Fails on any mismatch, or on an empty password while the confirm box is enabled. In
            // edit mode the confirm box stays disabled until a password is typed, so leaving both
            // boxes empty passes, and EditUser then keeps the old password.
            if ((passwordTextBox.Text != confirmPasswordTextBox.Text) | ((passwordTextBox.Text == string.Empty) & (confirmPasswordTextBox.Enabled)))
            {
                errorProvider2.SetError(passwordTextBox, MainResource.PasswordIsWorng);
                passwordTextBox.Text = string.Empty;
                confirmPasswordTextBox.Text = string.Empty;
                passwordTextBox.Focus();
                return false;
            }


            return true;
        }

        #endregion
        /// <summary>
        /// True when any loaded user belongs to the group. Users link to a group through a
        /// UserGroupCode that holds the group's UserGroupId.
        /// </summary>
        private bool CheckHaveMember(UserGroup tblug)
        {
            return _tblUserAccounts.Any(item => item.UserGroupCode == tblug.UserGroupId);   
        }
        #endregion
        #endregion

        #region InterfaceEvents

        /// <summary>
        /// Opens the add panel for whichever list is being viewed. In any other state no panel is
        /// opened, but accept stays enabled.
        /// </summary>
        private void newButton_Click(object sender, EventArgs e)
        {
            acceptButton.Enabled = true;
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.ViewUsers:
                    {
                        SetControlsPermissions(FormStatus.AddUser);
                        break;
                    }
                case FormStatus.ViewGroups:
                    {

                        SetControlsPermissions(FormStatus.AddGroup);
                        break;
                    }
            }
        }
        /// <summary>
        /// Tab 1 edits the selected group and tab 2 the selected user. Admin entries are refused
        /// with a message. SelectedRows[0] requires a selected row, which the edit button's Enabled
        /// state ensures.
        /// </summary>
        private void editButton_Click(object sender, EventArgs e)
        {
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 1:
                    {
                        if (((string)groupsDataGridViewer.SelectedRows[0].Cells[1].Value) == "مدیر" || ((string)groupsDataGridViewer.SelectedRows[0].Cells[1].Value).ToLower() == "admin")
                        {
                            _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow, CL_Enums.DialogResultType.Ok);
                            _baseGenMsg.ShowDialog();
                            return;
                        }

                        SetControlsPermissions(FormStatus.EditGroup);
                        LoadData(TabType.Group);
                        break;
                    }
                case 2:
                    {
                        if (((string)usersDataGridViewer.SelectedRows[0].Cells[2].Value).ToLower() == "admin")
                        {
                            _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow, CL_Enums.DialogResultType.Ok);
                            _baseGenMsg.ShowDialog();
                            return;
                        }


                        SetControlsPermissions(FormStatus.EditUser);
                        
                        LoadData(TabType.User);
                        // In edit mode the password boxes start empty, the password box is greyed,
                        // and the confirm box is disabled. Typing a password re-enables the
                        // confirm box, and entering the password box turns it white again.
                        passwordTextBox.Text = string.Empty;
                        passwordTextBox.BackColor = Color.LightGray;
                        confirmPasswordTextBox.Text = string.Empty;
                        confirmPasswordTextBox.Enabled = false;
                        break;
                    }
            }
        }
        private void deleteButton_Click(object sender, EventArgs e)
        {
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 1:
                    {
                        DeleteGroups();
                        break;
                    }
                case 2:
                    {
                        DeleteUsers();
                        break;
                    }
            }
        }
        /// <summary>
        /// Refuses the whole batch if any selected group has the protected name. Otherwise, after a
        /// Yes, it removes every selected group that has no members and saves once. Groups with
        /// members are reported and left in place.
        /// </summary>
        private void DeleteGroups()
        {
            for (int i = 0; i < groupsDataGridViewer.SelectedRows.Count; i++)
            {
                if (((string)groupsDataGridViewer.SelectedRows[i].Cells[1].Value) == "مدیر")
                {
                    _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow, CL_Enums.DialogResultType.Ok);
                    _baseGenMsg.ShowDialog();
                    return;
                }
            }

            SetControlsPermissions(FormStatus.DeleteGroup);
            
            DialogResult answer = BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, @"delete alert", MessageBoxButtons.YesNo); 
              
            try
            {
                if (answer == DialogResult.Yes)
                {
                    
                    for (int i = 0; i < groupsDataGridViewer.SelectedRows.Count; i++)
                    {
                        foreach (UserGroup tug in
                            _tblUserGroups.Where(temp =>
                                temp.UserGroupId == ((int)groupsDataGridViewer.SelectedRows[i].Cells[0].Value)))
                        {
                            if (CheckHaveMember(tug))
                            {
                                BRIRARIAMessageBoxOk.Show(tug.UserGroupName + Environment.NewLine + MainResource.HaveMember);
                            }
                            else
                            {
                                _tblDeletedUserGroups.Add(tug);
                                _fingerprintModelInternal.UserGroup.Remove(tug);
                            }

                        }
                    }
                    // A single save covers all the removals, so one failure leaves every selected
                    // group in the database. The grid is refilled whether or not the save
                    // succeeded.
                    _fingerprintModelInternal.SaveChanges();



                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            FillGroupsDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
        }
        /// <summary>
        /// Refuses the whole batch if any selected user name is "admin", in any letter case.
        /// Otherwise, after a Yes, it removes each selected user and saves once.
        /// </summary>
        private void DeleteUsers()
        {
            for (int i = 0; i < usersDataGridViewer.SelectedRows.Count; i++)
            {
                if (((string)usersDataGridViewer.SelectedRows[i].Cells[2].Value).ToLower() == "admin")
                {

                    _baseGenMsg = new FrmGenMessage(MainResource.YouDon_tAllow, CL_Enums.DialogResultType.Ok);
                    _baseGenMsg.ShowDialog();
                    return;
                }
            }

            SetControlsPermissions(FormStatus.DeleteUser);
            DialogResult answer = BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, @"delete alert", MessageBoxButtons.YesNo);

            try
            {
                if (answer == DialogResult.Yes)
                {

                    for (int i = 0; i < usersDataGridViewer.SelectedRows.Count; i++)
                    {
                        foreach (var tblua in _tblUserAccounts.Where(temp =>
                            temp.UserAccountId == ((int)usersDataGridViewer.SelectedRows[i].Cells[0].Value)))
                        {
                            _tblDeletedUserAccounts.Add(tblua);
                            _fingerprintModelInternal.Users.Remove(tblua);
                        }
                    }
                    _fingerprintModelInternal.SaveChanges();
                }

            }
            catch
            {
                // On failure the view state is restored and this returns before the grid is
                // refilled.
                MessageBox.Show(@"some problem to delete");
                SetControlsPermissions(FormStatus.ViewUsers);
                return;
            }

            FillUsersDataGridViewer();
            SetControlsPermissions(FormStatus.ViewUsers);
        }

        /// <summary>
        /// Runs the save that matches the current state. A method that returns false keeps the form
        /// in its current state and shows no message. Each add and edit method also refills its
        /// grid and returns to the view state.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.ViewUsers:
                case FormStatus.ViewGroups:
                case FormStatus.ViewPermissions:
                    // View states have nothing to save, so no completion message is shown.
                    return;
                case FormStatus.AddUser:
                    {

                        if (!AddUser())
                        {
                            return;
                        }
                        break;
                    }
                case FormStatus.EditUser:
                    {
                        if (!EditUser())
                        {
                            return;
                        }
                        break;
                    }
                case FormStatus.AddGroup:
                    {
                        if (!AddGroup())
                        {
                            return;
                        }
                        break;
                    }
                case FormStatus.EditGroup:
                    {
                        if (!EditGroup())
                        {
                            return;
                        }
                        break;
                    }
                case FormStatus.EditPermissions:
                    {
                        if (!editPermission())
                        {
                            return;
                        }

                        // editPermission leaves the state unchanged, so this returns to viewing.
                        // The checkbox values remain as edited.
                        SetControlsPermissions(FormStatus.ViewPermissions);
                        break;
                    }
            }

            _baseGenMsg = new FrmGenMessage(MainResource.UpdateComplete,CL_Enums.DialogResultType.Ok);
            _baseGenMsg.ShowDialog();
        }
        /// <summary>
        /// Creates a user from the panel. The password is stored as Encrypt1(password), a "*", and
        /// then the password encrypted under that first part. The permission is written only after
        /// the first save, because it is encrypted with the new account id, which exists only once
        /// the row is stored.
        /// </summary>
        private bool AddUser()
        {
            if (CheckUserDataValid("new user"))
            {
                _tempUserAccount = new User();
                _tempUserAccount.UserName = userNameTextBox.Text.Trim();
                var rnd = CL_Tools.Encrypt1(passwordTextBox.Text);
                var combination = rnd + "*" + CL_Tools.Encrypt(passwordTextBox.Text, rnd);
                _tempUserAccount.Password = combination;

                _tempUserAccount.IfEntryToSystem = false;
                _tempUserAccount.Status = statusCheckBox.Checked;
                _tempUserAccount.IEPwd = string.Empty;
                _tempUserAccount.HostName = string.Empty;

                // A blank first name stores only the last name. Otherwise it stores "First -
                // Last", which FillUsersDataGridViewer splits again on the dash.
                _tempUserAccount.Name = firstNameTextBox.Text.Trim() == string.Empty ? lastNameTextBox.Text.Trim() : firstNameTextBox.Text.Trim() + " - " + lastNameTextBox.Text.Trim();
                _tempUserAccount.PersonCode = 0;
                // Gender index 2 is stored as 0 and every other index as 1, which is the reverse
                // of the mapping in LoadData.
                _tempUserAccount.Jensiat = (byte)(GenderComboBox.SelectedIndex == 2 ? 0 : 1);

                _tempUserAccount.RollCallPermission = false;
                _tempUserAccount.IsOnline = false;

                _tempUserAccount.UserGroupCode = _fingerprintModelInternal.UserGroup.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text).UserGroupId; ;

                // The new user starts with the group's mask, decrypted with the group id as the
                // key.
                string permission = CL_Tools.Decrypt(_fingerprintModelInternal.UserGroup.First(item => item.UserGroupId == _tempUserAccount.UserGroupCode).GroupPermission, _tempUserAccount.UserGroupCode.ToString());

                _tempUserAccount.UserPermission = "";
                try
                {
                    _fingerprintModelInternal.Users.Add(_tempUserAccount);
                    _fingerprintModelInternal.SaveChanges();
                    // The saved row is found again by its user name, which the duplicate check
                    // keeps unique among the loaded users.
                    User temp = _fingerprintModelInternal.Users.First(item => item.UserName == _tempUserAccount.UserName);
                    temp.UserPermission = CL_Tools.Encrypt(permission, temp.UserAccountId.ToString());
                    _fingerprintModelInternal.SaveChanges();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }

                FillUsersDataGridViewer();
                SetControlsPermissions(FormStatus.ViewUsers);
                errorProvider2.Clear();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Updates the account in _tempUserAccount from the panel. A change of group replaces the
        /// user's mask with the new group's mask, encrypted under the user id. The password changes
        /// only when the box is non-empty. Once validation passes the result is true, even if the
        /// save failed.
        /// </summary>
        private bool EditUser()
        {
            if (CheckUserDataValid("existing user"))
            {
                try
                {
                    User tblUa = _fingerprintModelInternal.Users.FirstOrDefault(u => u.UserAccountId == _tempUserAccount.UserAccountId);
                    if (tblUa != null)
                    {
                        tblUa.UserName = userNameTextBox.Text.Trim();

                        tblUa.Name = firstNameTextBox.Text.Trim() == string.Empty ? lastNameTextBox.Text.Trim() : firstNameTextBox.Text.Trim() + " - " + lastNameTextBox.Text.Trim();
                        tblUa.Status = statusCheckBox.Checked;
                        tblUa.Jensiat = (byte)(GenderComboBox.SelectedIndex == 2 ? 0 : 1);
                        int newGroupCode = _fingerprintModelInternal.UserGroup.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text).UserGroupId; ;

                        if (tblUa.UserGroupCode != newGroupCode)
                        {
                            tblUa.UserGroupCode = _fingerprintModelInternal.UserGroup.FirstOrDefault(item => item.UserGroupName == groupNameComboBox.Text).UserGroupId; ;
                            // The decrypt key comes from _tempUserAccount, which LoadData took
                            // from the same context, so it is normally the same tracked entity as
                            // tblUa and already carries the new group code.
                            string userPermission = CL_Tools.Decrypt(_fingerprintModelInternal.UserGroup.First(item => item.UserGroupId == tblUa.UserGroupCode).GroupPermission, _tempUserAccount.UserGroupCode.ToString());

                            tblUa.UserPermission = CL_Tools.Encrypt(userPermission, tblUa.UserAccountId.ToString());
                        }

                        if (!string.IsNullOrEmpty(passwordTextBox.Text))
                        {
                            var rnd = CL_Tools.Encrypt1(passwordTextBox.Text);
                            var combination = rnd + "*" + CL_Tools.Encrypt(passwordTextBox.Text, rnd);
                            tblUa.Password = combination;
                        }
                        _fingerprintModelInternal.SaveChanges();
                    }
                    FillUsersDataGridViewer();
                    SetControlsPermissions(FormStatus.ViewUsers);
                    errorProvider2.Clear();
                }
                catch
                {
                    MessageBox.Show(@"error");
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a group whose id and code are one greater than those of the last group in
        /// _tblUserGroups. For example, a last group with id 4 gives id 5. The mask "0" is
        /// encrypted only after the first save and under the group id, so the group starts with no
        /// permissions.
        /// </summary>
        private bool AddGroup()
        {
            try
            {


                // Group names must be unique. A trimmed name that matches an existing group is
                // rejected before anything is added.
                if (_fingerprintModelInternal.UserGroup.FirstOrDefault(u => u.UserGroupName == newGroupNameTextBox.Text.Trim()) != null)
                {
                    errorProvider2.SetError(newGroupNameTextBox, MainResource.DuplicateGroup);
                    newGroupNameTextBox.Focus();
                    return false;
                }
                else
                {


                    var tug = new UserGroup
                    {
                        UserGroupCode = (_tblUserGroups[_tblUserGroups.Count - 1].UserGroupCode + 1),
                        UserGroupId = (_tblUserGroups[_tblUserGroups.Count - 1].UserGroupId + 1),
                        UserGroupName = newGroupNameTextBox.Text.Trim(),
                        ShobeCode = 0,
                        GroupPermission = ""
                    };

                    _fingerprintModelInternal.UserGroup.Add(tug);
                    _fingerprintModelInternal.SaveChanges();
                    UserGroup addedGroup = _fingerprintModelInternal.UserGroup.Where(q => q.UserGroupName == tug.UserGroupName).FirstOrDefault();
                    if (addedGroup != null)
                    {
                        addedGroup.GroupPermission = CL_Tools.Encrypt("0", addedGroup.UserGroupId.ToString());
                        _fingerprintModelInternal.SaveChanges();
                    }
                }

            }
            catch (DbEntityValidationException e)
            {
                // Validation failures are only traced. The method still refills the grid and
                // returns true.
                foreach (var eve in e.EntityValidationErrors)
                {
                    foreach (var ve in eve.ValidationErrors)
                    {
                        Trace.TraceInformation("Property: {0} Error: {1}", ve.PropertyName, ve.ErrorMessage);
                    }
                }
            }

            catch (Exception e)
            {
                MessageBox.Show("can not connect DB");
                MessageBox.Show(e.ToString());
            }

            FillGroupsDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
            return true;
        }
        /// <summary>
        /// Renames the selected group. If another group already has the new name, the edit is
        /// refused. If the matching group is the selected one, the name is unchanged and nothing is
        /// saved. The users grid is refilled too, because it shows group names.
        /// </summary>
        private bool EditGroup()
        {
            try
            {
                UserGroup tug = _fingerprintModelInternal.UserGroup.FirstOrDefault(u => u.UserGroupName == newGroupNameTextBox.Text.Trim());
                if (tug != null)
                {
                    if (tug.UserGroupId != ((int)groupsDataGridViewer.SelectedRows[0].Cells[0].Value))
                    {
                        
                        errorProvider2.SetError(newGroupNameTextBox, MainResource.DuplicateGroup);
                        newGroupNameTextBox.Focus();
                        return false;
                    }
                }
                else
                {
                    int tempno = (int)groupsDataGridViewer.SelectedRows[0].Cells[0].Value;
                    tug = _fingerprintModelInternal.UserGroup.FirstOrDefault(u => u.UserGroupId == tempno);
                    tug.UserGroupName = newGroupNameTextBox.Text.Trim();
                    _fingerprintModelInternal.SaveChanges();
                }


            }
            catch (Exception e)
            {
                MessageBox.Show("can not connect DB");
                MessageBox.Show(e.ToString());
            }

            FillGroupsDataGridViewer();
            FillUsersDataGridViewer();
            SetControlsPermissions(FormStatus.ViewGroups);
            return true;
        }

        #region Permission Control
      
        /// <summary>
        /// ORs together the bits of every checked row to build a new mask. For example, checked
        /// bits 0x01 and 0x0100 give 0x0101. Every row must hold a bool in cell 1, which the last
        /// fill of the grid provides.
        /// </summary>
        private bool editPermission()
        {


            ulong tempPermission = 0;
            for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
            {
                if ((bool)(permissionsDataGridView.Rows[i].Cells[1].Value))
                {
                    tempPermission |= (ulong)(permissionsDataGridView.Rows[i].Cells[3].Value);
                }
            }
            switch (_formPermissionmode)
            {
                case Permissionmode.UserPermission:
                    {
                        int tempUserId = (int)usersShortdataGridView.SelectedRows[0].Cells[1].Value;
                        User tempTblAccount = _fingerprintModelInternal.Users.First(item => item.UserAccountId == tempUserId);
                        UInt64 userMaxFingerPermission =
                            UInt64.Parse(
                                CL_Tools.Decrypt(
                                    _fingerprintModelInternal.UserGroup.First(
                                        item => item.UserGroupId == tempTblAccount.UserGroupCode).GroupPermission,
                                    tempTblAccount.UserGroupCode.ToString()));
                        // A user can never hold bits that its group lacks. For example, an edited
                        // mask of 0x0F with a group mask of 0x05 stores 0x05.
                        tempPermission &= userMaxFingerPermission;
                        tempTblAccount.UserPermission = CL_Tools.Encrypt(tempPermission.ToString(), tempUserId.ToString());
                        try
                        {
                            _fingerprintModelInternal.SaveChanges();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("cant update db");
                            MessageBox.Show(e.ToString());
                            return false;
                        }

                        _fingerprintModelInternal.SaveChanges();

                        
                        break;
                    }
                case Permissionmode.GroupPermission:
                    {
                        int tempGroupId = (int)groupsShortDataGridView.SelectedRows[0].Cells[1].Value;
                        // Saving a group mask also overwrites the mask of every member with the
                        // same value, each encrypted under that member's account id. Any narrower
                        // per-user settings are lost.
                        _fingerprintModelInternal.UserGroup.First(
                            item => item.UserGroupId == tempGroupId).GroupPermission = CL_Tools.Encrypt(tempPermission.ToString(), tempGroupId.ToString());

                        try
                        {
                            foreach (User user in _fingerprintModelInternal.Users.Where(q => q.UserGroupCode == tempGroupId))
                            {
                                user.UserPermission = CL_Tools.Encrypt(tempPermission.ToString(), user.UserAccountId.ToString());
                            }

                            _fingerprintModelInternal.SaveChanges();

                          
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("cant update db");
                            MessageBox.Show(e.ToString());
                            return false;
                        }
                        break;
                    }
            }


            return true;

        }
        #endregion
        /// <summary>
        /// Leaves the current state without saving. In a view state it closes the form. In
        /// EditPermissions it reloads the stored mask, choosing group mode when a group row is
        /// still selected and user mode otherwise, and this discards the checkbox edits.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            switch (_userAndPermissionFormStatus)
            {
                case FormStatus.AddUser:
                    {
                        ClearNewUserPanel();
                        SetControlsPermissions(FormStatus.ViewUsers);
                        SetEditAndDeleteButton(TabType.User);
                        break;
                    }
                case FormStatus.EditUser:
                    {
                        ClearNewUserPanel();
                        SetControlsPermissions(FormStatus.ViewUsers);
                        SetEditAndDeleteButton(TabType.User);
                        break;
                    }
                case FormStatus.ViewUsers:
                case FormStatus.ViewGroups:
                case FormStatus.ViewPermissions:
                    {
                        Close();
                        break;

                    }
                case FormStatus.AddGroup:
                    {
                        ClearNewGroupPanel();
                        SetControlsPermissions(FormStatus.ViewGroups);

                        break;
                    }
                case FormStatus.EditGroup:
                    {
                        newGroupNameTextBox.Text = string.Empty;
                        SetControlsPermissions(FormStatus.ViewGroups);
                        editButton.Enabled = true;
                        deleteButton.Enabled = true;
                        break;
                    }
                case FormStatus.EditPermissions:
                    {
                        FillUserOrGroupPermissionCollumn((groupsShortDataGridView.SelectedRows.Count > 0) ? Permissionmode.GroupPermission : Permissionmode.UserPermission);
                        SetControlsPermissions(FormStatus.ViewPermissions);
                        break;
                    }
            }
            acceptButton.Enabled = false;
        }
        /// <summary>
        /// Creates the lists and the context and fills the grids. Groups come first so the group
        /// combo box and _tblUserGroups exist before the other grids use them. The form opens on
        /// the users tab in the ViewUsers state.
        /// </summary>
        private void UserPermissionFormLoad(object sender, EventArgs e)
        {
            _tblUserAccounts = new List<User>();
            _tblDeletedUserAccounts = new List<User>();
            _tblUserGroups = new List<UserGroup>();
            _tblDeletedUserGroups = new List<UserGroup>();
            _currentUserPermissions = new List<int>();
            _fingerprintModelInternal = ConnectionClass.CreateDataModel();
           
            FillGroupsDataGridViewer();
            FillUsersDataGridViewer();
            FillPermissionDataGridViewer();
            FetchUserPermission();
            
            acceptButton.Enabled = false;
            userAndPermisionTabControl.SelectedIndex = 2;
            _userAndPermissionFormStatus = FormStatus.ViewUsers;
            permissionsDataGridView.ReadOnly = false;
            permissionsDataGridView.Columns[0].ReadOnly = true;
            permissionsDataGridView.Columns[1].ReadOnly = false;
        }
        /// <summary>
        /// Disposes the context. Anything still tracked and not saved is discarded.
        /// </summary>
        private void User_PermissionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _fingerprintModelInternal.Dispose();
        }
        /// <summary>
        /// Sets up the tab that was just selected. Leaving the permissions tab with unsaved edits
        /// asks whether to save: Yes saves and stays on the new tab, No drops the edits, and Cancel
        /// goes back to tab 0 and stays in EditPermissions. Handlers are turned off while switching
        /// so that the nested tab and grid changes do not start this handler again.
        /// </summary>
        private void userAndPermisionTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_enablehandlers)
                return;


            if (_userAndPermissionFormStatus == FormStatus.EditPermissions && userAndPermisionTabControl.SelectedIndex != 0)
            {

                DialogResult result = BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges, @"save", MessageBoxButtons.YesNoCancel);

                switch (result)
                {
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:
                        int tempUatab = userAndPermisionTabControl.SelectedIndex;

                        editPermission();

                        // Restores the chosen tab index after the save before the tab setup below
                        // runs.
                        userAndPermisionTabControl.SelectedIndex = tempUatab;
                        break;

                    case DialogResult.Cancel:
                        _enablehandlers = false;
                        userAndPermisionTabControl.SelectedIndex = 0;
                        SetControlsPermissions(FormStatus.EditPermissions);
                        _enablehandlers = true;
                        return;
                }

            }
            _enablehandlers = false;
            switch (userAndPermisionTabControl.SelectedIndex)
            {
                case 0:
                    {
                        // The permissions tab gets a taller control (480) than the groups and
                        // users tabs (349).
                        userAndPermisionTabControl.Height = 480;
                        SetControlsPermissions(FormStatus.ViewPermissions);
                        FillGroupsShortDataGridViewer();
                        FillUsersShortDataGridViewer();
                        // Entering the tab always shows the first group's permissions, because
                        // FillGroupsShortDataGridViewer selects row 0 and
                        // FillUsersShortDataGridViewer clears the user selection.
                        FillUserOrGroupPermissionCollumn(Permissionmode.GroupPermission);
                        break;
                    }
                case 1:
                    {
                        SetControlsPermissions(FormStatus.ViewGroups);
                        SetEditAndDeleteButton(TabType.Group);
                        userAndPermisionTabControl.Height = 349;
                        break;
                    }
                case 2:
                    {
                        SetControlsPermissions(FormStatus.ViewUsers);
                        SetEditAndDeleteButton(TabType.User);
                        userAndPermisionTabControl.Height = 349;
                        break;
                    }
            }
            _enablehandlers = true;
        }
        private void usersDataGridViewer_SelectionChanged(object sender, EventArgs e)
        {
            SetEditAndDeleteButton(TabType.User);
        }
        private void groupsDataGridViewer_SelectionChanged(object sender, EventArgs e)
        {
            // Changes to the groups grid selection are ignored unless the groups tab is showing,
            // so rebinds made from other tabs cannot switch the edit and delete buttons.
            if (userAndPermisionTabControl.SelectedIndex == 1)
            {
                SetEditAndDeleteButton(TabType.Group);
            }


        }
        /// <summary>
        /// Enables the confirm box once a password is typed, which also makes CheckUserDataValid
        /// require the two boxes to match.
        /// </summary>
        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(passwordTextBox.Text) & !confirmPasswordTextBox.Enabled)
            {
                confirmPasswordTextBox.Enabled = true;
            }
        }
        private void passwordTextBox_Enter(object sender, EventArgs e)
        {
            passwordTextBox.BackColor = Color.White;
        }
        /// <summary>
        /// Selecting a group lists its members and shows the group's permissions, and the mode is
        /// recorded for editPermission.
        /// </summary>
        private void groupsShortDataGridView_SelectionChanged(object sender, EventArgs e)
        {

            if (!_enablehandlers)
                return;

            _enablehandlers = false;
            FillUsersShortDataGridViewer();
            FillUserOrGroupPermissionCollumn(Permissionmode.GroupPermission);
            _formPermissionmode = Permissionmode.GroupPermission;
            _enablehandlers = true;
        }
        /// <summary>
        /// Selecting a user shows that user's permissions and clears the group selection.
        /// cancelButton_Click uses whether a group row is selected to choose which mask to reload.
        /// </summary>
        private void usersShortdataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (!_enablehandlers || (usersShortdataGridView.SelectedRows.Count == 0))
                return;

            _enablehandlers = false;
            FillUserOrGroupPermissionCollumn(Permissionmode.UserPermission);
            _formPermissionmode = Permissionmode.UserPermission;
            if (groupsShortDataGridView.SelectedRows.Count > 0)
                groupsShortDataGridView.SelectedRows[0].Selected = false;
            _enablehandlers = true;
        }
        /// <summary>
        /// Index 0 shows every row. Index k shows only the rows whose byte-group index (cell 2)
        /// equals k. The handler detaches itself while it updates the rows and attaches again at
        /// the end.
        /// </summary>
        private void permissionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            permissionTypeComboBox.SelectedIndexChanged -= permissionTypeComboBox_SelectedIndexChanged;
            if (permissionTypeComboBox.SelectedIndex == 0)
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    permissionsDataGridView.Rows[i].Visible = true;
                }
            }
            else
            {
                for (int i = 0; i < permissionsDataGridView.Rows.Count; i++)
                {
                    permissionsDataGridView.Rows[i].Visible = ((int)permissionsDataGridView.Rows[i].Cells[2].Value == permissionTypeComboBox.SelectedIndex);
                }
            }
            permissionsDataGridView.Refresh();
            permissionTypeComboBox.SelectedIndexChanged += permissionTypeComboBox_SelectedIndexChanged;
        }
        /// <summary>
        /// Commits the clicked checkbox so that its value can be read. It then enters
        /// EditPermissions the first time a checkbox in column 1 differs from its loaded value in
        /// column 4, and only for a main user holding EditAccess. Clicks while already editing,
        /// during a fill, or on the header row are ignored.
        /// </summary>
        private void PermissionsDataGridViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                permissionsDataGridView.EndEdit();
            }
            catch
            {

            }
            if (_userAndPermissionFormStatus == FormStatus.EditPermissions || !_permissionChanged)
                return;
            Application.DoEvents();
            permissionsDataGridView.Refresh();
            if ((e.RowIndex < 0))
                return;

            if ((DeviceManagement.UserAndPermission.Variables.CL_Variable.MainUser.UserPermission & (ulong)PermissionsEnum.EditAccess) != 0 && e.ColumnIndex == 1 &&
                (bool)permissionsDataGridView.Rows[e.RowIndex].Cells[1].Value != (bool)permissionsDataGridView.Rows[e.RowIndex].Cells[4].Value)
            {
                SetControlsPermissions(FormStatus.EditPermissions);
            }
        }
        /// <summary>
        /// Clicking the id or name header re-sorts the groups grid by that column and alternates
        /// between descending and ascending. One shared _isDesc flag drives both columns. For
        /// example, the first click on either column sorts descending, and the next click on either
        /// column sorts ascending.
        /// </summary>
        private void GroupsDataGridViewerColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (_isDesc == "desc")
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.UserGroup.OrderBy(item => item.UserGroupId).ToList();
                    _isDesc = "asc";
                }
                else
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.UserGroup.OrderByDescending(g => g.UserGroupId).ToList();
                    _isDesc = "desc";
                }
            }
            if (e.ColumnIndex == 1)
            {
                if (_isDesc == "desc")
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.UserGroup.OrderBy(item => item.UserGroupName).ToList();
                    _isDesc = "asc";
                }
                else
                {
                    GroupsBindingSource.DataSource =
                        _fingerprintModelInternal.UserGroup.OrderByDescending(g => g.UserGroupName).ToList();
                    _isDesc = "desc";
                }
            }
        }
        
        #endregion

    }
}

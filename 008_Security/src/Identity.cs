/*
 * A user identity holds a user name, a password, an authentication flag and a list of roles, and
 * its properties are mapped by Castle ActiveRecord attributes. Authorization is handed to the
 * roles: Authorize asks each role in turn and succeeds on the first one whose CheckRule accepts
 * the action and area. ContainsRole matches by each role's CustomRole. Assigning a role list marks
 * the object modified and raises Changed.
 */
using System;
using System.Collections.Generic;
using Castle.ActiveRecord;
using BRIRARIA.Common;

namespace Security
{
    [Serializable, 
     ActiveRecord]
    public class Identity : MemberBase
    {
        #region Members

        private string _userName;
        private string _password;
        private bool _isAuthenticated;
        private List<Role> _userRoles;

        #endregion

        #region Properties

        [Property(ColumnType = "String")]
        public string UserName
        {
            get { return _userName; }
        }

        [Property(ColumnType = "String")]
        public string Password
        {
            get { return _password; }
        }

        [Property(ColumnType = "Boolean")]
        public bool IsAuthenticated
        {
            get { return _isAuthenticated; }
        }

        /// <summary>
        /// The getter hands out the live list, so adding or removing roles through it raises no
        /// Changed event. Only assigning a list does.
        /// </summary>
        public List<Role> UserRoles
        {
            get { return _userRoles; }
            set 
            {
                if (!ReferenceEquals(_userRoles, value))
                {
                    _userRoles = value;
                }
                // Runs even when the same list is assigned again, so a reassignment still sets
                // Modified and notifies listeners.
                OnChanged(new System.ComponentModel.PropertyChangedEventArgs("UserRoles"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false for an empty role list. The first role whose CheckRule returns true ends
        /// the loop, so later roles are never consulted.
        /// </summary>
        public bool Authorize(Action action, Area area)
        {
            bool b = false;
            foreach (Role role in _userRoles)
            {
                if (role.CheckRule(action, area))
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// Uses string.Equals against each CustomRole, so matching is case-sensitive. A null
        /// roleName throws NullReferenceException once any role is present.
        /// </summary>
        public bool ContainsRole(string roleName)
        {
            foreach (Role role in _userRoles)
            {
                if (roleName.Equals(role.CustomRole))
                {
                    return true;
                }
            }

            return false;        
        }
        #endregion

        #region Ctors

        /// <summary>
        /// this() already creates a role list. Both credentials must be non-blank, or the
        /// constructor throws and no identity is made.
        /// </summary>
        public Identity(string userName, string password) 
            : this()
        {
            _userRoles = new List<Role>();
            if (
                (userName != null) && (userName.Trim() != string.Empty)
                && (password != null) && (password.Trim() != string.Empty)
                )
            {
                _userName = userName;
                _password = password;
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_SetUserNamePassword);
            }        
        }

        public Identity():base()
        { 
            _userRoles = new List<Role>();
        }
        #endregion

        #region Events
        public event EventHandler Changed;                
        /// <summary>
        /// Sets the inherited Modified flag before notifying, so the flag is set even when nobody
        /// subscribes to Changed.
        /// </summary>
        protected virtual void OnChanged(EventArgs e)
        {
            Modified = true;
            if (Changed != null)
                Changed(this, e);
        }         
        #endregion
    }
}

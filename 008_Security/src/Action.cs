using System;
using Castle.ActiveRecord;

namespace Security

{
    /// <summary>
    /// An action describes an operation that is associated with a rule.
    /// Examples of action instances are "create", "read", "update" and "delete".
    /// The definition of these action is up to the application.
    /// </summary>
    [Serializable]
    [ActiveRecord]
    public class Action
    {
        #region Members
        private string _name;
        private string _description;        

        #endregion

        #region Properties

        [Property(ColumnType = "String")]
        public string Description
        {
            get { return _description; }            
        }

        [Property(ColumnType = "String")]
        public string Name
        {
            // Rule finds, adds and removes actions by this value, so two Action instances with
            // equal names count as the same action.
            get { return _name; }            
        }
        #endregion

        #region Methods

        /// <summary>
        /// Name must be non-null and contain a non-whitespace character; it is stored untrimmed.
        /// Description may be null. No setters exist, so both values stay fixed after construction.
        /// </summary>
        public Action(string name, string description)
        {
            if ((name != null) && (name.Trim() != string.Empty))
            {
                _name = name;
                _description = description;
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_SetName);
            }
        }
        #endregion
    }
}

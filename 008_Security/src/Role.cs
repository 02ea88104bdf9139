/*
 * Keeps a named role with its list of rules, which ActiveRecord maps by their string columns, and
 * answers whether the role permits an action on an area. Rules are added and removed by name,
 * throwing when the name is already present or absent, and CheckRule walks every rule so that one
 * denying match outweighs any number of allowing ones.
 */
using System;
using System.Collections.Generic;
using Castle.ActiveRecord;

namespace Security
{
    /// <summary>
    /// A role aggregates rules; identities are given roles.
    /// </summary>
    [Serializable]
    [ActiveRecord]
    public class Role
    {
        #region Members

        private string _customRole;
        private string _description;
        private List<Rule> _rules = new List<Rule>();

        #endregion

        #region Properties

        [Property(ColumnType = "String")]
        public string CustomRole
        {
            get { return _customRole; }
        }

        [Property(ColumnType = "String")]
        public string Description
        {
            get { return _description; }
        }
        #endregion

        #region Methods

        public Role(string customRole, string description)
        {
            // A null, empty or whitespace-only name throws with the Re_SetName text, so a
            // constructed role always has a non-blank name.
            if ((customRole != null) && (customRole.Trim() != string.Empty))
            {
                _customRole = customRole;
                _description = description;
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_SetName);
            }
        }

        public void AddRuleToRole(Rule rule)
        {
            // Duplicates are judged by name only, so a different Rule object with an existing name
            // is refused.
            if (!ContainsRule(rule.Name))
            {
                _rules.Add(rule);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_Contain);
            }
        }

        public void RemoveRuleFromRole(Rule rule)
        {
            if (ContainsRule(rule.Name))
            {
                // Removal also goes by name: every rule with that name leaves, not just the given
                // instance.
                _rules.RemoveAll(r => r.Name == rule.Name);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_NotContain);
            }
        }

        public List<Rule> GetRules()
        {
            // Returns the role's own list rather than a copy, so changes to it change the role.
            return _rules;
        }

        public bool ContainsRule(string ruleName)
        {
            foreach (Rule rule in _rules)
            {
                // The comparison is ordinal and case-sensitive; a null ruleName throws here once
                // the list has any rule.
                if (ruleName.Equals(rule.Name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a rule of the role allows the action on the area and none denies it.
        /// </summary>
        public bool CheckRule(Action action, Area area)
        {
            bool allowed = false;
            foreach (Rule rule in _rules)
            {
                if (rule.ContainsAction(action.Name) && rule.ContainsArea(area.Name))
                {
                    // Example: matching rules A (allow) and B (deny) give false in either order; A
                    // alone gives true, and no match gives false.
                    if (!rule.Allow)
                    {
                        return false;
                    }
                    allowed = true;
                }
            }
            return allowed;
        }
        #endregion
    }
}

/*
 * A rule groups actions and areas under a name and an allow flag, and its properties are mapped by
 * Castle ActiveRecord attributes. Actions and areas sit in two lists keyed by their Name. Each add
 * checks the matching Contains method and throws on a name already present. Each remove throws
 * when the name is absent and otherwise drops every entry with that name. The list variants loop
 * over the single-item methods.
 */
using System;
using System.Collections.Generic;
using Castle.ActiveRecord;

namespace Security
{
    /// <summary>
    /// A rule describes the action that may be allowed or denied
    /// on a number of different areas. Rules may further be aggregated
    /// to roles.
    /// </summary>
    [Serializable]
    [ActiveRecord]
    public class Rule
    {
        #region Members

        private string _name;
        private string _description;
        private bool _allow;
        private List<Area> _areas;
        private List<Action> _actions;

        #endregion

        #region Properties

        [Property(ColumnType = "Boolean")] 
        public bool Allow
        {
            get { return _allow; }            
        }

        [Property(ColumnType = "String")]
        public string Description
        {
            get { return _description; }            
        }

        [Property(ColumnType = "String")]  
        public string Name
        {
            get { return _name; }            
        }
        #endregion
        #region Methods

        /// <summary>
        /// Unlike Action and Area, a null or blank name does not throw here. The rule then keeps a
        /// null name, a false Allow and a null description, with the lists made by this().
        /// </summary>
        public Rule(string name, bool allow, string description)
            : this()
        {
            if ((name != null) && (name.Trim() != string.Empty))
            {
                _name = name;
                _allow = allow;
                _description = description;
                // These replace the lists this() just created, so the rule starts with no actions
                // and no areas either way.
                _areas = new List<Area>();
                _actions = new List<Action>();
            }
        }

        public Rule()
        {
            this._actions = new List<Action>();
            this._areas = new List<Area>();
        }

        /// <summary>
        /// The loop is not atomic. If the third action repeats an existing name, the first two stay
        /// added and the exception ends the loop.
        /// </summary>
        public void AddActionsToRule(List<Action> actions)
        {
            foreach(Action action in actions)
            {
                AddActionToRule(action);
            }
        }

        /// <summary>
        /// Duplicates are judged by Name alone, so a different Action object carrying an existing
        /// name is rejected.
        /// </summary>
        public void AddActionToRule(Action action)
        {
            if (!ContainsAction(action.Name))
            {
                _actions.Add(action);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_Contain);
            }            
        }

        public void AddAreaToRule(Area area)
        {
            if (!ContainsArea(area.Name))
            {
                _areas.Add(area);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_Contain);
            }
        }

        public void AddAreasToRule(List<Area> areas)
        {
            foreach (Area area in areas)
            {
                AddAreaToRule(area);
            }
        }

        public void RemoveActionsFromRule(List<Action> actions)
        {
            foreach (Action action in actions)
            {
                RemoveActionFromRule(action);
            }
        }

        /// <summary>
        /// The check and the removal both go by name, so the entries removed need not be the same
        /// object that was passed in.
        /// </summary>
        public void RemoveActionFromRule(Action action)
        {
            if (ContainsAction(action.Name))
            {
                _actions.RemoveAll(a => a.Name == action.Name);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_NotContain);
            }
        }

        public void RemoveAreaFromRule(Area area)
        {
            if (ContainsArea(area.Name))
            {
                _areas.RemoveAll(a => a.Name == area.Name);
            }
            else
            {
                throw new Exception(Security.Properties.Resources.Re_NotContain);
            }
        }

        public void RemoveAreasFromRule(List<Area> areas)
        {
            foreach (Area area in areas)
            {
                RemoveAreaFromRule(area);
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it bypass the duplicate-name
        /// checks. GetAreas behaves the same way.
        /// </summary>
        public List<Action> GetActions()
        {
            return _actions;
        }

        public List<Area> GetAreas()
        {
            return _areas;
        }

        /// <summary>
        /// Matches with string.Equals, so the comparison is ordinal and case-sensitive. A null
        /// areaName throws NullReferenceException once the list is non-empty.
        /// </summary>
        public bool ContainsArea(string areaName)
        {
            foreach (Area area in _areas)
            {
                if (areaName.Equals(area.Name))
                { 
                    return true;
                }
            }
            return false;
        }

        public bool ContainsAction(string actionName)
        {
            foreach (Action action in _actions)
            {
                if (actionName.Equals(action.Name))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}

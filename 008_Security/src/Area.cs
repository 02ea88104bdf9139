/*
 * Abstract base for the areas a rule covers: it holds a name and a description, and each subclass
 * decides whether a given object lies inside the area.
 */
using System;

namespace Security
{
    public abstract class Area
    {
        #region Members

        protected string _name;
        protected string _description;

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }            
        }

        public string Description
        {
            get { return _description; }            
        }
        #endregion

        /// <summary>
        /// Leaves name and description null. Since the class is abstract, only subclasses reach
        /// this constructor.
        /// </summary>
        public Area():base()
        {
        }
        /// <summary>
        /// Rejects a null, empty or whitespace-only name by throwing, while the description may be
        /// anything, including null. Rule matches areas by this name.
        /// </summary>
        public Area(string name, string description)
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

        #region Methods

        public abstract bool Contains(object o);

        #endregion
    }
}

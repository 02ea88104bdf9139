using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BRIRARIA.Common
{
    /// <summary>
    /// Base of the stored objects (groups and members): the owning group, change notification and
    /// the list of saved instances of each type.
    /// </summary>
    [Serializable]
    public abstract class DatabaseEnabled
    {
        private static readonly Dictionary<Type, List<DatabaseEnabled>> _savedInstances = new Dictionary<Type, List<DatabaseEnabled>>();

        /// <summary>
        /// The group that holds this object, or null at the root.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupBase Owner { get; set; }

        /// <summary>
        /// Set by every change; cleared by Save.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Modified { get; set; }

        [field: NonSerialized]
        public event PropertyChangedEventHandler Changing;

        [field: NonSerialized]
        public event PropertyChangedEventHandler Changed;

        /// <summary>
        /// Raised before a property takes its new value.
        /// </summary>
        protected void BeforeChange(PropertyChangedEventArgs e, object oldValue, object newValue)
        {
            if (!Equals(oldValue, newValue))
                Changing?.Invoke(this, e);
        }

        /// <summary>
        /// e may be null when no single property changed.
        /// </summary>
        protected virtual void OnChanged(PropertyChangedEventArgs e)
        {
            Modified = true;
            Changed?.Invoke(this, e);
        }

        public void Save()
        {
            List<DatabaseEnabled> list;
            if (!_savedInstances.TryGetValue(GetType(), out list))
                _savedInstances[GetType()] = list = new List<DatabaseEnabled>();
            if (!list.Contains(this))
                list.Add(this);
            Modified = false;
        }

        public void Delete()
        {
            List<DatabaseEnabled> list;
            if (_savedInstances.TryGetValue(GetType(), out list))
                list.Remove(this);
        }

        /// <summary>
        /// The saved instances of the type and of the types derived from it.
        /// </summary>
        public static object[] GetInstanceList(Type type)
        {
            List<object> result = new List<object>();
            if (type != null)
                foreach (KeyValuePair<Type, List<DatabaseEnabled>> pair in _savedInstances)
                    if (type.IsAssignableFrom(pair.Key))
                        result.AddRange(pair.Value);
            return result.ToArray();
        }
    }
}

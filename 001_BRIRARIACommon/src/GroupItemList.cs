using System;
using System.Collections.ObjectModel;

namespace BRIRARIA.Common
{
    /// <summary>
    /// A list of the groups and members chosen from a group; Changed is raised on every change.
    /// </summary>
    [Serializable]
    public class GroupItemList : Collection<object>
    {
        [field: NonSerialized]
        public event EventHandler Changed;

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }
    }
}

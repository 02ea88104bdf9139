/*
 * A combo box whose items are refilled from DatabaseEnabled.GetInstanceList, for the assigned
 * Type, each time Type is set. The new items replace any earlier ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public class MemberBaseSelector : ComboBox
    {
        private Type _type;
        [Browsable(false)]
        public Type Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                // The items are loaded only here, so they change only when Type is assigned again.
                FillItems();
            }
        }
        private void FillItems()
        {
            this.Items.Clear();
            Items.AddRange(DatabaseEnabled.GetInstanceList(Type));
        }
    }
}

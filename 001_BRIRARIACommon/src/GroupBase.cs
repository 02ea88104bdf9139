/*
 * Models a tree of named groups in which each group holds members and nested subgroups, and adding
 * a child through the add methods makes this group its Owner. Name and Description changes go
 * through OnChanged, and the selection list is created lazily so that SelectionChanged fires only
 * once something reads it. Set operations such as Subtract and Intersect work on a Clone, which
 * has its own lists but shares the same child objects. Lookups, counting and positional indexing
 * all walk a group's own members first and then recurse into subgroups in order, so an index from
 * GetMemberIndex matches the index GetMemberByIndex accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace BRIRARIA.Common
{
    /// <summary>
    /// یک گروه تنظیمات
    /// </summary>
    [Serializable]
    public class GroupBase : DatabaseEnabled, ICloneable
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string DisplayName
        {
            get
            {
                return "گروه";
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string PluralDisplayName
        {
            get
            {
                // Built from DisplayName, so a subclass that overrides only DisplayName also
                // changes the plural.
                return DisplayName + "ها";
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string MemberDisplayName
        {
            get
            {
                return "عضو";
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string MemberPluralDisplayName
        {
            get
            {
                return "اعضا";
            }
        }

        /// <summary>
        /// Both fields start as empty strings, so FullName concatenation and the change checks in
        /// the setters work before any value is assigned, unless a constructor is given null.
        /// </summary>
        private string _name = "";
        private string _description = "";

        /// <summary>
        /// Created at declaration, so every constructor starts with usable lists; the copy
        /// constructor replaces them with fresh ones.
        /// </summary>
        private Collection<MemberBase> _members = new Collection<MemberBase>();
        private Collection<GroupBase> _subGroups = new Collection<GroupBase>();

        /// <summary>
        /// Stays null until SelectedItems is first read, and DeleteSelectedItems tests this field
        /// directly so that it does not create the list.
        /// </summary>
        private GroupItemList _selectedItems = null;

        // است؟ Dirty مشخص میکند که آیا گروه

        private bool _isChanged = false;

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="name">نام گروه</param>
        public GroupBase(string name)
        {
            _name = name;
        }

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="name">نام گروه</param>
        /// <param name="members">مجموعه</param>
        public GroupBase(string name, MemberBase[] members)
        {
            _name = name;

            // Unlike AddMember, these loops do not skip duplicates, and a null array throws before
            // any member is added.
            foreach (MemberBase member in members)
            {
                this.Members.Add(member);
                member.Owner = this;
            }
        }

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="name">نام گروه</param>
        /// <param name="subgroups">زیر گروهها</param>
        /// <param name="members">مجموعه</param>
        public GroupBase(string name, GroupBase[] subgroups, MemberBase[] members)
        {
            _name = name;

            // Subgroups are attached before members, and each child's Owner is overwritten with
            // this group.
            foreach (GroupBase subgroup in subgroups)
            {
                this.SubGroups.Add(subgroup);
                subgroup.Owner = this;
            }

            foreach (MemberBase member in members)
            {
                this.Members.Add(member);
                member.Owner = this;
            }
        }

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="name">نام</param>
        /// <param name="group">گروه مبدا</param>
        public GroupBase(string name, GroupBase group)
        {
            // The new group takes the given name and the source group's description.
            _name = name;
            _description = group.Description;

            // These lists are new, so removing items from the copy leaves the source's lists
            // untouched, which Subtract and Intersect rely on.
            this._members = new Collection<MemberBase>();
            this._subGroups = new Collection<GroupBase>();
            // This list is created directly rather than through InitializeSelectedItems, so its
            // Changed event is not wired to SelectionChanged.
            this._selectedItems = new GroupItemList();
            // Reading the source's SelectedItems creates the source's list if it did not exist
            // yet.
            foreach (object o in group.SelectedItems)
                _selectedItems.Add(o);

            // Subgroups and members are shared with the source rather than copied, and keep
            // the source as their Owner.
            foreach (GroupBase g in group.SubGroups)
                _subGroups.Add(g);
            foreach (MemberBase m in group.Members)
                _members.Add(m);
        }

        [DisplayName("(نام)")]
        [Category("(مشخصات)")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The event is raised only when the value actually differs, which uses string
                // value comparison.
                if (_name != value)
                {
                    _name = value;
                    OnChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        /// <summary>
        /// نام کاملی که شامل مسیر گروه نیز میشود
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string FullName
        {
            get
            {
                // Recurses up the Owner chain, so a group "B" owned by a root "A" gives "A-B", and
                // a deeper child "C" gives "A-B-C".
                if (Owner != null)
                    return Owner.FullName + "-" + _name;
                else
                    return _name;
            }
        }

        /// <summary>
        /// توضیحات گروه
        /// </summary>
        [Category("(مشخصات)")]
        [DisplayName("توضیحات")]
        public virtual string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnChanged(new PropertyChangedEventArgs("Description"));
                }
            }
        }

        /// <summary>
        /// مشخصات گروه
        /// </summary>
        [DisplayName("اعضا")]
        [Category("مجموعه ها")]
        public virtual Collection<MemberBase> Members
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// زیر مجموعه های گروه
        /// </summary>
        [Category("مجموعه ها")]
        [DisplayName("زیرگروهها")]
        public virtual Collection<GroupBase> SubGroups
        {
            get
            {
                return _subGroups;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        private GroupItemList SelectedItems
        {
            get
            {
                // Lazy creation routes every new list through InitializeSelectedItems, so the
                // Changed handler is always attached.
                if (_selectedItems == null)
                    InitializeSelectedItems();

                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
            }
        }

        /// <summary>
        /// تعداد کل اعضای گروه
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TotalCount
        {
            get
            {
                // Counts only direct members and direct subgroups, whereas Count recurses and
                // counts members only.
                return Members.Count + SubGroups.Count;
            }
        }

        /// <summary>
        /// است؟ Dirty مشخص میکند که آیا گروه
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                // OnChanged is called with null arguments on every set, even when the value is
                // unchanged.
                _isChanged = value;
                OnChanged(null);
            }
        }

        /// <summary>
        /// رخداد مربوط به تغییر در قسمت قلم های انتخاب شده
        /// </summary>
        public event EventHandler SelectionChanged;

        private void _selectedItems_Changed(object sender, EventArgs e)
        {
            OnSelectionChange();
        }

        /// <summary>
        /// آغاز کننده رخداد تغییر انتخاب
        /// </summary>
        protected virtual void OnSelectionChange()
        {
            // The null check covers the case where there are no subscribers.
            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs());
        }

        /// <summary>
        /// مقداردهی اولیه برای لیست قلم های انتخاب شده
        /// </summary>
        private void InitializeSelectedItems()
        {
            _selectedItems = new GroupItemList();
            // This wiring is what turns changes to the selection list into SelectionChanged events
            // on the group.
            _selectedItems.Changed += new EventHandler(_selectedItems_Changed);
        }

        /// <summary>
        /// افزودن آیتم به گروه
        /// </summary>
        /// <param name="item">آیتم د نظر</param>
        public void Add(object item)
        {
            // Items that are neither a group nor a member are ignored silently, whereas Remove
            // throws for them.
            if (item is GroupBase)
                AddGroup((GroupBase)item);
            else if (item is MemberBase)
                AddMember((MemberBase)item);
        }
        /// <summary>
        /// افزودن زیرگروه به گروه
        /// </summary>
        /// <param name="group">زیرگروه</param>
        public void Add(GroupBase group)
        {
            AddGroup(group);
        }
        /// <summary>
        /// افزودن عضو به گروه
        /// </summary>
        /// <param name="member">عضو</param>
        public void Add(MemberBase member)
        {
            AddMember(member);
        }
        /// <summary>
        /// افزودن از گروه و زیر گروهای آن
        /// </summary>
        /// <param name="group">گروه مبدا</param>
        public void AddFrom(GroupBase group)
        {
            // Each child's Owner is reassigned to this group, but the source group still lists the
            // same objects.
            foreach (GroupBase g in group.SubGroups)
                AddGroup(g);

            foreach (MemberBase m in group.Members)
                AddMember(m);
        }
        /// <summary>
        /// افزودن زیر گروه
        /// </summary>
        /// <param name="list">فهرست عضوها</param>
        public void AddFrom(GroupItemList list)
        {
            foreach (object o in list)
                Add(o);
        }

        /// <summary>
        /// افزودن گروه به عنوان زیرگروه
        /// </summary>
        /// <param name="group">گروه</param>
        public void AddGroup(GroupBase group)
        {
            // Contains prevents duplicates; an item already present keeps its current Owner.
            if (!_subGroups.Contains(group))
            {
                _subGroups.Add(group);
                group.Owner = this;
            }
        }

        /// <summary>
        /// افزودن یک گروه جدید با نام فرضی
        /// </summary>
        /// <returns>گروه فرضی اضافه شده</returns>
        public GroupBase AddNewGroup()
        {
            // Concatenating an int gives DisplayName followed by "1". The loop checks 1, then 1
            // again, then 2, 3 and so on. For example, if names ending in 1 and 2 exist, the name
            // ending in 3 is returned.
            string name = DisplayName + 1;
            int i = 1;
            while (IndexOfGroup(name) >= 0)
            {
                name = DisplayName + i;
                i++;
            }
            // The new group comes from CreateInstance, so a subclass gets groups of its own type.
            return AddGroup(name);
        }

        /// <summary>
        /// افزودن یک زیر گروه جدید با نام فرضی
        /// </summary>
        /// <param name="name">نام</param>
        /// <returns>گروه فرضی اضافه شده</returns>
        public GroupBase AddGroup(string name)
        {
            // Creation goes through the virtual factory, and the result is attached through
            // AddGroup, which sets its Owner.
            GroupBase group = CreateInstance(name);
            AddGroup(group);
            return group;
        }

        public void AddMember(MemberBase member)
        {
            if (!_members.Contains(member))
            {
                _members.Add(member);
                member.Owner = this;
            }
        }

        public MemberBase AddMember(string name)
        {
            // In this class CreateMemberInstance returns null, so AddMember adds a null entry and
            // then throws NullReferenceException on member.Owner unless a subclass overrides the
            // factory.
            MemberBase member = CreateMemberInstance(name);
            AddMember(member);
            return member;
        }

        public MemberBase AddNewMember()
        {
            // This uses the same numbering scheme as AddNewGroup: the first free suffix counting
            // from 1, with no separator.
            string name = MemberDisplayName + 1;
            int i = 1;
            while (IndexOfMember(name) >= 0)
            {
                name = MemberDisplayName + i;
                i++;
            }
            return AddMember(name);
        }

        /// <summary>
        /// Unlike AddNewGroup, names use a space and start at 0, so the first call gives
        /// DisplayName followed by " 0".
        /// </summary>
        public GroupBase NewGroup()
        {
            int i = 0;
            while (true)
            {
                string name = DisplayName + " " + i;
                if (IndexOfGroup(name) < 0)
                    return AddGroup(name);
                i++;
            }
        }

        public MemberBase NewMember()
        {
            int i = 0;
            while (true)
            {
                // The first free name among MemberDisplayName followed by " 0", " 1", and so on is
                // created through AddMember(string).
                string name = MemberDisplayName + " " + i;
                if (IndexOfMember(name) < 0)
                    return AddMember(name);
                i++;
            }
        }

        /// <summary>
        /// Only this group's own members are searched, with an exact, case-sensitive comparison;
        /// the first match wins and -1 means not found.
        /// </summary>
        public int IndexOfMember(string memberName)
        {
            for (int i = 0; i < _members.Count; i++)
                if (_members[i].Name == memberName)
                    return i;

            return -1;
        }

        /// <summary>
        /// This searches only the direct subgroups by Name, as AddNewGroup and NewGroup need for
        /// their uniqueness checks.
        /// </summary>
        public int IndexOfGroup(string groupName)
        {
            for (int i = 0; i < _subGroups.Count; i++)
                if (_subGroups[i].Name == groupName)
                    return i;

            return -1;
        }

        /// <summary>
        /// Membership checks look only at direct children; an item nested deeper in a subgroup
        /// returns false.
        /// </summary>
        public bool Contains(object item)
        {
            if (item is GroupBase)
                return ContainsGroup((GroupBase)item);
            else if (item is MemberBase)
                return ContainsMember((MemberBase)item);
            else
                return false;
        }

        public bool ContainsMember(MemberBase member)
        {
            return Members.Contains(member);
        }

        public bool ContainsGroup(GroupBase group)
        {
            return SubGroups.Contains(group);
        }

        public MemberBase GetMemberByName(string name)
        {
            return GetMemberByName(name, false, false);
        }

        /// <param name="name">نام</param>
        /// <param name="searchSubGroups">جستجو شود SubGroups در</param>
        public MemberBase GetMemberByName(string name, bool searchSubGroups)
        {
            return GetMemberByName(name, searchSubGroups, false);
        }

        /// <param name="name">نام</param>
        /// <param name="searchSubGroups">جستجو شود SubGroups در</param>
        /// <param name="searchFullName">نام مربوطه بصورت کامل مدنظر قرار گیرد</param>
        public MemberBase GetMemberByName(string name, bool searchSubGroups, bool searchFullName)
        {
            // This group's members are checked before any subgroup, so a direct member wins over a
            // same-named nested one. FullName mode compares the path-qualified name instead of the
            // plain one.
            foreach (MemberBase m in Members)
            {
                if (searchFullName)
                {
                    if (m.FullName == name)
                        return m;
                }
                else
                {
                    if (m.Name == name)
                        return m;
                }
            }

            // The search is depth-first through subgroups in list order and returns the first
            // match found.
            if (searchSubGroups)
            {
                foreach (GroupBase g in SubGroups)
                {
                    MemberBase member = g.GetMemberByName(name, searchSubGroups, searchFullName);
                    if (member != null)
                        return member;
                }
            }

            return null;
        }
        /// <summary>
        /// حذف آیتم از گروه
        /// </summary>
        /// <param name="item">آیتم مورد نظر</param>
        public void Remove(object item)
        {
            // Any other type throws. Removal does not clear the removed item's Owner.
            if (item is GroupBase)
                RemoveGroup((GroupBase)item);
            else if (item is MemberBase)
                RemoveMember((MemberBase)item);
            else
                throw new Exception("Invalid Parameter.");
        }
        /// <summary>
        /// حذف گروه
        /// </summary>
        /// <param name="group">گروه</param>
        private void RemoveGroup(GroupBase group)
        {
            SubGroups.Remove(group);
        }
        /// <summary>
        /// حذف عضو گروه
        /// </summary>
        /// <param name="member">عضو</param>
        private void RemoveMember(MemberBase member)
        {
            Members.Remove(member);
        }

        /// <summary>
        /// حذف آیتم های موجود در یک گروه
        /// </summary>
        /// <param name="group">گروه مبدا</param>
        public void RemoveFrom(GroupBase group)
        {
            // The loop runs over a ToArray snapshot because Remove changes the lists; enumerating
            // the group directly while removing would throw InvalidOperationException.
            foreach (object o in ToArray())
                if (group.Contains(o))
                    Remove(o);
        }

        /// <summary>
        /// پاک کردن مشخصات گروه
        /// </summary>
        public void Clear()
        {
            // Only the two lists are emptied; children keep their Owner and the selection list is
            // left as it is.
            _subGroups.Clear();
            _members.Clear();
        }

        /// <summary>
        /// حذف قلم های انتخاب شده
        /// </summary>
        public void DeleteSelectedItems()
        {
            // The field is tested so that no empty list is created. Each selected item must be a
            // group or a member, or Remove throws.
            if (_selectedItems != null)
            {
                foreach (object o in _selectedItems)
                    Remove(o);

                SelectedItems.Clear();
            }
        }

        public virtual GroupBase Subtract(GroupBase subtarctFrom)
        {
            // The clone has its own lists, so removing from it leaves this group intact; the child
            // objects themselves are shared.
            GroupBase result = this.Clone() as GroupBase;

            result.RemoveFrom(subtarctFrom);

            return result;
        }

        public virtual GroupBase Intersect(GroupBase intersectFrom)
        {
            GroupBase result = this.Clone() as GroupBase;
            // The loop enumerates this group rather than result, so removing from result does not
            // disturb the loop.
            foreach (object o in this)
                if (!intersectFrom.Contains(o))
                    result.Remove(o);

            return result;
        }

        /// <summary>
        /// Yields direct subgroups first and then direct members; nested contents are not included.
        /// </summary>
        public IEnumerator<object> GetEnumerator()
        {
            foreach (GroupBase g in SubGroups)
                yield return g;

            foreach (MemberBase m in Members)
                yield return m;
        }

        public object Clone()
        {
            // Clone goes through the virtual CreateInstance so that subclasses return their own
            // type, built by the copy constructor.
            return CreateInstance(Name, this);
        }

        protected virtual GroupBase CreateInstance(string name)
        {
            return new GroupBase(name);
        }

        protected virtual GroupBase CreateInstance(string name, GroupBase group)
        {
            return new GroupBase(name, group);
        }

        protected virtual MemberBase CreateMemberInstance(string name)
        {
            // This returns null here, so AddMember(string), AddNewMember and NewMember depend on a
            // subclass override.
            return null;
        }

        public override string ToString()
        {
            return FullName;
        }

        public ArrayList ToArray()
        {
            ArrayList list = new ArrayList();
            foreach (object item in this)
                list.Add(item);

            return list;
        }

        internal System.Collections.ICollection ToStringArray()
        {
            // Expansion is the default.
            return ToStringArray(true);
        }
        internal System.Collections.ICollection ToStringArray(bool expandSubGroups)
        {
            ArrayList list = new ArrayList();
            // When expanding, the subgroups themselves are not listed. Their members come
            // recursively before this group's own members, flattened into one list of strings.
            if (expandSubGroups)
            {
                foreach (GroupBase item in SubGroups)
                    list.AddRange(item.ToStringArray(expandSubGroups));

                foreach (MemberBase item in Members)
                    list.Add(item.ToString());
            }
            else
            {
                // Without expansion, direct children are listed in enumeration order, and groups
                // appear through ToString as their FullName.
                foreach (object item in this)
                    list.Add(item.ToString());
            }

            return list;
        }

        public int GetMemberIndex(MemberBase member)
        {
            // Starting at -1 makes the first member's index 0.
            int startValue = -1;
            return GetMemberIndex(member, ref startValue);
        }

        /// <summary>
        /// The counter is shared by ref across the recursion, so a miss in one subgroup still
        /// advances it past that subgroup's members. For example, with members a and b and a
        /// subgroup holding c, a gets 0, b gets 1 and c gets 2.
        /// </summary>
        public int GetMemberIndex(MemberBase member, ref int startIndex)
        {
            foreach (MemberBase m in Members)
            {
                startIndex++;
                if (m == member)
                    return startIndex;
            }

            foreach (GroupBase g in SubGroups)
            {
                int index = g.GetMemberIndex(member, ref startIndex);
                // On success startIndex already equals the found position, so it is returned.
                if (index >= 0)
                    return startIndex;
            }

            return -1;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Count
        {
            get
            {
                // This counts members recursively but does not count the subgroups themselves; it
                // is the range of valid indexes for GetMemberByIndex.
                int result = 0;
                foreach (object o in Members)
                    result++;

                foreach (GroupBase g in SubGroups)
                    result += g.Count;

                return result;
            }
        }

        /// <summary>
        /// This walks the same order as GetMemberIndex. With members a and b and a subgroup holding
        /// c, index 2 passes a and b, which leaves counter at 2, and then asks the subgroup for
        /// index 0, which returns c. Negative or too-large indexes return null.
        /// </summary>
        public MemberBase GetMemberByIndex(int index)
        {
            int counter = 0;

            foreach (MemberBase m in Members)
            {
                if (counter == index)
                    return m;

                counter++;
            }

            foreach (GroupBase g in SubGroups)
            {
                MemberBase member = g.GetMemberByIndex(index - counter);
                if (member != null)
                    return member;

                // The offset skips every member of a subgroup that did not contain the index
                // before the next subgroup is tried.
                counter += g.Count;
            }

            return null;
        }
    }
}

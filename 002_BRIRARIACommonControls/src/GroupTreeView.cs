/*
 * Mirrors a GroupBase hierarchy as a tree. Each group becomes a node whose children are its
 * subgroups first and then its members, and each node's Tag holds the object it shows. Assigning
 * RelatedGroup moves the Changed and SelectionChanged subscriptions from the old group to the new
 * one and rebuilds the tree. A Changed event calls Refresh, which rebuilds every node, while
 * SelectionChanged selects the first root node. SelectedItem and SelectionList work through Tags,
 * matched by reference.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public class  GroupTreeView : TreeView
    {
        // Holds a reference to an instance of the changed event handler
        // so it is only created once.
        private PropertyChangedEventHandler groupChangedEventHandler;
        // Holds a reference to an instance of the SelectionChanges event handler
        // so it is only created once.
        private EventHandler selectionChangedEventHandler;
        /// <summary>
        /// The same list instance is returned by every read of SelectionList. Each read clears and
        /// refills it, so references handed out earlier see the new content.
        /// </summary>
        private GroupItemList _selectionList = new GroupItemList();

        private GroupBase _relatedGroup;
        public GroupBase RelatedGroup
        {
            get
            {
                return _relatedGroup;
            }
            set
            {
                // Reassigning the same group does nothing, so its handlers are never attached
                // twice.
                if (_relatedGroup != value)
                {
                    if (_relatedGroup != null)
                    {
                        // Detaching works because the same delegate instances created in the
                        // constructor were attached.
                        _relatedGroup.Changed -= groupChangedEventHandler;
                        _relatedGroup.SelectionChanged -= selectionChangedEventHandler;
                    }
                    _relatedGroup = value;
                    if (_relatedGroup != null)
                    {
                        _relatedGroup.Changed += groupChangedEventHandler;
                        _relatedGroup.SelectionChanged += selectionChangedEventHandler;
                    }
                    // When the new group is null, Initialize does nothing, so the previous group's
                    // nodes stay on screen.
                    Initialize();
                }
            }
        }

        public object SelectedItem
        {
            get
            {
                if (SelectedNode != null && SelectedNode.Tag != null)
                    return SelectedNode.Tag;
                else return null;
            }
            set
            {
                // Matches by reference. If no node carries the value, SelectedNode becomes null
                // and the selection is cleared.
                SelectedNode = GetNodeByTag(this.Nodes, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public GroupItemList SelectionList
        {
            get
            {
                // Holds at most one item, the selected node's Tag.
                _selectionList.Clear();
                if (SelectedNode != null && SelectedNode.Tag != null)
                    _selectionList.Add(SelectedNode.Tag);
                return _selectionList;
            }
        }

        /// <summary>
        /// Depth-first search: each node is checked, then its whole subtree, before the next
        /// sibling. It returns the first match, or null if there is none.
        /// </summary>
        private static TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
        {
            TreeNode node = null;
            foreach (TreeNode item in nodes)
            {
                // The == operator on object compares references, so an equal but distinct object
                // does not match.
                if (item.Tag == tag)
                    node = item;
                else
                    node = GetNodeByTag(item.Nodes, tag);
                if (node != null)
                    break;
            }
            return node;
        }

        public GroupTreeView()
        {
            this.RightToLeftLayout = true;
            // The delegates must exist before RelatedGroup is ever set, since its setter attaches
            // and detaches these exact instances.
            groupChangedEventHandler =
                new PropertyChangedEventHandler(relatedGroup_Changed);
            selectionChangedEventHandler = new EventHandler(relatedGroup_SelectionChanged);
            Initialize();
        }
        private void relatedGroup_Changed(
            object sender, PropertyChangedEventArgs e)
        {
            // Refresh is overridden below to rebuild the tree. Any property change therefore
            // recreates all nodes, dropping expansion and selection.
            this.Refresh();
        }
        private void relatedGroup_SelectionChanged(object sender, EventArgs e)
        {
            // Selects the first root node if there is one. With an empty tree nothing changes.
            foreach (TreeNode node in this.Nodes)
            {
                SelectedNode = node;
                break;
            }
        }


        private static TreeNode CreateNodeFromMember(MemberBase member)
        {
            TreeNode node = new TreeNode(member.Name);
            // Image index 0 marks members and 1 marks groups, within the control's ImageList.
            node.ImageIndex = 0;
            node.Tag = member;
            return node;
        }

        private TreeNode CreateNodeFromGroup(GroupBase group)
        {
            TreeNode node = new TreeNode(group.Name);
            node.ToolTipText = group.Description;
            node.ImageIndex = 1;
            node.Tag = group;
            // Subgroups are added before members, so they are listed first under each group.
            foreach (GroupBase subGroup in group.SubGroups)
            {
                node.Nodes.Add(CreateNodeFromGroup(subGroup));

            }
            foreach (MemberBase member in group.Members)
            {
                node.Nodes.Add(CreateNodeFromMember(member));

            }
            return node;
        }

        public virtual void Initialize()
        {
            // With no group set, the existing nodes are left untouched.
            if (RelatedGroup != null)
            {
                this.Nodes.Clear();
                if (RelatedGroup != null)
                    this.Nodes.Add(CreateNodeFromGroup(RelatedGroup));
            }


        }

        public override void Refresh()
        {
            // The tree is rebuilt before repainting, so the view reflects the group's current
            // content.
            Initialize();
            base.Refresh();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
        }
    }
}

/*
 * Displays an assigned DepartmentNode as a single top-level tree node, keeping the object itself
 * in that node's Tag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRIRARIA.Common.Controls
{
    public class BrirariaTreeEditor : TreeView
    {
        [XmlIgnore]
        [Browsable(false)]
        private DepartmentNode _departmentNode  = new DepartmentNode();

        [Category("BRIRARIA Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [Browsable(false)]
        public DepartmentNode DepartmentNode
        {
            get { return _departmentNode; }
            set
            {
                _departmentNode = value;
                // Each assignment adds another root node without clearing the nodes already in the
                // tree. A null value leaves the tree unchanged.
                ShowNode();
            }
        }

        private void ShowNode()
        {
            if (_departmentNode == null) return;
            ShowNode(_departmentNode , this.Nodes);

        }

        private void ShowNode(DepartmentNode departmentNode, TreeNodeCollection nodes)
        {
            // Only the given node is added. Its caption comes from ToString.
            TreeNode node = nodes.Add(departmentNode.ToString() );
            node.Tag = departmentNode;

        }

        private ContextMenuStrip _contextMenu = new ContextMenuStrip();

    }
}

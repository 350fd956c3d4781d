// Stand-in for Syncfusion.Windows.Forms.Tools (the outside WinForms suite is not served): tab control,
// tree view and multi-column combo box members the back office calls, over plain WinForms controls.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class TabControlAdv : TabControl { }

    public class TabPageAdv : TabPage
    {
        public TabPageAdv() { }
        public TabPageAdv(string text) : base(text) { }

        /// <summary>Removes the page from its tab control.</summary>
        public void Close() => (Parent as TabControl)?.TabPages.Remove(this);
    }

    public class MultiColumnComboBox : ComboBox { }

    public class TreeNodeAdv
    {
        public TreeNodeAdv() => Nodes = new TreeNodeAdvCollection(this);
        public string Name { get; set; }
        public string Text { get; set; }
        public bool ShowCheckBox { get; set; }
        public bool Expanded { get; private set; }
        public TreeNodeAdv Parent { get; internal set; }
        internal TreeNodeAdvCollection Owner { get; set; }
        public TreeNodeAdvCollection Nodes { get; }

        public TreeNodeAdv PrevNode
        {
            get
            {
                var i = Owner?.IndexOf(this) ?? -1;
                return i > 0 ? Owner[i - 1] : null;
            }
        }

        public void Expand() => Expanded = true;
    }

    public class TreeNodeAdvCollection : IEnumerable
    {
        readonly List<TreeNodeAdv> _nodes = new List<TreeNodeAdv>();
        readonly TreeNodeAdv _parent;
        internal TreeNodeAdvCollection(TreeNodeAdv parent) => _parent = parent;

        public int Count => _nodes.Count;
        public TreeNodeAdv this[int index] => _nodes[index];
        public int IndexOf(TreeNodeAdv node) => _nodes.IndexOf(node);

        public int Add(TreeNodeAdv node)
        {
            node.Parent = _parent;
            node.Owner = this;
            _nodes.Add(node);
            return _nodes.Count - 1;
        }

        public void Clear() => _nodes.Clear();
        public IEnumerator GetEnumerator() => _nodes.GetEnumerator();
    }

    public class TreeViewAdv : Control
    {
        public TreeNodeAdvCollection Nodes { get; } = new TreeNodeAdvCollection(null);
        public TreeNodeAdv SelectedNode { get; set; }
    }
}

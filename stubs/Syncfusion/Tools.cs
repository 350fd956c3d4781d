// Stand-in for Syncfusion.Windows.Forms.Tools (the outside WinForms suite is not served): tab control,
// tree view and multi-column combo box members the back office calls, over plain WinForms controls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>A combo box over a list of records; its drop-down grid names the record properties as columns.</summary>
    public class MultiColumnComboBox : ComboBox
    {
        public MultiColumnComboBox() => ListBox = new GridListControl(this);
        /// <summary>
        /// Kept but not used, whereas Syncfusion's combo box completes typed text from its list.
        /// </summary>
        public bool AutoComplete { get; set; }
        public GridListControl ListBox { get; }
    }

    public class GridListControl
    {
        internal GridListControl(MultiColumnComboBox owner) => Grid = new Syncfusion.Windows.Forms.Grid.GridControl(owner);
        public Syncfusion.Windows.Forms.Grid.GridControl Grid { get; }
    }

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
        /// <summary>
        /// Nodes are kept but never drawn, and SelectedNode changes only when set from code, unlike
        /// Syncfusion's tree view.
        /// </summary>
        public TreeNodeAdvCollection Nodes { get; } = new TreeNodeAdvCollection(null);
        public TreeNodeAdv SelectedNode { get; set; }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    public class GridColHidden
    {
        public GridColHidden(int colIndex) => ColIndex = colIndex;
        public int ColIndex { get; }
    }

    public class GridModel
    {
        readonly ComboBox _owner;
        internal GridModel(ComboBox owner) => _owner = owner;

        /// <summary>Column of the named property of the bound records (1-based; column 0 holds the row headers), or -1.</summary>
        public int NameToColIndex(string name)
        {
            var first = (_owner.DataSource as IEnumerable)?.Cast<object>().FirstOrDefault();
            var names = first?.GetType().GetProperties().Select(p => p.Name).ToList() ?? new List<string>();
            var i = names.IndexOf(name);
            return i < 0 ? -1 : i + 1;
        }
    }

    public class GridControl
    {
        internal GridControl(ComboBox owner) => Model = new GridModel(owner);
        public GridModel Model { get; }
        /// <summary>
        /// Entries added here hide no column, whereas Syncfusion's grid hides each listed column.
        /// </summary>
        public List<GridColHidden> ColHiddenEntries { get; } = new List<GridColHidden>();
    }
}

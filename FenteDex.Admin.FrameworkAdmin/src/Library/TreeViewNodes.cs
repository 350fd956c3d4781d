/*
 * Helpers for a Syncfusion TreeViewAdv. They rebuild the tree with a single root named by a fixed
 * id, select and expand that root, walk back to a node's first sibling, and list every node
 * lazily. NodesRootCreate must run before NodesRootSelect, which reads Nodes[0].
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Syncfusion.Windows.Forms.Tools;

namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public static class TreeViewNodes
    {

        public static string GetTechAdminRootNodeId { get => "cd112a5a-0c45-4d60-95d4-079baec2e98c"; }


        //---------------------------------------------------------------------------------------------------
        // NÓS
        //---------------------------------------------------------------------------------------------------
        public static TreeNodeAdv NodesGetFirst(TreeNodeAdv node)
        {

            while (node.PrevNode != null) //volta o node por completo
                node = node.PrevNode;

            return node;
        }

        public static void NodesRootCreate(TreeViewAdv treeView, string caption, bool isShowCheckBox = false)
        {
            try
            {
                // A failure while clearing is swallowed, and the root is added in finally either
                // way.
                treeView.Nodes.Clear();
            }
            catch { }
            finally
            {
                treeView.Nodes.Add(new TreeNodeAdv
                {
                    Name = GetTechAdminRootNodeId,
                    ShowCheckBox = isShowCheckBox,
                    Text = caption
                });
            }
        }

        public static void NodesRootSelect(TreeViewAdv treeView)
        {
            treeView.SelectedNode = treeView.Nodes[0];
            treeView.Nodes[0].Expand();
        }




        public static IEnumerable<TreeNodeAdv> SearchTree(this TreeViewAdv treeView)
        {
            return SearchTree(treeView.Nodes);
        }

        /// <summary>
        /// Yields this level's nodes first, then each node's descendants in turn, so a node comes
        /// after all of its parent's siblings; nothing is walked until enumerated.
        /// </summary>
        public static IEnumerable<TreeNodeAdv> SearchTree(this TreeNodeAdvCollection coll)
        {
            return coll.Cast<TreeNodeAdv>().Concat(
                   coll.Cast<TreeNodeAdv>().SelectMany(x => SearchTree(x.Nodes)));
        }
    }

}

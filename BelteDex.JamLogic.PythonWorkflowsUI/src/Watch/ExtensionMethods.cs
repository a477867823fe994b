/*
 * Adds ToSharpTreeNode, which wraps a watch TreeNode in a TreeNodeWrapper for the tree view
 * control.
 */
using System.Windows.Controls;
using ICSharpCode.TreeView;
using BelteDex.Controls;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    public static class ExtensionMethods
    {
        public static TreeNodeWrapper ToSharpTreeNode(this TreeNode node)
        {
            return new TreeNodeWrapper(node);
        }
    }
}

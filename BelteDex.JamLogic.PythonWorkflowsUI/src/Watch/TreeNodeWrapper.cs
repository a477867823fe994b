/*
 * Adapts a watch TreeNode to the SharpTreeNode model used by the tree view, exposing its Name as
 * the label and turning its child sequence into wrapper children on demand.
 */
using ICSharpCode.TreeView;
using System;
using BelteDex.JamLogic.PythonWorkflowsUI.Watch;
using System.Linq;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    public class TreeNodeWrapper : SharpTreeNode
    {
        public TreeNodeWrapper(TreeNode node) 
        {
            if (node == null)
                throw new ArgumentNullException("node");

            Node = node;
            // With LazyLoading on, the base class calls LoadChildren on first expansion instead of
            // building children up front.
            if (node.HasChildNodes)
                LazyLoading = true;
        }

        public TreeNode Node { get; private set; }

        public override object Text
        {
            get
            {
                return Node.Name;
            }
        }

        public static Image LoadIcon(string name)
        {
            return null;
        }

        public override object Icon
        {
            get
            {
                return LoadIcon("Folder.png");
            }
        }

        public override object ExpandedIcon
        {
            get
            {
                return LoadIcon("FolderOpened.png");
            }
        }

        public override bool CanDelete()
        {
            return false;
        }

        public override void Delete()
        {
            Parent.Children.Remove(this);
        }

        protected override void LoadChildren()
        {
            if (Node.HasChildNodes)
            {
                // Enumerating ChildNodes here is what runs the deferred member and list iterators,
                // so values are read only when the user expands a node.
                Children.AddRange(Node.ChildNodes.Select(node => node.ToSharpTreeNode()));
            }
        }
    }
}

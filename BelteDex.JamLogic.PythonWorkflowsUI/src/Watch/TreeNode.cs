/*
 * Defines the basic watch-tree node: display fields, a parent link and a child sequence, with
 * equality and ordering by Name so sibling lists can be sorted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    public class TreeNode : IComparable<TreeNode>
    {
        public ImageSource ImageSource { get; set; }
        public string Name { get; set; }
        public string ImageName { get; set; }
        public string FullName { get; set; }
        public string Text { get; set; }
        public string Type { get; set; }
        public TreeNode Parent { get; protected set; }
        public virtual IEnumerable<TreeNode> ChildNodes { get; set; }
        public virtual bool HasChildNodes
        {
            get
            {
                // Any non-null sequence counts, even one that yields nothing, and the sequence is
                // not enumerated to decide.
                return ChildNodes != null;
            }
        }
        public bool CanSetText { get; protected set; }
        public bool IsPinned { get; set; }

        public TreeNode(TreeNode parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// A node without parent or children, such as the root of a watch tree.
        /// </summary>
        public TreeNode(ImageSource iconImage, string name, string text, string type)
            : this(iconImage, name, text, type, null, null)
        {
        }

        public TreeNode(ImageSource iconImage, string name, string text, string type, TreeNode parent, Func<TreeNode, IEnumerable<TreeNode>> childNodes)
            : this(parent)
        {
            ImageSource = iconImage;
            Name = name;
            Text = text;
            Type = type;
            if (childNodes != null)
            {
                // The factory runs at once, after Name, Text and Type are set, and receives this
                // node as the parent; whatever it returns, iterator or list, is stored.
                ChildNodes = childNodes.Invoke(this);
            }
        }

        public override bool Equals(object obj)
        {
            TreeNode node = obj as TreeNode;
            if (node == null)
                return false;
            // Two nodes are equal when their names match, whatever their Text or Type.
            return Name == node.Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public int CompareTo(TreeNode other)
        {
            // Ordinal, case-sensitive comparison by Name; List.Sort in ExpressionNode relies on
            // it.
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }

        public bool SetText(string newValue)
        {
            return false;
        }
    }
}

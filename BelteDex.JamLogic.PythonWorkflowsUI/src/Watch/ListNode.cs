using System.Collections;
using System.Collections.Generic;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    /// <summary>
    /// Main node pointing to list or collection when type is expanded in inspect window
    /// </summary>
    public sealed class ListNode : TreeNode
    {
        public ListNode(TreeNode parent, System.Collections.IList targetListObject)
            : base(parent)
        {
            var listObj = targetListObject;
            Name = "IList";
            // Count is captured once. HasChildNodes reflects that snapshot, while the items
            // themselves are read only when the node is expanded.
            _listCount = listObj.Count;
            ChildNodes = ExpressionNode.LazyGetItemsOfIList(this, listObj);
        }

        readonly int _listCount;

        public override bool HasChildNodes
        {
            get
            {
                return _listCount > 0;
            }
        }
    }
}

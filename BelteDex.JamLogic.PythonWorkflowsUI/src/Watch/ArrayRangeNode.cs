using System;
using System.Collections.Generic;
using System.Linq;

namespace BelteDex.JamLogic.PythonWorkflowsUI.Watch
{
    /// <summary>
    /// The items of an array, read on expansion. Up to 100 items are listed as [i]; a longer range
    /// is split into sub-ranges "[first..last]" of at most 100 items (or 100 sub-ranges) each.
    /// </summary>
    public sealed class ArrayRangeNode : TreeNode
    {
        private const int MaxChildren = 100;

        public ArrayRangeNode(TreeNode parent, object instance)
            : this(parent, (Array)instance, 0, ((Array)instance).Length)
        {
        }

        private ArrayRangeNode(TreeNode parent, Array array, int first, int count)
            : base(parent)
        {
            Name = "[" + first + ".." + (first + count - 1) + "]";
            Text = string.Empty;
            ChildNodes = GetChildNodes(array, first, count);
        }

        private IEnumerable<TreeNode> GetChildNodes(Array array, int first, int count)
        {
            if (count <= MaxChildren)
            {
                // Multi-dimensional arrays are listed in storage order, with flat indices.
                foreach (var (item, i) in array.Cast<object>().Skip(first).Take(count).Select((item, i) => (item, i)))
                {
                    yield return new ExpressionNode(this, "[" + (first + i) + "]", item, true);
                }

                yield break;
            }

            var size = MaxChildren;
            while (count > size * MaxChildren)
            {
                size *= MaxChildren;
            }

            for (var start = first; start < first + count; start += size)
            {
                yield return new ArrayRangeNode(this, array, start, Math.Min(size, first + count - start));
            }
        }
    }
}

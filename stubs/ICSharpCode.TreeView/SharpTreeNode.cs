// Plain stand-in for the ICSharpCode.TreeView package (not served): only the members this
// repository calls (011 TreeNodeWrapper derives from SharpTreeNode; WorkflowEditorViewModel fills
// the root's children). A node holds its children and parent; a lazy node loads its children once,
// when first expanded.
using System.Collections.ObjectModel;

namespace ICSharpCode.TreeView;

public class SharpTreeNode
{
    private bool _isExpanded;

    public SharpTreeNode()
    {
        Children = new SharpTreeNodeCollection(this);
    }

    public SharpTreeNode Parent { get; internal set; }

    public SharpTreeNodeCollection Children { get; }

    public virtual object Text => null;

    public virtual object Icon => null;

    public virtual object ExpandedIcon => Icon;

    /// <summary>
    /// When set, the children are not there yet: LoadChildren supplies them on first expansion.
    /// </summary>
    public bool LazyLoading { get; set; }

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            if (_isExpanded == value) return;
            if (value)
                EnsureLazyChildren();
            _isExpanded = value;
        }
    }

    public void EnsureLazyChildren()
    {
        if (!LazyLoading) return;
        LazyLoading = false;
        LoadChildren();
    }

    protected virtual void LoadChildren()
    {
        throw new NotSupportedException(GetType().Name + " does not support lazy loading");
    }

    public virtual bool CanDelete()
    {
        return false;
    }

    public virtual void Delete()
    {
        throw new NotSupportedException(GetType().Name + " does not support deletion");
    }
}

/// <summary>
/// The children of one node; adding a node makes this node its parent, removing it clears that.
/// </summary>
public sealed class SharpTreeNodeCollection : ObservableCollection<SharpTreeNode>
{
    private readonly SharpTreeNode _parent;

    internal SharpTreeNodeCollection(SharpTreeNode parent)
    {
        _parent = parent;
    }

    public void AddRange(IEnumerable<SharpTreeNode> nodes)
    {
        foreach (var node in nodes)
            Add(node);
    }

    protected override void InsertItem(int index, SharpTreeNode item)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (item.Parent != null)
            throw new ArgumentException("The node already has a parent.", nameof(item));
        base.InsertItem(index, item);
        item.Parent = _parent;
    }

    protected override void SetItem(int index, SharpTreeNode item)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (item.Parent != null)
            throw new ArgumentException("The node already has a parent.", nameof(item));
        this[index].Parent = null;
        base.SetItem(index, item);
        item.Parent = _parent;
    }

    protected override void RemoveItem(int index)
    {
        this[index].Parent = null;
        base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
        foreach (var node in this)
            node.Parent = null;
        base.ClearItems();
    }
}

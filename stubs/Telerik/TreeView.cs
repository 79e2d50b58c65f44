// Stands in for Telerik UI for WinForms (commercial, not available here): the tree view, on a
// System.Windows.Forms.TreeView whose nodes are RadTreeNode. Only the members the GUI calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// SelectedNodeChanged is raised for every new selection, also one made in code; a click or a
    /// right-click on a node selects it first (Click and DoubleClick then find it selected), and a
    /// right-click on a node raises ContextMenuOpening. Node images are kept in an image list of
    /// the tree, one slot per node.
    /// </summary>
    public class RadTreeView : TreeView, ISupportInitialize
    {
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        private RadTreeNode reportedNode;

        public RadTreeView()
        {
            Nodes = new RadTreeNodeCollection(this);
        }

        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event EventHandler<TreeNodeCheckedEventArgs> NodeCheckedChanged;
        public event EventHandler<TreeViewContextMenuOpeningEventArgs> ContextMenuOpening;

        public new RadTreeNodeCollection Nodes { get; }
        public bool AllowDefaultContextMenu { get; set; }
        public int SpacingBetweenNodes { get; set; }
        public TreeLineStyle LineStyle { get; set; }
        public int TreeIndent { get { return Indent; } set { Indent = value; } }
        public string ThemeName { get; set; }

        public new RadTreeNode SelectedNode
        {
            get { return (RadTreeNode)base.SelectedNode; }
            set
            {
                base.SelectedNode = value;
                // The base tree raises no AfterSelect when the selection is cleared.
                ReportSelection(value);
            }
        }

        public void BringIntoView(RadTreeNode node)
        {
            node.EnsureVisible();
        }

        internal void ShowImage(RadTreeNode node)
        {
            if (node.Image == null)
                return;
            if (ImageList == null)
                ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = node.Image.Size };
            if (node.ImageIndex < 0 || node.ImageIndex >= ImageList.Images.Count)
            {
                ImageList.Images.Add(node.Image);
                node.ImageIndex = node.SelectedImageIndex = ImageList.Images.Count - 1;
            }
            else
            {
                ImageList.Images[node.ImageIndex] = node.Image;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            ReportSelection((RadTreeNode)e.Node);
        }

        /// <summary>
        /// Raises SelectedNodeChanged once per new selection (the base tree selects its node again
        /// when its handle is made).
        /// </summary>
        private void ReportSelection(RadTreeNode node)
        {
            if (node == reportedNode)
                return;
            reportedNode = node;
            SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(node));
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            NodeCheckedChanged?.Invoke(this, new TreeNodeCheckedEventArgs((RadTreeNode)e.Node));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Node != null && hit.Location != TreeViewHitTestLocations.StateImage)
                SelectedNode = (RadTreeNode)hit.Node;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            RadTreeNode node = (RadTreeNode)GetNodeAt(e.Location);
            if (e.Button == MouseButtons.Right && node != null)
                ContextMenuOpening?.Invoke(this, new TreeViewContextMenuOpeningEventArgs(node));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A tree node; one made from a text has that text as its Name.</summary>
    public class RadTreeNode : TreeNode
    {
        private Image image;

        public RadTreeNode(string text) : base(text)
        {
            Name = text;
        }

        public RadTreeNode(string text, Image image) : this(text)
        {
            this.image = image;
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                (TreeView as RadTreeView)?.ShowImage(this);
            }
        }

        public bool Selected
        {
            get { return IsSelected; }
            set
            {
                if (value)
                    ((RadTreeView)TreeView).SelectedNode = this;
            }
        }
    }

    public class RadTreeNodeCollection : IEnumerable
    {
        private readonly RadTreeView treeView;

        internal RadTreeNodeCollection(RadTreeView treeView)
        {
            this.treeView = treeView;
        }

        private TreeNodeCollection Nodes { get { return ((TreeView)treeView).Nodes; } }

        public int Count { get { return Nodes.Count; } }
        public RadTreeNode this[int index] { get { return (RadTreeNode)Nodes[index]; } }

        public void Add(RadTreeNode node)
        {
            Nodes.Add(node);
            treeView.ShowImage(node);
        }

        /// <summary>
        /// Removes the nodes and their images, leaving no selection (the base tree would select
        /// each next node in turn as the selected one is removed).
        /// </summary>
        public void Clear()
        {
            treeView.SelectedNode = null;
            Nodes.Clear();
            treeView.ImageList?.Images.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        /// <summary>The node, null when the selection is cleared.</summary>
        public RadTreeNode Node { get; }
    }

    public class TreeNodeCheckedEventArgs : RadTreeViewEventArgs
    {
        public TreeNodeCheckedEventArgs(RadTreeNode node) : base(node) { }
    }

    public class TreeViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        public TreeViewContextMenuOpeningEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; }
    }

    public enum TreeLineStyle { Solid }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Tool String Display.
    /// </summary>
    public partial class ToolStringDisplay : UserControl
    {
        private const string PowerOnText = "     PWR ON";
        private const string PowerOffText = "     PWR OFF";

        /// <summary>
        /// 10
        /// </summary>
        private const int PlugImageOffset = 10;

        /// <summary>
        /// 19
        /// </summary>
        private const int ReleaseBallisticImageOffset = 19;

        /// <summary>
        /// 30
        /// </summary>
        private const int ErtClosedImageOffset = 30;
        private const int ErtOpenedImageOffset = 39;

        private const int ShotImageIndex = 1;
        private const int SkippedImageIndex = 6;
        private const int ErtUnknownImageIndex = 28;
        private const int ErtInvalidImageIndex = 29;

        public ToolStringDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when a node of the tool string is clicked.
        /// </summary>
        public event EventHandler<RadTreeViewEventArgs> NodeClicked;

        /// <summary>
        /// Occurs when a node of the tool string is double-clicked.
        /// </summary>
        public event EventHandler<RadTreeViewEventArgs> NodeDoubleClicked;

        /// <summary>
        /// Occurs when skipping a switch is requested.
        /// </summary>
        public event EventHandler<TreeViewContextMenuOpeningEventArgs> NodeContextMenuOpening;

        public bool IsERTChecked { get; set; }

        public bool PowerOn
        {
            set
            {
                // Setting PowerOn has no effect until the tree has been built with its header
                // node.
                if (treeView.Nodes.Count > 0)
                    treeView.Nodes[0].Text = value ? PowerOnText : PowerOffText;
            }
        }
        /// <summary>
        /// Gets whether the tool string is completed or not at the moment.
        /// </summary>
        private bool IsToolStringComplete
        {
            get
            {
                // The tree always holds one header node plus one node per item. A count mismatch
                // means the tree is stale, and the refresh methods then do nothing until
                // RebuildTree runs.
                return AppContext.Session.ActiveString != null && AppContext.Session.ActiveString.Items.Count == treeView.Nodes.Count - 1;
            }
        }

        public string GetNodeText(int index)
        {
            return treeView.Nodes[index].Text;
        }


        #region Update event handling

        private void ToolStringDisplay_Load(object sender, EventArgs e)
        {
            RebuildTree();
        }

        /// <summary>
        /// Updates the control with the newly set active tool string.
        /// </summary>
        public void RebuildTree()
        {
            treeView.Nodes.Clear();
            // The header always starts as power off. It is updated later through PowerOn.
            treeView.Nodes.Add(new RadTreeNode(PowerOffText, imageList.Images["wlccl.bmp"]));
            if (AppContext.Session.ActiveString != null)
            {
                // UpdateHeader runs before the nodes are added, as it sets the plug icon from the
                // whole string.
                UpdateHeader();


                for (int i = 0; i < AppContext.Session.ActiveString.Items.Count; i++)
                {
                    ToolNode n = AppContext.Session.ActiveString.Items[i];
                    RadTreeNode nd = new RadTreeNode(n.ToString(), GetNodeImage(n));
                    nd.ToolTipText = GetNodeToolTip(n);
                    treeView.Nodes.Add(nd);

                    treeView.BringIntoView(nd);
                }
            }
            treeView.Refresh();
        }

        /// <summary>
        /// Refreshes all nodes (items) without selecting anything new.
        /// </summary>
        public void RefreshAllNodes()
        {
            if (IsToolStringComplete)
            {
                UpdateHeader();
                for (int i = 0; i < AppContext.Session.ActiveString.Items.Count; i++)
                    UpdateNode(i, false);
                treeView.Refresh();
            }
        }

        /// <summary>
        /// Refreshes only the given tool node, optionally selcting that node.
        /// </summary>
        public void RefreshNode(int index, bool select)
        {
            // Only an index inside the tool string is refreshed. Any other index is ignored
            // silently.
            if (IsToolStringComplete && index >= 0 && index < AppContext.Session.ActiveString.Count)
            {
                UpdateHeader();
                UpdateNode(index, select);
                treeView.Refresh();
            }
        }

        /// <summary>
        /// Clears the selection, so no switch of the list is shown as the current one.
        /// </summary>
        public void ClearSelection()
        {
            treeView.SelectedNode = null;
        }

        private void UpdateHeader()
        {
            labelNameValue.Text = AppContext.Session.ActiveString.Name;
            labelRIHValue.Text = AppContext.Session.ActiveString.Count.ToString(TextFormatter.TextFormat);
            pictureBoxPlug.Visible = AppContext.Session.ActiveString.Items.Exists(n => n is PlugNode || n is H1PlugNode);
        }

        private void UpdateNode(int index, bool select = true)
        {
            ToolNode tn = AppContext.Session.ActiveString.Items[index];
            // Tree node 0 is the power header, so tool item i sits at tree node i + 1.
            RadTreeNode nd = treeView.Nodes[index + 1];
            nd.Image = GetNodeImage(tn);
            nd.ToolTipText = GetNodeToolTip(tn);
            if (select)
            {
                nd.Selected = true;
                treeView.BringIntoView(nd);
            }
        }



        /// <summary>
        /// Returns the proper image for the given node, according to the current state.
        /// </summary>
        private Image GetNodeImage(ToolNode node)
        {
            // The image index starts as the node state's numeric value (0–9 for plain guns). Each
            // tool family is then shifted into its own block of the image list. For example, a
            // plug in state 4 gets 4 + 10 = 14, which is "plugarm.bmp". These offsets must stay in
            // step with the key order set in InitializeComponent.
            int index = node.IsSkipped ? SkippedImageIndex : (int)node.NodeState;
            if (node is GunNode)
            {
                GunNode gun = node as GunNode;
                if (gun.IsFired)
                    index = ShotImageIndex; // We always use the shot image for nodes after the gun has been fired.
                if (gun is PlugNode || gun is H1PlugNode)
                {
                    index += PlugImageOffset;
                    // UpdateHeader also shows this icon whenever the string holds a plug, so
                    // refreshing a single other node keeps it.
                    pictureBoxPlug.Visible = true;
                }
                else if (gun is ReleaseToolBallisticNode)
                    index += ReleaseBallisticImageOffset;
            }
            else if (node is MotorizedReleaseToolNode && IsERTChecked)
            {
                MotorizedReleaseToolNode releaseTool = node as MotorizedReleaseToolNode;

                // The unknown and invalid icons apply only to nodes that are not skipped. A
                // skipped ERT falls through to the closed or opened block with index 6, so it gets
                // 36 or 45.
                if (releaseTool.ReleaseState == ERTState.Unknown && !node.IsSkipped)
                    index = ErtUnknownImageIndex;
                else if (releaseTool.ReleaseState == ERTState.Invalid && !node.IsSkipped)
                    index = ErtInvalidImageIndex;
                else if (releaseTool.ReleaseState == ERTState.Closed)
                    index += ErtClosedImageOffset;
                else
                    index += ErtOpenedImageOffset;
            }
            return imageList.Images[index];
        }


        /// <summary>
        /// Returns the proper tool tip for the given node, according to the current state.
        /// </summary>
        private string GetNodeToolTip(ToolNode node)
        {
            // The separator is added only when both a status and a positive depth will be printed.
            // This way the tooltip never starts or ends with ", ".
            string separator = !String.IsNullOrEmpty(node.Status) && node.ShotDepth > 0 ? ", " : "";
            // The depth is truncated to whole inches before it is converted to the display unit.
            float depth = AppContext.Session.AppSettings.ConvertInchesToUnit((int)node.ShotDepth);
            string toolTip = node.Status + separator + (depth > 0 ? TextFormatter.Format("Shot Depth = {0:0.#} {1}", depth, AppContext.Session.AppSettings.Data.DepthUnit) : "");
            // The hint is written only if a handler is attached when the tooltip is built.
            // Handlers attached later show up only after the node is refreshed.
            if (NodeContextMenuOpening != null)
                toolTip += "\n\nRight-click to skip this switch and all the switches below";
            // Trimming removes the leading blank lines when neither a status nor a depth was
            // written.
            toolTip = toolTip.Trim();
            return toolTip;
        }

        #endregion


        #region Event handling

        private void treeView_DoubleClick(object sender, EventArgs e)
        {
            // Any exception thrown by a subscriber is shown here.
            try
            {
                RadTreeNode item = treeView.SelectedNode;
                if (item != null)
                {
                    RadTreeViewEventArgs re = new RadTreeViewEventArgs(item);
                    if (NodeDoubleClicked != null)
                        NodeDoubleClicked(this, re);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tool String Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void treeView_Click(object sender, EventArgs e)
        {
            try
            {
                RadTreeNode item = treeView.SelectedNode;
                if (item != null)
                {
                    RadTreeViewEventArgs re = new RadTreeViewEventArgs(item);
                    if (NodeClicked != null)
                        NodeClicked(this, re);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tool String Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void treeView_ContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
        {
            // The built-in context menu is always suppressed. The event is raised only for a
            // selected tool node, never for the header, and only when a handler is attached.
            e.Cancel = true;
            if (treeView.SelectedNode != null && treeView.SelectedNode.Index > 0 && NodeContextMenuOpening != null)
                NodeContextMenuOpening(this, e);
        }

        #endregion
    }
}

/*
 * Shows a fixed legend: a titled group box holding a tree view of eleven state names, each with an
 * icon from a resource image list and most with a hover tooltip.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GunControl
{
    public class LegendControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        private Telerik.WinControls.UI.RadGroupBox groupBox;
        private System.Windows.Forms.TreeView treeView;

        public LegendControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each node picks its icon by position in imageList, so reordering the image stream or its
        /// keys changes which icon a state shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendControl));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Power Off", 0, 0);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Query", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Switch OK", 7, 7);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Hibernate", 3, 3);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Armed", 4, 4);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Fireable", 5, 5);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Fired", 6, 6);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Skipped", 9, 9);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Not Fired", 2, 2);
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Plug Skipped", 10, 10);
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Plug Set", 11, 11);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.treeView = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "pwroff.bmp");
            this.imageList.Images.SetKeyName(1, "pwrup.bmp");
            this.imageList.Images.SetKeyName(2, "gunrun.bmp");
            this.imageList.Images.SetKeyName(3, "gunhib.bmp");
            this.imageList.Images.SetKeyName(4, "gunarm.bmp");
            this.imageList.Images.SetKeyName(5, "gunfire.bmp");
            this.imageList.Images.SetKeyName(6, "gunsht.bmp");
            this.imageList.Images.SetKeyName(7, "gunok.bmp");
            this.imageList.Images.SetKeyName(8, "wlccl.bmp");
            this.imageList.Images.SetKeyName(9, "gunskp.bmp");
            this.imageList.Images.SetKeyName(10, "plugskp.bmp");
            this.imageList.Images.SetKeyName(11, "plugsht.bmp");
            // 
            // groupBox
            // 
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.treeView);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.groupBox.HeaderText = "Tool Legend";
            this.groupBox.Location = new System.Drawing.Point(4, 4);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(210, 269);
            this.groupBox.TabIndex = 0;
            this.groupBox.Text = "Tool Legend";
            // 
            // treeView
            // 
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(10, 27);
            this.treeView.Margin = new System.Windows.Forms.Padding(0);
            this.treeView.Name = "treeView";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "Power Off";
            treeNode1.ToolTipText = "No Power to Gun";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "Node1";
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Query";
            treeNode3.ImageIndex = 7;
            treeNode3.Name = "Node2";
            treeNode3.SelectedImageIndex = 7;
            treeNode3.Text = "Switch OK";
            treeNode4.ImageIndex = 3;
            treeNode4.Name = "Node3";
            treeNode4.SelectedImageIndex = 3;
            treeNode4.Text = "Hibernate";
            treeNode4.ToolTipText = "Switch Hibernate, Power to next switch";
            treeNode5.ImageIndex = 4;
            treeNode5.Name = "Node4";
            treeNode5.SelectedImageIndex = 4;
            treeNode5.Text = "Armed";
            treeNode5.ToolTipText = "Switch Armed";
            treeNode6.ImageIndex = 5;
            treeNode6.Name = "Node5";
            treeNode6.SelectedImageIndex = 5;
            treeNode6.Text = "Fireable";
            treeNode6.ToolTipText = "Switch Ready to Fire";
            treeNode7.ImageIndex = 6;
            treeNode7.Name = "Node6";
            treeNode7.SelectedImageIndex = 6;
            treeNode7.Text = "Fired";
            treeNode7.ToolTipText = "Switch has been previously fired";
            treeNode8.ImageIndex = 9;
            treeNode8.Name = "Node7";
            treeNode8.SelectedImageIndex = 9;
            treeNode8.Text = "Skipped";
            treeNode8.ToolTipText = "Switch has been previously Skipped";
            treeNode9.ImageIndex = 2;
            treeNode9.Name = "Node8";
            treeNode9.SelectedImageIndex = 2;
            treeNode9.Text = "Not Fired";
            treeNode9.ToolTipText = "Switch Active";
            treeNode10.ImageIndex = 10;
            treeNode10.Name = "Node9";
            treeNode10.SelectedImageIndex = 10;
            treeNode10.Text = "Plug Skipped";
            treeNode10.ToolTipText = "Switch has been previously Skipped";
            treeNode11.ImageIndex = 11;
            treeNode11.Name = "Node10";
            treeNode11.SelectedImageIndex = 11;
            treeNode11.Text = "Plug Set";
            treeNode11.ToolTipText = "Plug has been previously fired";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11});
            this.treeView.RightToLeftLayout = true;
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(191, 230);
            this.treeView.TabIndex = 2;
            // 
            // LegendControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ControlLegend";
            this.Size = new System.Drawing.Size(216, 273);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;
using Talvevex.Communication;

namespace GunControl
{
    /// <summary>
    /// Tool String Display.
    /// </summary>
    partial class ToolStringDisplay
    {
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Load -= ToolStringDisplay_Load;
                if (treeView != null)
                {
                    treeView.Click -= treeView_Click;
                    treeView.DoubleClick -= treeView_DoubleClick;
                    treeView.ContextMenuOpening -= treeView_ContextMenuOpening;
                    treeView.Nodes.Clear();
                }

                if (imageList != null)
                    imageList.Images.Clear();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolStringDisplay));
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.labelRIHValue = new Telerik.WinControls.UI.RadLabel();
            this.labelNameValue = new Telerik.WinControls.UI.RadLabel();
            this.pictureBoxPlug = new System.Windows.Forms.PictureBox();
            this.treeView = new Telerik.WinControls.UI.RadTreeView();
            this.labelRIH = new Telerik.WinControls.UI.RadLabel();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.labelRIHValue);
            this.groupBox.Controls.Add(this.labelNameValue);
            this.groupBox.Controls.Add(this.pictureBoxPlug);
            this.groupBox.Controls.Add(this.treeView);
            this.groupBox.Controls.Add(this.labelRIH);
            this.groupBox.Controls.Add(this.labelName);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox.HeaderText = "Active Tool String";
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(220, 472);
            this.groupBox.TabIndex = 0;
            this.groupBox.Text = "Active Tool String";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // labelRIHValue
            // 
            this.labelRIHValue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRIHValue.Location = new System.Drawing.Point(62, 50);
            this.labelRIHValue.MaximumSize = new System.Drawing.Size(40, 0);
            this.labelRIHValue.Name = "labelRIHValue";
            this.labelRIHValue.RootElement.MaxSize = new System.Drawing.Size(40, 0);
            this.labelRIHValue.Size = new System.Drawing.Size(20, 24);
            this.labelRIHValue.TabIndex = 7;
            this.labelRIHValue.Text = "--";
            this.labelRIHValue.TextWrap = false;
            // 
            // labelNameValue
            // 
            this.labelNameValue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNameValue.Location = new System.Drawing.Point(62, 23);
            this.labelNameValue.MaximumSize = new System.Drawing.Size(142, 0);
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.RootElement.MaxSize = new System.Drawing.Size(142, 0);
            this.labelNameValue.Size = new System.Drawing.Size(20, 24);
            this.labelNameValue.TabIndex = 6;
            this.labelNameValue.Text = "--";
            this.labelNameValue.TextWrap = false;
            // 
            // pictureBoxPlug
            // 
            this.pictureBoxPlug.Image = global::ImageResources.plugicon;
            this.pictureBoxPlug.Location = new System.Drawing.Point(175, 53);
            this.pictureBoxPlug.Name = "pictureBoxPlug";
            this.pictureBoxPlug.Size = new System.Drawing.Size(35, 22);
            this.pictureBoxPlug.TabIndex = 5;
            this.pictureBoxPlug.TabStop = false;
            this.pictureBoxPlug.Visible = false;
            // 
            // treeView
            // 
            this.treeView.AllowDefaultContextMenu = true;
            this.treeView.BackColor = System.Drawing.SystemColors.Control;
            this.treeView.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeView.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView.ForeColor = System.Drawing.Color.Black;
            this.treeView.ItemHeight = 42;
            this.treeView.LineStyle = Telerik.WinControls.UI.TreeLineStyle.Solid;
            this.treeView.Location = new System.Drawing.Point(10, 78);
            this.treeView.Name = "treeView";
            this.treeView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.treeView.ShowLines = true;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(200, 383);
            this.treeView.SpacingBetweenNodes = -2;
            this.treeView.TabIndex = 4;
            this.treeView.ThemeName = "Office2010Blue";
            this.treeView.TreeIndent = 30;
            this.treeView.ContextMenuOpening += treeView_ContextMenuOpening;
            this.treeView.Click += treeView_Click;
            this.treeView.DoubleClick += treeView_DoubleClick;
            // 
            // labelRIH
            // 
            this.labelRIH.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRIH.Location = new System.Drawing.Point(9, 50);
            this.labelRIH.Name = "labelRIH";
            this.labelRIH.Size = new System.Drawing.Size(35, 24);
            this.labelRIH.TabIndex = 2;
            this.labelRIH.Text = "RIH:";
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(9, 23);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(52, 24);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "pwroff.bmp");
            this.imageList.Images.SetKeyName(1, "gunsht.bmp");
            this.imageList.Images.SetKeyName(2, "gunrun.bmp");
            this.imageList.Images.SetKeyName(3, "gunhib.bmp");
            this.imageList.Images.SetKeyName(4, "gunarm.bmp");
            this.imageList.Images.SetKeyName(5, "gunfire.bmp");
            this.imageList.Images.SetKeyName(6, "gunskp.bmp");
            this.imageList.Images.SetKeyName(7, "pwron.bmp");
            this.imageList.Images.SetKeyName(8, "gunok.bmp");
            this.imageList.Images.SetKeyName(9, "wlccl.bmp");
            this.imageList.Images.SetKeyName(10, "plugoff.bmp");
            this.imageList.Images.SetKeyName(11, "plugsht.bmp");
            this.imageList.Images.SetKeyName(12, "plugrun.bmp");
            this.imageList.Images.SetKeyName(13, "plughib.bmp");
            this.imageList.Images.SetKeyName(14, "plugarm.bmp");
            this.imageList.Images.SetKeyName(15, "plugfire.bmp");
            this.imageList.Images.SetKeyName(16, "plugskp.bmp");
            this.imageList.Images.SetKeyName(17, "plugon.bmp");
            this.imageList.Images.SetKeyName(18, "plugok.bmp");
            this.imageList.Images.SetKeyName(19, "releaseballisticoff.bmp");
            this.imageList.Images.SetKeyName(20, "releaseballisticsht.bmp");
            this.imageList.Images.SetKeyName(21, "releaseballisticrun.bmp");
            this.imageList.Images.SetKeyName(22, "releaseballistichib.bmp");
            this.imageList.Images.SetKeyName(23, "releaseballisticarm.bmp");
            this.imageList.Images.SetKeyName(24, "releaseballisticfire.bmp");
            this.imageList.Images.SetKeyName(25, "releaseballisticskp.bmp");
            this.imageList.Images.SetKeyName(26, "releaseballisticon.bmp");
            this.imageList.Images.SetKeyName(27, "releaseballisticok.bmp");
            this.imageList.Images.SetKeyName(28, "ert_unknown.bmp");
            this.imageList.Images.SetKeyName(29, "ert_invalid.bmp");
            this.imageList.Images.SetKeyName(30, "ert_closed_off.bmp");
            this.imageList.Images.SetKeyName(31, "ert_closed_shot.bmp");
            this.imageList.Images.SetKeyName(32, "ert_closed_run.bmp");
            this.imageList.Images.SetKeyName(33, "ert_closed_hib.bmp");
            this.imageList.Images.SetKeyName(34, "ert_closed_arm.bmp");
            this.imageList.Images.SetKeyName(35, "ert_closed_fire.bmp");
            this.imageList.Images.SetKeyName(36, "ert_closed_skipped.bmp");
            this.imageList.Images.SetKeyName(37, "ert_closed_on.bmp");
            this.imageList.Images.SetKeyName(38, "ert_closed_ok.bmp");
            this.imageList.Images.SetKeyName(39, "ert_opened_off.bmp");
            this.imageList.Images.SetKeyName(40, "ert_opened_shot.bmp");
            this.imageList.Images.SetKeyName(41, "ert_opened_run.bmp");
            this.imageList.Images.SetKeyName(42, "ert_opened_hib.bmp");
            this.imageList.Images.SetKeyName(43, "ert_opened_arm.bmp");
            this.imageList.Images.SetKeyName(44, "ert_opened_fire.bmp");
            this.imageList.Images.SetKeyName(45, "ert_opened_skipped.bmp");
            this.imageList.Images.SetKeyName(46, "ert_opened_on.bmp");
            this.imageList.Images.SetKeyName(47, "ert_opened_ok.bmp");
            // 
            // ToolStringDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox);
            this.Name = "ToolStringDisplay";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(225, 472);
            this.Load += ToolStringDisplay_Load;
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private RadGroupBox groupBox;
        private RadTreeView treeView;
        private RadLabel labelRIH;
        private RadLabel labelName;
        private PictureBox pictureBoxPlug;
        private RadLabel labelRIHValue;
        private RadLabel labelNameValue;
        private ImageList imageList;
    }
}

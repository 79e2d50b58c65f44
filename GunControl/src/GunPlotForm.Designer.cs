namespace GunControl
{
    partial class GunPlotForm
    {
        #region Instance fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RealtimeControlChart chart;
        private Telerik.WinControls.UI.RadStatusStrip statusBar;
        private Telerik.WinControls.UI.RadLabelElement labelStatus;
        private Telerik.WinControls.UI.CommandBarSeparator separator1;
        private Telerik.WinControls.UI.RadLabelElement labelDataPoints;
        private Telerik.WinControls.UI.CommandBarSeparator separator2;
        private System.Windows.Forms.Timer timerPlotData;
        private System.Windows.Forms.Timer timerArt;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private Telerik.WinControls.UI.RadButton buttonAbortClose;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBoxControlFire;
        #endregion

        #region Public methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                //Timers
                timerPlotData.Tick -= new System.EventHandler(timerPlotData_Tick);
                timerArt.Tick -= new System.EventHandler(timerArt_Tick);

                buttonAbortClose.Click -= new System.EventHandler(buttonAbortClose_Click);

                if (components != null) { components.Dispose(); }
            }

            base.Dispose(disposing);
        }
        #endregion


        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GunPlotForm));
            this.timerPlotData = new System.Windows.Forms.Timer(this.components);
            this.statusBar = new Telerik.WinControls.UI.RadStatusStrip();
            this.labelStatus = new Telerik.WinControls.UI.RadLabelElement();
            this.separator1 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.labelDataPoints = new Telerik.WinControls.UI.RadLabelElement();
            this.separator2 = new Telerik.WinControls.UI.CommandBarSeparator();
            this.timerArt = new System.Windows.Forms.Timer(this.components);
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonAbortClose = new Telerik.WinControls.UI.RadButton();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxControlFire = new System.Windows.Forms.PictureBox();
            this.chart = new RealtimeControlChart();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbortClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // timerPlotData
            // 
            this.timerPlotData.Interval = 150;
            this.timerPlotData.Tick += new System.EventHandler(this.timerPlotData_Tick);
            // 
            // statusBar
            // 
            this.statusBar.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.statusBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.labelStatus,
            this.separator1,
            this.labelDataPoints,
            this.separator2});
            this.statusBar.Location = new System.Drawing.Point(0, 571);
            this.statusBar.MaximumSize = new System.Drawing.Size(0, 26);
            this.statusBar.MinimumSize = new System.Drawing.Size(0, 26);
            this.statusBar.Name = "statusBar";
            // 
            // 
            // 
            this.statusBar.RootElement.MaxSize = new System.Drawing.Size(0, 26);
            this.statusBar.RootElement.MinSize = new System.Drawing.Size(0, 26);
            this.statusBar.Size = new System.Drawing.Size(662, 26);
            this.statusBar.TabIndex = 2;
            this.statusBar.TabStop = false;
            this.statusBar.ThemeName = "Office2010Blue";
            // 
            // labelStatus
            // 
            this.labelStatus.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelStatus.MaxSize = new System.Drawing.Size(350, 26);
            this.labelStatus.MinSize = new System.Drawing.Size(350, 26);
            this.labelStatus.Name = "labelStatus";
            this.statusBar.SetSpring(this.labelStatus, false);
            this.labelStatus.Text = "Time elapsed: 0 sec";
            this.labelStatus.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.TextWrap = true;
            // 
            // separator1
            // 
            this.separator1.AccessibleDescription = "commandBarSeparator3";
            this.separator1.AccessibleName = "commandBarSeparator3";
            this.separator1.Alignment = System.Drawing.ContentAlignment.TopRight;
            this.separator1.Name = "separator1";
            this.statusBar.SetSpring(this.separator1, false);
            this.separator1.VisibleInOverflowMenu = false;
            // 
            // labelDataPoints
            // 
            this.labelDataPoints.AccessibleDescription = "Points: 0";
            this.labelDataPoints.AccessibleName = "Points: 0";
            this.labelDataPoints.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDataPoints.MaxSize = new System.Drawing.Size(180, 26);
            this.labelDataPoints.MinSize = new System.Drawing.Size(180, 26);
            this.labelDataPoints.Name = "labelDataPoints";
            this.statusBar.SetSpring(this.labelDataPoints, false);
            this.labelDataPoints.Text = "Captured V/I Points: 0";
            this.labelDataPoints.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDataPoints.TextWrap = true;
            this.labelDataPoints.ToolTipText = "Displays the number of data points acquired";
            // 
            // separator2
            // 
            this.separator2.AccessibleDescription = "commandBarSeparator1";
            this.separator2.AccessibleName = "commandBarSeparator1";
            this.separator2.Name = "separator2";
            this.statusBar.SetSpring(this.separator2, false);
            this.separator2.VisibleInOverflowMenu = false;
            // 
            // timerArt
            // 
            this.timerArt.Interval = 500;
            this.timerArt.Tick += new System.EventHandler(this.timerArt_Tick);
            // 
            // buttonAbortClose
            // 
            this.buttonAbortClose.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonAbortClose.Location = new System.Drawing.Point(459, 6);
            this.buttonAbortClose.Name = "buttonAbortClose";
            this.buttonAbortClose.Size = new System.Drawing.Size(135, 32);
            this.buttonAbortClose.TabIndex = 0;
            this.buttonAbortClose.Text = "Close && run &Gun Check";
            this.buttonAbortClose.ThemeName = "Office2010Blue";
            this.buttonAbortClose.Click += new System.EventHandler(this.buttonAbortClose_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(234, 7);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(60, 30);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 22;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBoxControlFire
            // 
            this.pictureBoxControlFire.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxControlFire.Image")));
            this.pictureBoxControlFire.Location = new System.Drawing.Point(297, 8);
            this.pictureBoxControlFire.Name = "pictureBoxControlFire";
            this.pictureBoxControlFire.Size = new System.Drawing.Size(132, 28);
            this.pictureBoxControlFire.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxControlFire.TabIndex = 21;
            this.pictureBoxControlFire.TabStop = false;
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.chart.Location = new System.Drawing.Point(6, 42);
            this.chart.Name = "chart";
            this.chart.Size = new System.Drawing.Size(650, 525);
            this.chart.TabIndex = 1;
            this.chart.TabStop = false;
            // 
            // GunPlotForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(662, 597);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBoxControlFire);
            this.Controls.Add(this.buttonAbortClose);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.statusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(670, 630);
            this.MinimumSize = new System.Drawing.Size(670, 630);
            this.Name = "FormGunPlot";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(670, 630);
            this.Text = "V/I Graph";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GunPlot_FormClosing);
            this.Load += new System.EventHandler(this.GunPlot_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAbortClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

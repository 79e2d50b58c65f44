using Telerik.WinControls.UI;

namespace GunControl
{
	partial class PortSelectorForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                buttonItemOpen.Click -= new System.EventHandler(this.buttonItemOpen_Click);
                buttonItemAutoDetect.Click -= new System.EventHandler(this.buttonItemAutoDetect_Click);
                comboBoxPorts.SelectedIndexChanged -= new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboBoxPorts_SelectedIndexChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		// ***************************************************************************************
		// ***************************************************************************************
		// ***************************************************************************************
		void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortSelectorForm));
            this.groupBoxPortSelector = new Telerik.WinControls.UI.RadGroupBox();
            this.buttonAutoDetect = new Telerik.WinControls.UI.RadSplitButton();
            this.buttonItemAutoDetect = new Telerik.WinControls.UI.RadMenuButtonItem();
            this.buttonItemOpen = new Telerik.WinControls.UI.RadMenuButtonItem();
            this.comboBoxPorts = new Telerik.WinControls.UI.RadDropDownList();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.textBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPortSelector)).BeginInit();
            this.groupBoxPortSelector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAutoDetect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPorts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPortSelector
            // 
            this.groupBoxPortSelector.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBoxPortSelector.Controls.Add(this.buttonAutoDetect);
            this.groupBoxPortSelector.Controls.Add(this.comboBoxPorts);
            this.groupBoxPortSelector.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.groupBoxPortSelector.HeaderAlignment = Telerik.WinControls.UI.HeaderAlignment.Center;
            this.groupBoxPortSelector.HeaderText = "USB COM Port";
            this.groupBoxPortSelector.Location = new System.Drawing.Point(6, 12);
            this.groupBoxPortSelector.Name = "groupBox";
            this.groupBoxPortSelector.Size = new System.Drawing.Size(160, 123);
            this.groupBoxPortSelector.TabIndex = 0;
            this.groupBoxPortSelector.TabStop = false;
            this.groupBoxPortSelector.Text = "USB COM Port";
            this.groupBoxPortSelector.ThemeName = "ControlDefault";
            // 
            // buttonAutoDetect
            // 
            this.buttonAutoDetect.DefaultItem = this.buttonItemAutoDetect;
            this.buttonAutoDetect.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.buttonAutoDetect.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonAutoDetect.ImageAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.buttonAutoDetect.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.buttonItemAutoDetect,
            this.buttonItemOpen});
            this.buttonAutoDetect.Location = new System.Drawing.Point(22, 74);
            this.buttonAutoDetect.Name = "buttonAutoDetect";
            this.buttonAutoDetect.Size = new System.Drawing.Size(117, 32);
            this.buttonAutoDetect.TabIndex = 1;
            this.buttonAutoDetect.Text = "&Auto Detect";
            this.buttonAutoDetect.ThemeName = "Office2010Blue";
            // 
            // buttonItemAutoDetect
            // 
            this.buttonItemAutoDetect.AccessibleDescription = "buttonItemAutoDetect";
            this.buttonItemAutoDetect.AccessibleName = "buttonItemAutoDetect";
            this.buttonItemAutoDetect.ButtonElement.AccessibleDescription = "Scan for Ports";
            this.buttonItemAutoDetect.ButtonElement.AccessibleName = "Scan for Ports";
            this.buttonItemAutoDetect.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.buttonItemAutoDetect.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonItemAutoDetect.Name = "buttonItemAutoDetect";
            this.buttonItemAutoDetect.Text = "&Auto Detect";
            this.buttonItemAutoDetect.Click += new System.EventHandler(this.buttonItemAutoDetect_Click);
            // 
            // buttonItemOpen
            // 
            this.buttonItemOpen.AccessibleDescription = "buttonItemOpen";
            this.buttonItemOpen.AccessibleName = "buttonItemOpen";
            this.buttonItemOpen.ButtonElement.AccessibleDescription = "Open";
            this.buttonItemOpen.ButtonElement.AccessibleName = "Open";
            this.buttonItemOpen.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.buttonItemOpen.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonItemOpen.Name = "buttonItemOpen";
            this.buttonItemOpen.Text = "&Open";
            this.buttonItemOpen.Click += new System.EventHandler(this.buttonItemOpen_Click);
            // 
            // comboBoxPorts
            // 
            this.comboBoxPorts.AutoCompleteDisplayMember = null;
            this.comboBoxPorts.AutoCompleteValueMember = null;
            this.comboBoxPorts.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxPorts.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.comboBoxPorts.Location = new System.Drawing.Point(22, 37);
            this.comboBoxPorts.Name = "comboBoxPorts";
            this.comboBoxPorts.Size = new System.Drawing.Size(117, 27);
            this.comboBoxPorts.TabIndex = 0;
            this.comboBoxPorts.ThemeName = "Office2010Blue";
            this.comboBoxPorts.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboBoxPorts_SelectedIndexChanged);
            // 
            // textBox
            // 
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.textBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox.Location = new System.Drawing.Point(172, 52);
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textBox.Size = new System.Drawing.Size(135, 43);
            this.textBox.TabIndex = 1;
            this.textBox.TabStop = false;
            this.textBox.Text = "Select the port to the\nControlFire® Board";
            this.textBox.WordWrap = false;
            // 
            // PortSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(312, 147);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.groupBoxPortSelector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 160);
            this.Name = "FormPortSelector";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Port Configuration";
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormPortSelector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPortSelector)).EndInit();
            this.groupBoxPortSelector.ResumeLayout(false);
            this.groupBoxPortSelector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonAutoDetect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPorts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		// ***************************************************************************************
		// ***************************************************************************************
		// ***************************************************************************************
        #endregion

        private RadGroupBox groupBoxPortSelector;
        private RadDropDownList comboBoxPorts;
        private RadSplitButton buttonAutoDetect;
        private RadMenuButtonItem buttonItemAutoDetect;
        private RadMenuButtonItem buttonItemOpen;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private System.Windows.Forms.RichTextBox textBox;
    }
}

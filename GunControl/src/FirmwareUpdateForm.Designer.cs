namespace GunControl {
    partial class FirmwareUpdateForm {
        private System.ComponentModel.IContainer components;
        
        private Telerik.WinControls.UI.RadLabel labelFileName;
        private Telerik.WinControls.UI.RadTextBox textBoxFileName;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadDropDownList comboBoxPort;
        private Telerik.WinControls.UI.RadGroupBox groupInstructions;
        private Telerik.WinControls.UI.RadLabel labelPort;
        private System.Windows.Forms.RichTextBox textBoxInstructions;
        private Telerik.WinControls.UI.RadCheckBox checkBoxFirmware;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private Telerik.WinControls.UI.RadTextBox textBox;
        private System.Windows.Forms.ProgressBar progressBar;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadButton buttonUpdate;
        
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdateForm));
            this.labelFileName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxFileName = new Telerik.WinControls.UI.RadTextBox();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.comboBoxPort = new Telerik.WinControls.UI.RadDropDownList();
            this.groupInstructions = new Telerik.WinControls.UI.RadGroupBox();
            this.textBoxInstructions = new System.Windows.Forms.RichTextBox();
            this.labelPort = new Telerik.WinControls.UI.RadLabel();
            this.checkBoxFirmware = new Telerik.WinControls.UI.RadCheckBox();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.textBox = new Telerik.WinControls.UI.RadTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.buttonUpdate = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).BeginInit();
            this.groupInstructions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFirmware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFileName
            // 
            this.labelFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(17, 166);
            this.labelFileName.Name = "labelFileName";
            // 
            // 
            // 
            this.labelFileName.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.labelFileName.Size = new System.Drawing.Size(85, 21);
            this.labelFileName.TabIndex = 3;
            this.labelFileName.Text = "Firmware file:";
            this.labelFileName.ThemeName = "Office2010Blue";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxFileName.Location = new System.Drawing.Point(108, 165);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(282, 23);
            this.textBoxFileName.TabIndex = 4;
            this.textBoxFileName.ThemeName = "Office2010Blue";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBrowse.Location = new System.Drawing.Point(396, 165);
            this.buttonBrowse.Name = "buttonBrowse";
            // 
            // 
            // 
            this.buttonBrowse.RootElement.StringAlignment = System.Drawing.StringAlignment.Center;
            this.buttonBrowse.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "&..";
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.AutoCompleteDisplayMember = null;
            this.comboBoxPort.AutoCompleteValueMember = null;
            this.comboBoxPort.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxPort.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.comboBoxPort.Location = new System.Drawing.Point(108, 130);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(97, 23);
            this.comboBoxPort.TabIndex = 2;
            this.comboBoxPort.ThemeName = "Office2010Blue";
            this.comboBoxPort.Click += new System.EventHandler(this.comboBoxPort_Click);
            // 
            // groupInstructions
            // 
            this.groupInstructions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupInstructions.Controls.Add(this.textBoxInstructions);
            this.groupInstructions.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.groupInstructions.HeaderText = "Instructions (follow order shown)";
            this.groupInstructions.Location = new System.Drawing.Point(17, 12);
            this.groupInstructions.Name = "groupInstructions";
            // 
            // 
            // 
            this.groupInstructions.RootElement.AccessibleDescription = "Instructions (follow order shown)";
            this.groupInstructions.RootElement.AccessibleName = "Instructions (follow order shown)";
            this.groupInstructions.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.groupInstructions.Size = new System.Drawing.Size(404, 105);
            this.groupInstructions.TabIndex = 0;
            this.groupInstructions.TabStop = false;
            this.groupInstructions.Text = "Instructions (follow order shown)";
            this.groupInstructions.ThemeName = "ControlDefault";
            // 
            // textBoxInstructions
            // 
            this.textBoxInstructions.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInstructions.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.textBoxInstructions.Location = new System.Drawing.Point(7, 28);
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.textBoxInstructions.Size = new System.Drawing.Size(392, 71);
            this.textBoxInstructions.TabIndex = 0;
            this.textBoxInstructions.TabStop = false;
            this.textBoxInstructions.Text = "1. Select the COM port.\n2. Power the panel ON.\n3. Click the Update button w" +
                "ithin the first 3 seconds.\n";
            // 
            // labelPort
            // 
            this.labelPort.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPort.Location = new System.Drawing.Point(17, 131);
            this.labelPort.Name = "labelPort";
            // 
            // 
            // 
            this.labelPort.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.labelPort.Size = new System.Drawing.Size(34, 21);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Port:";
            this.labelPort.ThemeName = "Office2010Blue";
            // 
            // checkBoxFirmware
            // 
            this.checkBoxFirmware.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.checkBoxFirmware.Location = new System.Drawing.Point(17, 370);
            this.checkBoxFirmware.Name = "checkBoxFirmware";
            this.checkBoxFirmware.Size = new System.Drawing.Size(278, 21);
            this.checkBoxFirmware.TabIndex = 8;
            this.checkBoxFirmware.Text = "&Notify me when the firmware is out-of-date";
            this.checkBoxFirmware.ThemeName = "Office2010Blue";
            // 
            // textBox
            // 
            this.textBox.AutoSize = false;
            this.textBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.textBox.Location = new System.Drawing.Point(17, 227);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(404, 130);
            this.textBox.TabIndex = 7;
            this.textBox.TabStop = false;
            this.textBox.ThemeName = "Office2010Blue";
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 460);
            this.progressBar.MarqueeAnimationSpeed = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(437, 26);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 10;
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radLabel1.Location = new System.Drawing.Point(17, 201);
            this.radLabel1.Name = "labelLog";
            // 
            // 
            // 
            this.radLabel1.RootElement.StringAlignment = System.Drawing.StringAlignment.Near;
            this.radLabel1.Size = new System.Drawing.Size(32, 21);
            this.radLabel1.TabIndex = 6;
            this.radLabel1.Text = "Log:";
            this.radLabel1.ThemeName = "Office2010Blue";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonUpdate.Location = new System.Drawing.Point(336, 404);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(85, 32);
            this.buttonUpdate.TabIndex = 9;
            this.buttonUpdate.Text = "&Update";
            this.buttonUpdate.TextWrap = true;
            this.buttonUpdate.ThemeName = "Office2010Blue";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // FirmwareUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(437, 486);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.checkBoxFirmware);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.groupInstructions);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.labelFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(445, 519);
            this.MinimumSize = new System.Drawing.Size(445, 519);
            this.Name = "FormPerfPCCPBootloader";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(445, 519);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upgrade the ControlFire® Board Firmware";
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormPerfPCCPBootloader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInstructions)).EndInit();
            this.groupInstructions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxFirmware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

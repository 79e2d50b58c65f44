namespace GunControl
{
    partial class WirelineSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.sliderCheckCurrent.Load -= new System.EventHandler(this.OnLoad_SliderSetting);
                this.sliderCheckCurrent.Leave -= new System.EventHandler(this.OnLeave_SliderSetting);
                this.sliderFireCurrent.Load -= new System.EventHandler(this.OnLoad_SliderSetting);
                this.sliderFireCurrent.Leave -= new System.EventHandler(this.OnLeave_SliderSetting);
                this.sliderCheckVoltage.Load -= new System.EventHandler(this.OnLoad_SliderSetting);
                this.sliderCheckVoltage.Leave -= new System.EventHandler(this.OnLeave_SliderSetting);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WirelineSettingsForm));
            this.grpBoxWlInfo = new Telerik.WinControls.UI.RadGroupBox();
            this.sliderCheckCurrent = new GunControl.SliderControl();
            this.sliderFireCurrent = new GunControl.SliderControl();
            this.sliderCheckVoltage = new GunControl.SliderControl();
            this.btnSave = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnRestore = new Telerik.WinControls.UI.RadButton();
            this.office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxWlInfo)).BeginInit();
            this.grpBoxWlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRestore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxWlInfo
            // 
            this.grpBoxWlInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.grpBoxWlInfo.Controls.Add(this.sliderCheckCurrent);
            this.grpBoxWlInfo.Controls.Add(this.sliderFireCurrent);
            this.grpBoxWlInfo.Controls.Add(this.sliderCheckVoltage);
            this.grpBoxWlInfo.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.grpBoxWlInfo.HeaderText = "W/L Power Supply Settings";
            this.grpBoxWlInfo.Location = new System.Drawing.Point(13, 15);
            this.grpBoxWlInfo.Name = "grpBoxWlInfo";
            this.grpBoxWlInfo.Size = new System.Drawing.Size(295, 145);
            this.grpBoxWlInfo.TabIndex = 0;
            this.grpBoxWlInfo.Text = "W/L Power Supply Settings";
            this.grpBoxWlInfo.ThemeName = "ControlDefault";
            // 
            // sliderCheckCurrent
            // 
            this.sliderCheckCurrent.IsActive = true;
            this.sliderCheckCurrent.InitialValue = 100F;
            this.sliderCheckCurrent.LabelText = "Gun Check Current Limit";
            this.sliderCheckCurrent.Location = new System.Drawing.Point(5, 62);
            this.sliderCheckCurrent.MaximumLimit = 180F;
            this.sliderCheckCurrent.MinimumLimit = 100F;
            this.sliderCheckCurrent.Name = "sliderCheckCurrent";
            this.sliderCheckCurrent.Size = new System.Drawing.Size(284, 34);
            this.sliderCheckCurrent.LargeChange = 25;
            this.sliderCheckCurrent.SmallChange = 1;
            this.sliderCheckCurrent.TabIndex = 1;
            this.sliderCheckCurrent.Tag = "PS ma Setting";
            this.sliderCheckCurrent.Units = "mA";
            this.sliderCheckCurrent.Value = 100F;
            this.sliderCheckCurrent.Load += new System.EventHandler(this.OnLoad_SliderSetting);
            this.sliderCheckCurrent.Leave += new System.EventHandler(this.OnLeave_SliderSetting);
            // 
            // sliderFireCurrent
            // 
            this.sliderFireCurrent.IsActive = true;
            this.sliderFireCurrent.InitialValue = 170F;
            this.sliderFireCurrent.LabelText = "Enable Fire Current Limit";
            this.sliderFireCurrent.Location = new System.Drawing.Point(5, 99);
            this.sliderFireCurrent.MaximumLimit = 180F;
            this.sliderFireCurrent.MinimumLimit = 100F;
            this.sliderFireCurrent.Name = "sliderFireCurrent";
            this.sliderFireCurrent.Size = new System.Drawing.Size(284, 34);
            this.sliderFireCurrent.LargeChange = 25;
            this.sliderFireCurrent.SmallChange = 1;
            this.sliderFireCurrent.TabIndex = 2;
            this.sliderFireCurrent.Tag = "Fire ma Setting";
            this.sliderFireCurrent.Units = "mA";
            this.sliderFireCurrent.Value = 170F;
            this.sliderFireCurrent.Load += new System.EventHandler(this.OnLoad_SliderSetting);
            this.sliderFireCurrent.Leave += new System.EventHandler(this.OnLeave_SliderSetting);
            // 
            // sliderCheckVoltage
            // 
            this.sliderCheckVoltage.IsActive = true;
            this.sliderCheckVoltage.InitialValue = 25F;
            this.sliderCheckVoltage.LabelText = "Communication Voltage";
            this.sliderCheckVoltage.Location = new System.Drawing.Point(5, 25);
            this.sliderCheckVoltage.MaximumLimit = 50F;
            this.sliderCheckVoltage.MinimumLimit = 20F;
            this.sliderCheckVoltage.Name = "sliderCheckVoltage";
            this.sliderCheckVoltage.Size = new System.Drawing.Size(284, 34);
            this.sliderCheckVoltage.LargeChange = 5;
            this.sliderCheckVoltage.SmallChange = 1;
            this.sliderCheckVoltage.TabIndex = 0;
            this.sliderCheckVoltage.Tag = "PS Volt Setting";
            this.sliderCheckVoltage.Units = "V";
            this.sliderCheckVoltage.Value = 25F;
            this.sliderCheckVoltage.Load += new System.EventHandler(this.OnLoad_SliderSetting);
            this.sliderCheckVoltage.Leave += new System.EventHandler(this.OnLeave_SliderSetting);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSave.Location = new System.Drawing.Point(118, 182);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 32);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.TextWrap = true;
            this.btnSave.ThemeName = "Office2010Blue";
            this.btnSave.Click += new System.EventHandler(this.OnClick_btnSave);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Location = new System.Drawing.Point(223, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.ThemeName = "Office2010Blue";
            this.btnCancel.Click += new System.EventHandler(this.OnClick_btnCancel);
            // 
            // btnRestore
            // 
            this.btnRestore.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnRestore.Location = new System.Drawing.Point(13, 182);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(85, 32);
            this.btnRestore.TabIndex = 1;
            this.btnRestore.Text = "&Defaults";
            this.btnRestore.TextWrap = true;
            this.btnRestore.ThemeName = "Office2010Blue";
            this.btnRestore.Click += new System.EventHandler(this.OnClick_btnRestoreDefaults);
            // 
            // WirelineSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(320, 228);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpBoxWlInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormChangeWirelineSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.Text = "W/L PS Settings";
            this.ThemeName = "Office2010Blue";
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxWlInfo)).EndInit();
            this.grpBoxWlInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRestore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox grpBoxWlInfo;
        private Telerik.WinControls.UI.RadButton btnSave;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnRestore;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private SliderControl sliderCheckVoltage;
        private SliderControl sliderFireCurrent;
        private SliderControl sliderCheckCurrent;

    }
}

namespace GunControl
{
    using System.ComponentModel;
    using Talvevex.Communication;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    public partial class ErrorSimulatorForm
    {
        private IContainer components;
        private RadLabel labelType;
        private RadLabel labelPos;
        private RadRadioButton radioButtonOpen;
        private RadRadioButton radioButtonShort;
        private RadStatusStrip statusBar;
        private RadLabelElement labelStatus;
        private RadToggleSwitch toggleSwitch;
        private RadLabel labelState;
        private Telerik.WinControls.Themes.Windows8Theme windows8Theme;
        private RadDropDownList dropDownList;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBoxControlFire;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorSimulatorForm));
            this.labelType = new Telerik.WinControls.UI.RadLabel();
            this.labelPos = new Telerik.WinControls.UI.RadLabel();
            this.radioButtonOpen = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButtonShort = new Telerik.WinControls.UI.RadRadioButton();
            this.statusBar = new Telerik.WinControls.UI.RadStatusStrip();
            this.labelStatus = new Telerik.WinControls.UI.RadLabelElement();
            this.toggleSwitch = new Telerik.WinControls.UI.RadToggleSwitch();
            this.labelState = new Telerik.WinControls.UI.RadLabel();
            this.windows8Theme = new Telerik.WinControls.Themes.Windows8Theme();
            this.dropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxControlFire = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.labelType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonOpen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonShort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // labelType
            this.labelType.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelType.Location = new System.Drawing.Point(14, 48);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(99, 24);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type of error:";
            this.labelType.ThemeName = "Windows8";

            // labelPos
            this.labelPos.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPos.Location = new System.Drawing.Point(14, 85);
            this.labelPos.Name = "labelPos";
            this.labelPos.Size = new System.Drawing.Size(66, 24);
            this.labelPos.TabIndex = 3;
            this.labelPos.Text = "Position:";
            this.labelPos.ThemeName = "Windows8";

            // radioButtonOpen
            this.radioButtonOpen.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonOpen.Location = new System.Drawing.Point(126, 48);
            this.radioButtonOpen.Name = "radioButtonOpen";
            this.radioButtonOpen.Size = new System.Drawing.Size(62, 24);
            this.radioButtonOpen.TabIndex = 1;
            this.radioButtonOpen.Text = "Open";
            this.radioButtonOpen.ThemeName = "Windows8";
            this.radioButtonOpen.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButton_ToggleStateChanged);

            // radioButtonShort
            this.radioButtonShort.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonShort.Location = new System.Drawing.Point(207, 48);
            this.radioButtonShort.Name = "radioButtonShort";
            this.radioButtonShort.Size = new System.Drawing.Size(61, 24);
            this.radioButtonShort.TabIndex = 2;
            this.radioButtonShort.Text = "Short";
            this.radioButtonShort.ThemeName = "Windows8";
            this.radioButtonShort.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radioButton_ToggleStateChanged);

            // statusBar
            this.statusBar.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.statusBar.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.labelStatus});
            this.statusBar.Location = new System.Drawing.Point(0, 171);
            this.statusBar.MaximumSize = new System.Drawing.Size(0, 26);
            this.statusBar.MinimumSize = new System.Drawing.Size(100, 26);
            this.statusBar.Name = "statusBar";
            ((Telerik.WinControls.RadElement)(this.statusBar.RootElement)).MaxSize = new System.Drawing.Size(0, 26);
            ((Telerik.WinControls.RadElement)(this.statusBar.RootElement)).MinSize = new System.Drawing.Size(100, 26);
            this.statusBar.Size = new System.Drawing.Size(282, 26);
            this.statusBar.TabIndex = 7;
            this.statusBar.TabStop = false;
            this.statusBar.ThemeName = "Windows8";

            // labelStatus
            this.labelStatus.AccessibleDescription = "labelStatus";
            this.labelStatus.AccessibleName = "labelStatus";
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.MaxSize = new System.Drawing.Size(0, 26);
            this.labelStatus.MinSize = new System.Drawing.Size(0, 26);
            this.labelStatus.Name = "labelStatus";
            this.statusBar.SetSpring(this.labelStatus, false);
            this.labelStatus.Text = "No errors in the tool string";
            this.labelStatus.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStatus.TextWrap = true;
            this.labelStatus.UseCompatibleTextRendering = false;

            // toggleSwitch
            this.toggleSwitch.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toggleSwitch.Location = new System.Drawing.Point(126, 122);
            this.toggleSwitch.Name = "toggleSwitch";
            this.toggleSwitch.Size = new System.Drawing.Size(62, 25);
            this.toggleSwitch.TabIndex = 6;
            this.toggleSwitch.ThemeName = "Windows8";
            this.toggleSwitch.ThumbTickness = 19;
            this.toggleSwitch.Value = false;
            this.toggleSwitch.ValueChanged += new System.EventHandler(this.toggleSwitch_ValueChanged);

            // labelState
            this.labelState.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelState.Location = new System.Drawing.Point(14, 122);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(44, 24);
            this.labelState.TabIndex = 5;
            this.labelState.Text = "Error:";
            this.labelState.ThemeName = "Windows8";

            // dropDownList
            this.dropDownList.DefaultItemsCountInDropDown = 12;
            this.dropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.dropDownList.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            this.dropDownList.Location = new System.Drawing.Point(126, 85);
            this.dropDownList.Name = "dropDownList";
            this.dropDownList.Size = new System.Drawing.Size(142, 25);
            this.dropDownList.TabIndex = 4;
            this.dropDownList.ThemeName = "Windows8";
            this.dropDownList.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.dropDownList_SelectedIndexChanged);

            // pictureBox1
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(50, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(60, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;

            // pictureBoxControlFire
            this.pictureBoxControlFire.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxControlFire.Image")));
            this.pictureBoxControlFire.Location = new System.Drawing.Point(114, 10);
            this.pictureBoxControlFire.Name = "pictureBoxControlFire";
            this.pictureBoxControlFire.Size = new System.Drawing.Size(132, 25);
            this.pictureBoxControlFire.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxControlFire.TabIndex = 30;
            this.pictureBoxControlFire.TabStop = false;

            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 197);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pictureBoxControlFire);
            this.Controls.Add(this.dropDownList);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.toggleSwitch);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelPos);
            this.Controls.Add(this.radioButtonShort);
            this.Controls.Add(this.radioButtonOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormErrorGenerator";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Error Simulator";
            this.ThemeName = "Windows8";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormErrorGenerator_FormClosing);

            ((System.ComponentModel.ISupportInitialize)(this.labelType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonOpen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonShort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

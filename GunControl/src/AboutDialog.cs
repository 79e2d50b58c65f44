/*
 * Shows a fixed-size about box with the product logo, the software version and the data folder
 * path. The constructor builds the controls and fills the version label from FileManager, and the
 * Load handler then applies the shared background colour from AppContext.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// About box: the logo, the software version and the data folder.
    /// </summary>
    public class AboutDialog : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private PictureBox pictureBoxLogo;
        private RadLabel labelVersion;
        private RadButton buttonOK;

        public AboutDialog()
        {
            InitializeComponent();
            // The newline puts the data folder path on a second line below the version.
            this.labelVersion.Text = FileManager.Version + "\nData folder: " + FileManager.TitanDataPath;
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.pictureBoxLogo = new PictureBox();
            this.labelVersion = new RadLabel();
            this.buttonOK = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // pictureBoxLogo
            //
            this.pictureBoxLogo.Image = ButtonImages.talvevex_titan_logo;
            this.pictureBoxLogo.Location = new Point(13, 13);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Size(284, 100);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabStop = false;
            //
            // labelVersion
            //
            this.labelVersion.Font = new Font("Segoe UI", 9F);
            this.labelVersion.Location = new Point(13, 120);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(284, 36);
            this.labelVersion.TabIndex = 0;
            //
            // buttonOK
            //
            this.buttonOK.Font = new Font("Segoe UI", 9F);
            this.buttonOK.Location = new Point(212, 164);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 32);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // AboutDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(312, 210);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.AboutDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

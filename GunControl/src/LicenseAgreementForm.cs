/*
 * Shows a fixed-size licence dialog that stays on top of other windows and reports acceptance
 * through its DialogResult. The result starts as No and becomes Yes only from the Continue button,
 * which is enabled only while the agree box is ticked. IsOfflineEnabled mirrors the offline
 * checkbox for reading once the dialog closes. The License, Help and About buttons first turn off
 * TopMost so the windows they open can appear above the dialog. The License and Help buttons reuse
 * an already open document window before opening a new one.
 */
namespace GunControl
{
	using System;
	using System.Windows.Forms;
	using Talvevex.CFSoftware;

	public class LicenseAgreementForm : Telerik.WinControls.UI.RadForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private Telerik.WinControls.UI.RadButton buttonLicense;
		private Telerik.WinControls.UI.RadButton buttonHelp;
		private System.Windows.Forms.RichTextBox textBoxDisclaimer;
		private Telerik.WinControls.UI.RadCheckBox checkBoxAgree;
		private Telerik.WinControls.UI.RadButton buttonContinue;
		private System.Windows.Forms.PictureBox pictureBoxControlFire;
		private Telerik.WinControls.UI.RadCheckBox checkBoxOffline;
		private System.Windows.Forms.Label labelVersion;
		private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
		private Telerik.WinControls.UI.RadButton buttonAbout;
		private System.Windows.Forms.PictureBox pictureBoxDemo;

		public LicenseAgreementForm()
		{
			this.InitializeComponent();
			// Preset to No; only the Continue handler changes it to Yes.
			this.DialogResult = DialogResult.No;
		}

		/// <summary>
		/// False until the offline checkbox is toggled on.
		/// </summary>
		public bool IsOfflineEnabled { get; private set; }

		#region EventHandlers

		private void FormLicenseAgreement_Load(object sender, EventArgs e)		
		{
			//display the version number in the label
			labelVersion.Text = FileManager.Version;

			//set the back color of the form and the disclaimer
			this.BackColor = AppContext.GradientColor2;
			// The disclaimer box gets the same colour so it matches the form background.
			textBoxDisclaimer.BackColor = AppContext.GradientColor2;

			//set a tooltip for each control
			this.InitializeToolTips();

			//activate the form to bring it in front of other windows
			this.Activate();
		}

		private void InitializeToolTips()
		{
			//set a tooltip for each button and checkbox
			buttonAbout.ButtonElement.ToolTipText = "Opens the About dialog box.";
			buttonLicense.ButtonElement.ToolTipText = "Displays the software license.";
			buttonHelp.ButtonElement.ToolTipText = "Opens the User Manual.";
			buttonContinue.ButtonElement.ToolTipText = "Connects to the ControlFire® Board then opens the Set-Up screen.";
			checkBoxOffline.ButtonElement.ToolTipText = "Check the box if you do not wish to select a COM port for communication to the ControlFire® Board.";
		}

		private void buttonLicense_Click(object sender, EventArgs e)
		{
			// DocumentOpen hands back the existing window for the document when it reports one;
			// otherwise a new licence window is shown without blocking this dialog.
			Form oForm = null;
			// The form is created TopMost, so this is cleared first or the licence window could
			// open behind it.
			this.TopMost = false;

			//open license agreement document
			if (AppContext.DocumentOpen(LicenseTextForm.LicenseDocument, out oForm))
				oForm.BringToFront();
			else
			{
				oForm = new LicenseTextForm();
				oForm.Show();
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			Form oForm = null;
			this.TopMost = false;

			//open user manual pdf document
			string sMan = FileManager.TitanDataPath + "ControlFire_User_Manual.pdf";

			// An already open manual window is brought forward instead of opening the file a
			// second time.
			if (AppContext.DocumentOpen(sMan, out oForm))
				oForm.BringToFront();
			else
				FileManager.OpenFile(sMan);
		}

		private void buttonAbout_Click(object sender, EventArgs e)
		{
			this.TopMost = false;

			// The about box blocks until closed and is disposed right after.
			using (AboutDialog dlg = new AboutDialog())
			{
				dlg.ShowDialog();
			}
		}

		private void checkBoxAgree_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Continue tracks the agree box both ways, so unticking disables it again.
			this.buttonContinue.Enabled = this.checkBoxAgree.Checked;
		}

		private void checkBoxOffline_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Only the On state counts as offline; any other toggle state reads as false.
			this.IsOfflineEnabled = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
		}

		private void buttonContinue_Click(object sender, EventArgs e)
		{
			// Setting Yes before closing is what marks the agreement as accepted.
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handlers that InitializeComponent attached before the components
				// are disposed.
				this.buttonAbout.Click -= new System.EventHandler(this.buttonAbout_Click);
				this.buttonLicense.Click -= new System.EventHandler(this.buttonLicense_Click);
				this.buttonHelp.Click -= new System.EventHandler(this.buttonHelp_Click);
				this.checkBoxAgree.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxAgree_ToggleStateChanged);
				this.buttonContinue.Click -= new System.EventHandler(this.buttonContinue_Click);

				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a fixed 675×560 window that starts TopMost with Continue disabled, which the
		/// handlers above depend on.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseAgreementForm));
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.buttonLicense = new Telerik.WinControls.UI.RadButton();
			this.buttonHelp = new Telerik.WinControls.UI.RadButton();
			this.textBoxDisclaimer = new System.Windows.Forms.RichTextBox();
			this.checkBoxAgree = new Telerik.WinControls.UI.RadCheckBox();
			this.buttonContinue = new Telerik.WinControls.UI.RadButton();
			this.pictureBoxControlFire = new System.Windows.Forms.PictureBox();
			this.checkBoxOffline = new Telerik.WinControls.UI.RadCheckBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
			this.buttonAbout = new Telerik.WinControls.UI.RadButton();
			this.pictureBoxDemo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLicense)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAgree)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxOffline)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDemo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.ErrorImage = null;
			this.pictureBoxLogo.Image = ButtonImages.talvevex_titan_logo;
			this.pictureBoxLogo.InitialImage = null;
			this.pictureBoxLogo.Location = new System.Drawing.Point(157, 17);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(352, 170);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxLogo.TabIndex = 16;
			this.pictureBoxLogo.TabStop = false;
			// 
			// buttonLicense
			// 
			this.buttonLicense.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonLicense.Location = new System.Drawing.Point(568, 61);
			this.buttonLicense.Name = "buttonLicense";
			this.buttonLicense.Size = new System.Drawing.Size(85, 32);
			this.buttonLicense.TabIndex = 1;
			this.buttonLicense.Text = "&License";
			this.buttonLicense.ThemeName = "Office2010Blue";
			this.buttonLicense.Click += new System.EventHandler(this.buttonLicense_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonHelp.Location = new System.Drawing.Point(568, 105);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(85, 32);
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.ThemeName = "Office2010Blue";
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// textBoxDisclaimer
			// 
			this.textBoxDisclaimer.Location = new System.Drawing.Point(13, 274);
			this.textBoxDisclaimer.Name = "textBoxDisclaimer";
			this.textBoxDisclaimer.ReadOnly = true;
			this.textBoxDisclaimer.Size = new System.Drawing.Size(640, 195);
			this.textBoxDisclaimer.TabIndex = 4;
			this.textBoxDisclaimer.TabStop = false;
			this.textBoxDisclaimer.Text = resources.GetString("textBoxDisclaimer.Text");
			// 
			// checkBoxAgree
			// 
			this.checkBoxAgree.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxAgree.Location = new System.Drawing.Point(13, 486);
			this.checkBoxAgree.Name = "checkBoxAgree";
			this.checkBoxAgree.Size = new System.Drawing.Size(179, 25);
			this.checkBoxAgree.TabIndex = 5;
			this.checkBoxAgree.Text = "&I have read and agree";
			this.checkBoxAgree.ThemeName = "Office2010Blue";
			this.checkBoxAgree.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxAgree_ToggleStateChanged);
			// 
			// buttonContinue
			// 
			this.buttonContinue.Enabled = false;
			this.buttonContinue.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonContinue.Location = new System.Drawing.Point(568, 482);
			this.buttonContinue.Name = "buttonContinue";
			this.buttonContinue.Size = new System.Drawing.Size(85, 32);
			this.buttonContinue.TabIndex = 7;
			this.buttonContinue.Text = "&Continue >";
			this.buttonContinue.ThemeName = "Office2010Blue";
			this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
			// 
			// pictureBoxControlFire
			// 
			this.pictureBoxControlFire.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxControlFire.Image")));
			this.pictureBoxControlFire.Location = new System.Drawing.Point(302, 181);
			this.pictureBoxControlFire.Name = "pictureBoxControlFire";
			this.pictureBoxControlFire.Size = new System.Drawing.Size(132, 28);
			this.pictureBoxControlFire.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxControlFire.TabIndex = 17;
			this.pictureBoxControlFire.TabStop = false;
			// 
			// checkBoxOffline
			// 
			this.checkBoxOffline.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkBoxOffline.Location = new System.Drawing.Point(315, 486);
			this.checkBoxOffline.Name = "checkBoxOffline";
			this.checkBoxOffline.Size = new System.Drawing.Size(118, 25);
			this.checkBoxOffline.TabIndex = 6;
			this.checkBoxOffline.Text = "&Offline Mode";
			this.checkBoxOffline.ThemeName = "Office2010Blue";
			this.checkBoxOffline.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.checkBoxOffline_ToggleStateChanged);
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.labelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.labelVersion.Location = new System.Drawing.Point(413, 244);
			this.labelVersion.MaximumSize = new System.Drawing.Size(240, 0);
			this.labelVersion.MinimumSize = new System.Drawing.Size(240, 0);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(240, 15);
			this.labelVersion.TabIndex = 3;
			this.labelVersion.Text = "ControlFire® Software v. 0.0000";
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonAbout
			// 
			this.buttonAbout.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.buttonAbout.Location = new System.Drawing.Point(568, 17);
			this.buttonAbout.Name = "buttonAbout";
			this.buttonAbout.Size = new System.Drawing.Size(85, 32);
			this.buttonAbout.TabIndex = 0;
			this.buttonAbout.Text = "&About";
			this.buttonAbout.ThemeName = "Office2010Blue";
			this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
			// 
			// pictureBoxDemo
			// 
			this.pictureBoxDemo.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxDemo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDemo.Image")));
			this.pictureBoxDemo.Location = new System.Drawing.Point(239, 180);
			this.pictureBoxDemo.Name = "pictureBoxDemo";
			this.pictureBoxDemo.Size = new System.Drawing.Size(60, 30);
			this.pictureBoxDemo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxDemo.TabIndex = 18;
			this.pictureBoxDemo.TabStop = false;
			// 
			// LicenseAgreementForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(667, 527);
			this.Controls.Add(this.pictureBoxDemo);
			this.Controls.Add(this.buttonAbout);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.checkBoxOffline);
			this.Controls.Add(this.pictureBoxControlFire);
			this.Controls.Add(this.buttonContinue);
			this.Controls.Add(this.checkBoxAgree);
			this.Controls.Add(this.textBoxDisclaimer);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonLicense);
			this.Controls.Add(this.pictureBoxLogo);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(675, 560);
			this.MinimumSize = new System.Drawing.Size(675, 560);
			this.Name = "FormLicenseAgreement";
			this.RootElement.ApplyShapeToControl = true;
			this.RootElement.MaxSize = new System.Drawing.Size(675, 560);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "License Agreement";
			this.ThemeName = "Office2010Blue";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormLicenseAgreement_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLicense)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxAgree)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxControlFire)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkBoxOffline)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonAbout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDemo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

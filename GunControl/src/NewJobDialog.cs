/*
 * Lets the operator name a tool string and pick a switch count, runs a switch search through the
 * session, and saves the result to the job folder. The Create click checks the name, points the
 * log at the job and locks the inputs. It then sets up the test server with the chosen count and
 * starts Session.Create with three callbacks. Those callbacks can arrive off the UI thread, so
 * status text is posted with BeginInvoke and the end handler re-enters through Invoke. While
 * isSearching is set the form cannot close; a failed search unlocks the inputs so the operator can
 * try again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Builds a new tool string from the switches found in the well and saves it as
    /// &lt;name&gt;.gsi in the job folder. The caller reads DialogResult, which is Yes only after
    /// the string has been saved.
    /// </summary>
    public class NewJobDialog : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelName;
        private RadTextBox textBoxName;
        private SliderControl sliderSwitches;
        private RadLabel labelStatus;
        private RadButton buttonCreate;
        private RadButton buttonCancel;
        /// <summary>
        /// Counts passed find results for the current search; each Create click resets it to 0.
        /// </summary>
        private int switchesFound;
        /// <summary>
        /// Set from the Create click until OnEndDone runs; while it is true, FormClosing cancels
        /// every close, including Cancel and the title-bar button.
        /// </summary>
        private bool isSearching;

        public NewJobDialog()
        {
            InitializeComponent();
        }

        private void NewJobDialog_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.buttonCreate.ButtonElement.ToolTipText = "Searches the well for the switches and saves them as a new tool string.";
            this.buttonCancel.ButtonElement.ToolTipText = "Closes the dialog without creating a tool string.";
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            // Because of Trim, a name of only spaces is rejected; the same trimmed text then names
            // the log file, the string and the saved file.
            if (string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
            {
                MessageBox.Show("Type the name of the tool string.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // The search is logged to the new job.
            Logger.JobFileName = Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, this.textBoxName.Text.Trim());
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Create " + this.textBoxName.Text.Trim()
                                 + " with " + (int)this.sliderSwitches.Value + " switches");
            // The inputs stay locked until OnEndDone unlocks them after a failure, so a second
            // search cannot start over a running one.
            this.buttonCreate.Enabled = this.buttonCancel.Enabled = this.textBoxName.Enabled = this.sliderSwitches.Enabled = false;
            this.isSearching = true;
            this.switchesFound = 0;
            this.labelStatus.Text = "Searching for switches...";
            // The virtual board holds the number of switches the operator selected.
            AppContext.TestServer.Create((int)this.sliderSwitches.Value);
            // Only OnStartDone, OnFindDone and OnEndDone are wired here; the two null slots get no
            // handler.
            AppContext.Session.Create(OnStartDone, OnFindDone, null, null, OnEndDone);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void NewJobDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The search reports back to this form, so it stays open until the search ends.
            e.Cancel = this.isSearching;
        }

        private void OnStartDone(object sender, PSEventArgs e)
        {
            ShowStatus(TextFormatter.Format("Power on: {0} V, {1} mA", e.Voltage, e.CurrentNow));
        }

        private void OnFindDone(object sender, QueryEventArgs e)
        {
            // Only passed sequences are counted; for example, one pass shows "Found 1 switch" and
            // three show "Found 3 switches".
            if (e.SequencePassed)
            {
                this.switchesFound++;
                ShowStatus(TextFormatter.Format("Found {0} switch{1}", this.switchesFound, this.switchesFound == 1 ? "" : "es"));
            }
        }

        private void ShowStatus(string text)
        {
            // BeginInvoke posts the call without waiting, so the caller's thread is not held by
            // the UI; on the UI thread the re-entered call finds InvokeRequired false and sets the
            // text.
            if (this.labelStatus.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(ShowStatus), text);
                return;
            }
            this.labelStatus.Text = text;
        }

        /// <summary>
        /// The string is kept only when at least one switch answered; otherwise the error is shown
        /// and the operator can try again.
        /// </summary>
        private void OnEndDone(object sender, SequenceEventArgs e)
        {
            // Invoke waits, so isSearching is cleared and the result handled on the UI thread
            // before the search callback returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<SequenceEventArgs>(OnEndDone), new object[] { sender, e });
                return;
            }
            this.isSearching = false;
            // An empty string is never saved; if Save returns false, DialogResult stays unset and
            // the error names the file that failed.
            if (AppContext.Session.ActiveString.Count > 0)
            {
                AppContext.Session.ActiveString.Name = this.textBoxName.Text.Trim();
                string fileName = Path.Combine(AppContext.Session.AppSettings.Data.JobFolderPath, AppContext.Session.ActiveString.Name + ".gsi");
                if (AppContext.Session.ActiveString.Save(fileName))
                {
                    // isSearching is already false here, so FormClosing lets this Close through
                    // and the caller sees Yes.
                    this.DialogResult = DialogResult.Yes;
                    this.Close();
                    return;
                }
                ErrorForm.ShowError("Create Tool String Error", "Cannot save " + fileName, "", 0);
            }
            else
            {
                ErrorForm.ShowError("Create Tool String Error", e.ErrorMessage, "No switches found.", 0);
            }
            // Both error paths end here, clearing the status and unlocking the inputs for another
            // name or count.
            this.labelStatus.Text = "";
            this.buttonCreate.Enabled = this.buttonCancel.Enabled = this.textBoxName.Enabled = this.sliderSwitches.Enabled = true;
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
        /// Sets the slider range to 1 to 110, starting at 5, and wires the click, Load and
        /// FormClosing handlers, so none of them runs before the constructor calls this.
        /// </summary>
        private void InitializeComponent()
        {
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.labelName = new RadLabel();
            this.textBoxName = new RadTextBox();
            this.sliderSwitches = new SliderControl();
            this.labelStatus = new RadLabel();
            this.buttonCreate = new RadButton();
            this.buttonCancel = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // labelName
            //
            this.labelName.Font = new Font("Segoe UI", 9.75F);
            this.labelName.Location = new Point(13, 16);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(110, 21);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Tool string name:";
            //
            // textBoxName
            //
            this.textBoxName.Font = new Font("Segoe UI", 9.75F);
            this.textBoxName.Location = new Point(130, 14);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(167, 24);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.ThemeName = "Office2010Blue";
            //
            // sliderSwitches
            //
            this.sliderSwitches.IsActive = true;
            this.sliderSwitches.InitialValue = 5F;
            this.sliderSwitches.LabelText = "Number of Switches";
            this.sliderSwitches.LargeChange = 5;
            this.sliderSwitches.Location = new Point(13, 50);
            this.sliderSwitches.MaximumLimit = 110F;
            this.sliderSwitches.MinimumLimit = 1F;
            this.sliderSwitches.Name = "sliderSwitches";
            this.sliderSwitches.Size = new Size(284, 34);
            this.sliderSwitches.SmallChange = 1;
            this.sliderSwitches.TabIndex = 2;
            this.sliderSwitches.Tag = "Switches";
            this.sliderSwitches.Units = "";
            this.sliderSwitches.Value = 5F;
            //
            // labelStatus
            //
            this.labelStatus.Font = new Font("Segoe UI", 9.75F);
            this.labelStatus.Location = new Point(13, 92);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(284, 21);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "";
            //
            // buttonCreate
            //
            this.buttonCreate.Font = new Font("Segoe UI", 9F);
            this.buttonCreate.Location = new Point(118, 122);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new Size(85, 32);
            this.buttonCreate.TabIndex = 4;
            this.buttonCreate.Text = "&Create";
            this.buttonCreate.ThemeName = "Office2010Blue";
            this.buttonCreate.Click += new EventHandler(this.buttonCreate_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Font = new Font("Segoe UI", 9F);
            this.buttonCancel.Location = new Point(212, 122);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 32);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "C&ancel";
            this.buttonCancel.ThemeName = "Office2010Blue";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // NewJobDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(312, 168);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.sliderSwitches);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewJob";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create Tool String";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new FormClosingEventHandler(this.NewJobDialog_FormClosing);
            this.Load += new EventHandler(this.NewJobDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

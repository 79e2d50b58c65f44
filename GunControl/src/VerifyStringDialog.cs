/*
 * Searches the tool string as soon as the dialog appears and closes the dialog when the search
 * ends. The Shown handler loads the test server with the active string's tools and starts a
 * session scan with callbacks. These callbacks run off the UI thread and share three fields: one
 * counts the switches found, one keeps the latest step failure and one says whether the search is
 * still running. The end callback moves to the UI thread, compares the count with AvailableTools,
 * shows an error if they differ, and then closes. Closing is refused for as long as the search is
 * running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Searches the well for the switches of the active tool string as soon as it is shown. The
    /// caller reads DialogResult, which is Yes only when every available switch answered.
    /// </summary>
    public class VerifyStringDialog : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelSettings;
        private RadLabel labelStatus;
        /// <summary>
        /// Counts only finds that passed; it starts at zero for each new dialog and is compared
        /// with AvailableTools when the search ends.
        /// </summary>
        private int switchesFound;
        private bool isSearching;
        /// <summary>
        /// Each failing step overwrites this, so only the latest failure message is kept.
        /// </summary>
        private string faultMessage = "";

        /// <summary>
        /// The two values are only displayed; for example 24 and 30 show "Communication Voltage: 24
        /// V" and "Gun Check Current Limit: 30 mA".
        /// </summary>
        public VerifyStringDialog(short voltage, short currentLimit)
        {
            InitializeComponent();
            this.labelSettings.Text = TextFormatter.Format("Communication Voltage: {0} V\nGun Check Current Limit: {1} mA", voltage, currentLimit);
        }

        private void VerifyStringDialog_Shown(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.isSearching = true;
            this.labelStatus.Text = TextFormatter.Format("Searching for {0} switches...", AppContext.Session.ActiveString.AvailableTools);
            // The virtual board holds the active string, as the well would.
            AppContext.TestServer.Open(AppContext.Session.ActiveString.Tools);
            // OnStepDone is given for two of the callbacks, so a failure from either one is
            // recorded the same way.
            AppContext.Session.Scan(null, OnFindDone, OnStepDone, OnStepDone, OnEndDone);
        }

        private void OnFindDone(object sender, QueryEventArgs e)
        {
            if (e.SequencePassed)
            {
                this.switchesFound++;
                ShowStatus(TextFormatter.Format("Found {0} of {1} switches", this.switchesFound, AppContext.Session.ActiveString.AvailableTools));
            }
            // Forwarding to OnStepDone means a failed find also records its error message.
            OnStepDone(sender, e);
        }

        /// <summary>
        /// The end of the search carries no fault of its own, so the failing step's message is kept
        /// for the error dialog, which picks its kind of fault from it.
        /// </summary>
        private void OnStepDone(object sender, SequenceEventArgs e)
        {
            if (!e.SequencePassed)
            {
                this.faultMessage = e.ErrorMessage;
            }
        }

        private void ShowStatus(string text)
        {
            if (this.labelStatus.InvokeRequired)
            {
                // BeginInvoke does not wait, so the scan thread goes on while the label updates.
                this.BeginInvoke(new Action<string>(ShowStatus), text);
                return;
            }
            this.labelStatus.Text = text;
        }

        private void OnEndDone(object sender, SequenceEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Unlike ShowStatus, this waits until the UI thread has handled the end of the
                // search.
                this.Invoke(new EventHandler<SequenceEventArgs>(OnEndDone), new object[] { sender, e });
                return;
            }
            // Cleared before Close so that the FormClosing handler no longer cancels the close.
            this.isSearching = false;
            // For example, 3 found of 3 available gives Yes; 2 of 3 shows the error instead.
            if (this.switchesFound == AppContext.Session.ActiveString.AvailableTools)
            {
                this.DialogResult = DialogResult.Yes;
            }
            else
            {
                // Trim removes the joining space when one of the two messages is empty.
                ErrorForm.ShowError("Verification Error", (this.faultMessage + " " + e.ErrorMessage).Trim(),
                    TextFormatter.Format("Found {0} of {1} switches.", this.switchesFound, AppContext.Session.ActiveString.AvailableTools), 0);
            }
            // On the error path DialogResult is never set to Yes, so the caller sees a different
            // result.
            this.Close();
        }

        private void VerifyStringDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The search reports back to this form, so it stays open until the search ends.
            e.Cancel = this.isSearching;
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
            this.labelSettings = new RadLabel();
            this.labelStatus = new RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.labelSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // labelSettings
            //
            this.labelSettings.Font = new Font("Segoe UI", 9.75F);
            this.labelSettings.Location = new Point(13, 13);
            this.labelSettings.Name = "labelSettings";
            this.labelSettings.Size = new Size(284, 42);
            this.labelSettings.TabIndex = 0;
            //
            // labelStatus
            //
            this.labelStatus.Font = new Font("Segoe UI", 9.75F);
            this.labelStatus.Location = new Point(13, 64);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(284, 21);
            this.labelStatus.TabIndex = 1;
            //
            // VerifyStringDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(312, 100);
            this.Controls.Add(this.labelSettings);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormVerifyString";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Verify Tool String";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new FormClosingEventHandler(this.VerifyStringDialog_FormClosing);
            this.Shown += new EventHandler(this.VerifyStringDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.labelSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

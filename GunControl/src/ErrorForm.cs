/*
 * Shows a modal error dialog that collects header and detail messages and renders them into a
 * read-only rich text editor, then sizes itself to fit that text. The static ShowError entry point
 * checks the lowercased detail text to pick a specialized subclass form. If nothing matches, it
 * builds a plain ErrorForm whose header lines come from the title, detail and message, then shows
 * it modally and disposes it. Messages must be added before Load, because OnShow builds the
 * document from them at that point. Each Details toggle rebuilds the document and changes buttons
 * and width, and closing the form writes every message to the operator log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Talvevex.CFSoftware;
using Color = System.Drawing.Color;

namespace GunControl
{
    public class ErrorForm : RadForm
    {
        /// <summary>
        /// Added to the editor's vertical scroll maximum to get the form height in SetTextAlign; a
        /// maximum of 200 gives 290, while 40 gives 130 and is raised to the 150 floor.
        /// </summary>
        private const int messageLineHeight = 90;
        /// <summary>
        /// Serves both as the collapsed form width set on Load and as the Close button's X position
        /// while details are expanded.
        /// </summary>
        private const int buttonWidthNormal = 375;

        /// <summary>
        /// Starts false and is flipped only by OnDetails; BuildUpInformation reads it to decide
        /// whether detail paragraphs are rendered.
        /// </summary>
        private bool isShowingDetails;
        private IContainer components;
        private Office2010BlueTheme office2010BlueTheme;
        private RadRichTextEditor textEditor;
        private PictureBox pictureBox;
        private RadButton buttonPS;
        private RadButton buttonDelta;
        private RadButton buttonDetails;
        private RadButton buttonClose;
        private TableLayoutPanel tableLayoutPanel;
        private Panel panel;

        /// <summary>
        /// These two flags only gate whether the PS and Delta buttons are enabled; the buttons
        /// become visible only while details are shown.
        /// </summary>
        private bool _IsPSButtonShown = false;
        private bool _IsDeltaButtonShown = false;
        /// <summary>
        /// Header messages are always rendered; detail messages only while details are expanded.
        /// Both lists are logged on closing, and neither ever holds null or empty strings.
        /// </summary>
        private List<string> headerMessages = new List<string>();
        private List<string> detailMessages = new List<string>();

        #region Constructor & Property Methods

        public ErrorForm(string title)
        {
            InitializeComponent();

            this.Title = title;
            // With these defaults, expanding details enables the PS button but leaves the Delta
            // button disabled unless a caller changes the flag before showing.
            this.IsPSButtonShown = true;
            this.IsDeltaButtonShown = false;

            // Stays hidden until BuildUpInformation finds at least one detail message.
            this.buttonDetails.Visible = false;
        }

        /// <summary>
        /// To Determine if the Button 'W/L PS Settings' is to show or not
        /// </summary>
        public bool IsPSButtonShown
        {
            get { return _IsPSButtonShown; }
            set { _IsPSButtonShown = value; }
        }

        /// <summary>
        /// To Determine if the Button 'Delta Current' is to show or not
        /// </summary>
        public bool IsDeltaButtonShown
        {
            get { return _IsDeltaButtonShown; }
            set { _IsDeltaButtonShown = value; }
        }

        /// <summary>
        /// Returns or sets the title of this form window.  This returns
        /// the value of the text form field.
        /// </summary>

        public string Title
        {
            get { return this.Text; }
            // A null title is stored as an empty caption rather than passed to Text.
            set { this.Text = value ?? string.Empty; }
        }

        #endregion Constructor & Property Methods


        #region Functional Methods

        /// <summary>
        /// Runs on Load: it collapses the width and builds the text, then sizes the height, and
        /// this order matters because the height depends on the laid-out text.
        /// </summary>
        private void OnShow(object sender, EventArgs e)
        {
            this.Width = buttonWidthNormal;
            // Close takes the Delta button's slot so it stays inside the narrowed form.
            this.buttonClose.Location = this.buttonDelta.Location;
            this.buttonDetails.Text = "Show &Details";

            BuildUpInformation();
            SetTextAlign();
        }

        public void AddHeaderMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                headerMessages.Add(message);
            }
        }

        public void AddDetailMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                detailMessages.Add(message);
            }
        }

        /// <summary>
        /// Builds a fresh document on every call, so toggling details re-renders everything rather
        /// than appending. Header lines are centered red semibold with a 50 indent, and detail
        /// lines are left-aligned black with no indent.
        /// </summary>
        private void BuildUpInformation()
        {
            DocumentBuilder docMain = new DocumentBuilder();
            docMain.LeftIndent = 50;
            docMain.ParagraphAlignment = RadTextAlignment.Center;
            foreach (string msg in headerMessages)
            {
                docMain.AddParagraph(msg, Color.Red, "Segoe UI", 14.0, FontWeights.SemiBold);
            }

            this.buttonDetails.Visible = detailMessages.Count > 0;
            if (isShowingDetails)
            {
                docMain.LeftIndent = 0;
                docMain.ParagraphAlignment = RadTextAlignment.Left;
                foreach (string msg in detailMessages)
                {
                    docMain.AddParagraph(msg, Color.Black, "Segoe UI", 14.0, FontWeights.Normal);
                }
            }

            // Clears the old sections before swapping in the new document so the previous text is
            // not kept.
            this.textEditor.Document.Sections.Clear();
            this.textEditor.Document = docMain.Document;
            this.textEditor.Refresh();
        }

        /// <summary>
        /// Moves the caret to the document end, then sizes the form from the scroll bar maximum,
        /// which grows with content height.
        /// </summary>
        private void SetTextAlign()
        {
            this.textEditor.RichTextBoxElement.Document.CaretPosition.MoveToLastPositionInDocument();
            var documentPoint = this.textEditor.Document.CaretPosition;
            PointF viewPoint = this.textEditor.RichTextBoxElement.ActiveEditorPresenter.GetViewPointFromDocumentPosition(documentPoint);
            this.Height = Math.Max(150, this.textEditor.RichTextBoxElement.VerticalScrollBar.Maximum + messageLineHeight);
            this.Refresh();
        }

        /// <summary>
        /// Convenience overload that passes an empty extra message.
        /// </summary>
        public static void ShowError(string title, string detail, short maxCurrent)
        {
            ShowError(title, detail, "", maxCurrent);
        }

        /// <summary>
        /// The checks run in order and the first match wins, so a detail containing both "crc" and
        /// "overcurrent" yields an OverCurrentFault.
        /// </summary>
        public static void ShowError(string title = "", string detail = "", string message = "", short maxCurrent = 0)
        {
            ErrorForm frmError = null;
            // Lowercasing makes every keyword match case-insensitive; the title check below does
            // the same, but the "Create" and "Verification" checks are case-sensitive.
            string lowerDetail = detail.ToLower();

            // Show specialized messages as needed
            if (lowerDetail.Contains("overcurrent"))
            {
                frmError = new OverCurrentFault(title, maxCurrent, message);
            }
            else if (lowerDetail.Contains("switch timeout"))
            {
                frmError = new NoResponseFault(title, message);
            }
            else if (lowerDetail.Contains("the delta current is"))
            {
                frmError = new CurrentLeakFault(title, detail, message);
            }
            else if (lowerDetail.Contains("crc"))
            {
                frmError = new CorruptDataFault(title, detail, message);
            }
            else if (lowerDetail.Contains("unable to open port"))
            {
                // NO detail message needed for this scenario
                frmError = new UsbPortFault(title, message);
            }
            else
            {   // Normal error screen
                frmError = new ErrorForm(title);

                // Flag an invalid tool string for gun check errors
                if (title.ToLower().Contains("gun check"))
                {
                    frmError.AddHeaderMessage("Invalid Tool String");
                }

                // If there is no equipment message, default to pointing the operator to the System Log
                if (string.IsNullOrEmpty(detail) &&
                    !title.Contains("Create") &&
                    !title.Contains("Verification"))
                {
                    frmError.AddHeaderMessage("Check the Operator Log for details.");
                }
                else
                {
                    // When detail is empty but the title names Create or Verification, this add is
                    // dropped by AddHeaderMessage, so the header may be only the message or
                    // nothing.
                    frmError.AddHeaderMessage(detail);
                }

                // Add the extra message if it's included
                if (!string.IsNullOrEmpty(message))
                {
                    frmError.AddHeaderMessage(message);
                }
            }

            // Every branch above assigns a form, so this is reached with a non-null reference.
            if (frmError != null)
            {
                frmError.ShowDialog();
                // ShowDialog does not dispose the form on close, so it is disposed explicitly once
                // the dialog returns.
                frmError.Dispose();
            }
        }

        /// <summary>
        /// Logs the navigation, shows the wireline settings dialog modally, then reloads slider
        /// settings on every open form whose caption contains "Intelligent", so the main window
        /// reflects any change.
        /// </summary>
        private void OnPS(object sender, EventArgs e)
        {
            Talvevex.Communication.Logger.WriteEmptyLineOperator();
            Talvevex.Communication.Logger.WriteOperator(FileManager.AppGuiVersion, "Main > W/L PS Settings");

            // Using to dispose in order to release Modal Dialog after it's closed
            using (WirelineSettingsForm frmPS = new WirelineSettingsForm())
            {
                frmPS.StartPosition = FormStartPosition.CenterParent;
                frmPS.ShowDialog();
            }

            MainForm mainForm;
            foreach (Form f in Application.OpenForms)
            {
                if (f.Text.Contains("Intelligent"))
                {
                    mainForm = f as MainForm;
                    mainForm.LoadSliderSettings();
                }
            }
        }

        /// <summary>
        /// After the delta current dialog closes, the active string's delta currents are refreshed
        /// so the new settings take effect.
        /// </summary>
        private void OnDelta(object sender, EventArgs e)
        {
            Talvevex.Communication.Logger.WriteEmptyLineOperator();
            Talvevex.Communication.Logger.WriteOperator(FileManager.AppGuiVersion, "Main > Delta Current Settings");

            // Using to dispose in order to release Modal Dialog after it's closed
            using (DeltaCurrentDialog frmDelta = new DeltaCurrentDialog())
            {
                frmDelta.StartPosition = FormStartPosition.CenterParent;
                frmDelta.ShowDialog();
            }

            AppContext.Session.ActiveString.UpdateDeltaCurrents();
        }

        private void OnClose(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Expanding widens the form by 125, from 375 to 500, and moves Close to x=375 to the right
        /// of the extra buttons; collapsing reverses both.
        /// </summary>
        private void OnDetails(object sender, EventArgs e)
        {
            this.isShowingDetails = !this.isShowingDetails;

            this.buttonPS.Visible = this.isShowingDetails;
            this.buttonPS.Enabled = this.isShowingDetails && IsPSButtonShown;
            this.buttonDelta.Visible = this.isShowingDetails;
            this.buttonDelta.Enabled = this.isShowingDetails && IsDeltaButtonShown;

            this.buttonDetails.Text = this.isShowingDetails ? "Hide &Details" : "Show &Details";
            this.buttonDetails.Refresh();

            this.Width += this.isShowingDetails ? 125 : -125;
            // The editor is hidden while the document is rebuilt and the form resized, then shown
            // again at the end.
            this.textEditor.Visible = false;
            BuildUpInformation();

            // Set button positions - depends on the details pane being open or not
            this.buttonClose.Location = this.isShowingDetails
                ? new Point(buttonWidthNormal, this.buttonClose.Location.Y)
                : this.buttonDelta.Location;

            SetTextAlign();
            this.textEditor.Visible = true;
        }

        /// <summary>
        /// Writes header lines, then detail lines, to the operator log between blank lines, so the
        /// log records exactly what the dialog held.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            Talvevex.Communication.Logger.WriteEmptyLineOperator();
            Talvevex.Communication.Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Error Message");

            foreach (string msg in headerMessages)
            {
                Talvevex.Communication.Logger.WriteOperator(msg);
            }

            foreach (string msg in detailMessages)
            {
                Talvevex.Communication.Logger.WriteOperator(msg);
            }
            Talvevex.Communication.Logger.WriteEmptyLineOperator();
        }

        #endregion Functional Methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.textEditor = new Telerik.WinControls.UI.RadRichTextEditor();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.buttonPS = new Telerik.WinControls.UI.RadButton();
            this.buttonDelta = new Telerik.WinControls.UI.RadButton();
            this.buttonDetails = new Telerik.WinControls.UI.RadButton();
            this.buttonClose = new Telerik.WinControls.UI.RadButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).BeginInit();
            this.textEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditor
            // 
            this.textEditor.BorderColor = System.Drawing.Color.White;
            this.textEditor.Controls.Add(this.pictureBox);
            this.textEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditor.HorizontalScrollBarVisibility = Telerik.WinControls.RichTextEditor.UI.ScrollBarVisibility.Disabled;
            this.textEditor.IsReadOnly = true;
            this.textEditor.LayoutMode = Telerik.WinForms.Documents.Model.DocumentLayoutMode.Flow;
            this.textEditor.Location = new System.Drawing.Point(3, 3);
            this.textEditor.Name = "textEditor";
            this.textEditor.Size = new System.Drawing.Size(481, 91);
            this.textEditor.TabIndex = 0;
            this.textEditor.TabStop = false;
            this.textEditor.ThemeName = "Office2010Blue";
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Image = global::GunControl.ButtonImages.Fail;
            this.pictureBox.Location = new System.Drawing.Point(3, 3);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // buttonPS
            // 
            this.buttonPS.Enabled = false;
            this.buttonPS.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPS.Location = new System.Drawing.Point(133, 6);
            this.buttonPS.Name = "buttonPS";
            this.buttonPS.Size = new System.Drawing.Size(93, 32);
            this.buttonPS.TabIndex = 1;
            this.buttonPS.Text = "&W/L PS Settings";
            this.buttonPS.TextWrap = true;
            this.buttonPS.ThemeName = "Office2010Blue";
            this.buttonPS.Visible = false;
            this.buttonPS.Click += new System.EventHandler(this.OnPS);
            // 
            // buttonDelta
            // 
            this.buttonDelta.Enabled = false;
            this.buttonDelta.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDelta.Location = new System.Drawing.Point(254, 7);
            this.buttonDelta.Name = "buttonDelta";
            this.buttonDelta.Size = new System.Drawing.Size(93, 32);
            this.buttonDelta.TabIndex = 2;
            this.buttonDelta.Text = "D&elta Current";
            this.buttonDelta.TextWrap = true;
            this.buttonDelta.ThemeName = "Office2010Blue";
            this.buttonDelta.Visible = false;
            this.buttonDelta.Click += new System.EventHandler(this.OnDelta);
            // 
            // buttonDetails
            // 
            this.buttonDetails.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDetails.Location = new System.Drawing.Point(12, 6);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(93, 32);
            this.buttonDetails.TabIndex = 0;
            this.buttonDetails.Text = "&Show Details";
            this.buttonDetails.TextWrap = true;
            this.buttonDetails.ThemeName = "Office2010Blue";
            this.buttonDetails.Click += new System.EventHandler(this.OnDetails);
            // 
            // buttonClose
            // 
            this.buttonClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Location = new System.Drawing.Point(375, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 32);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "&Close";
            this.buttonClose.TextWrap = true;
            this.buttonClose.ThemeName = "Office2010Blue";
            this.buttonClose.Click += new System.EventHandler(this.OnClose);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.textEditor, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panel, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(487, 147);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.buttonDetails);
            this.panel.Controls.Add(this.buttonClose);
            this.panel.Controls.Add(this.buttonPS);
            this.panel.Controls.Add(this.buttonDelta);
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Location = new System.Drawing.Point(3, 100);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(481, 44);
            this.panel.TabIndex = 0;
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(487, 147);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormError";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gun Check Error";
            this.ThemeName = "Office2010Blue";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnShow);
            ((System.ComponentModel.ISupportInitialize)(this.textEditor)).EndInit();
            this.textEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

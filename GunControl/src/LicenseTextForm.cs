/*
 * Shows an HTML license document as plain read-only text. The load handler reads the file at the
 * path LicenseDocument builds, strips the markup with a chain of regular expressions, and reports
 * any failure in a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Shows the text of the software license that the installation copies into the data folder.
    /// The form keeps the document's path in its Tag, so AppContext.DocumentOpen finds it.
    /// </summary>
    public class LicenseTextForm : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RichTextBox textBoxLicense;

        public LicenseTextForm()
        {
            InitializeComponent();
            this.Tag = LicenseDocument;
        }

        public static string LicenseDocument
        {
            // The two parts are joined with no separator, so TitanDataPath has to end with one.
            get { return FileManager.TitanDataPath + FileManager.LicenseFileName; }
        }

        private void LicenseTextForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The document is HTML; its markup is dropped and the text kept.
                string html = File.ReadAllText(LicenseDocument);
                // Singleline lets .*? cross line breaks, and \1 requires the closing tag to match
                // the opening name.
                string text = Regex.Replace(html, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // Line-breaking tags turn into newlines before the remaining tags are dropped, so
                // paragraphs survive.
                text = Regex.Replace(text, @"<(br|/p|/h\d|/li|/div)[^>]*>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, @"<[^>]*>", "");
                // Blank-line runs collapse before entities are decoded: "a\r\n \r\n\r\nb" becomes
                // "a\n\nb".
                this.textBoxLicense.Text = WebUtility.HtmlDecode(Regex.Replace(text, @"[ \t\r]*\n\s*\n\s*", "\n\n")).Trim();
            }
            catch (Exception ex)
            {
                // On failure the text box stays empty, but the form still opens.
                MessageBox.Show("Cannot open the license. " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
            this.textBoxLicense = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // textBoxLicense
            //
            this.textBoxLicense.BackColor = Color.White;
            this.textBoxLicense.Dock = DockStyle.Fill;
            this.textBoxLicense.Font = new Font("Segoe UI", 9.75F);
            this.textBoxLicense.Name = "textBoxLicense";
            this.textBoxLicense.ReadOnly = true;
            this.textBoxLicense.TabIndex = 0;
            //
            // LicenseTextForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.textBoxLicense);
            this.Name = "FormLicenseText";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Software License Agreement";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.LicenseTextForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

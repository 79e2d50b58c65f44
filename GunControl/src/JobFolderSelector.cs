/*
 * Fills a drop-down with the names of the subfolders of FileManager.TitanDataPath, skipping two
 * names, and reloads the list on Load and on each click. Choosing an entry clears the session's
 * ActiveString, stores the full path as JobFolderPath in the app settings, shows that path as a
 * tooltip and raises SelectedFolderChanged. The SelectedFolder setter only searches items already
 * loaded, so RefreshFolders must have run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Talvevex.CFSoftware;

namespace GunControl
{
  public class JobFolderSelector : UserControl
  {
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadDropDownList comboBox;
    private System.Windows.Forms.ToolTip toolTip;

    /// <summary>
    /// Matches by the folder's last name only, not its full path; if the folder doesn't exist or no
    /// item matches, the selection stays unchanged.
    /// </summary>
    public string SelectedFolder
    {
      set
      {
        DirectoryInfo folder = new DirectoryInfo(value);
        if (folder.Exists)
        {
          foreach (Telerik.WinControls.UI.RadListDataItem item in comboBox.Items)
          {
            if (item.Text == folder.Name)
            {
              comboBox.SelectedItem = item;
              break;
            }
          }
        }
      }
    }

    public event EventHandler<EventArgs> SelectedFolderChanged;

    public JobFolderSelector()
    {
      InitializeComponent();
    }

    private void JobFolderSelector_Load(object sender, EventArgs e)
    {
      RefreshFolders();
    }

    private void comboBox_Click(object sender, EventArgs e)
    {
      RefreshFolders();
    }

    public void RefreshFolders()
    {
      DirectoryInfo folder = new DirectoryInfo(FileManager.TitanDataPath);
      if (folder.Exists)
      {
        // The shown text is saved before Clear, so the same name is shown again if that folder is
        // still listed.
        string currText = comboBox.Text;
        comboBox.Items.Clear();
        DirectoryInfo[] dirInfo = folder.GetDirectories();
        foreach (DirectoryInfo dir in dirInfo)
        {
          //Don't list VIPlots or USBDriverFiles folders.
          if ((dir.Name != "VIPlots") && (dir.Name != "USBDriverFiles"))
          {
            comboBox.Items.Add(dir.Name);
            if (currText == dir.Name)
            {
              comboBox.Text = currText;
            }
          }
        }
      }
    }

    private void comboBox_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
    {
      // A position of -1 means nothing is selected; skipping it keeps the stored JobFolderPath as
      // it was.
      if (e.Position != -1)
      {
        string selected = comboBox.Items[e.Position].Text;
        AppContext.Session.ActiveString.Clear();
        string path = Path.Combine(FileManager.TitanDataPath, selected);
        AppContext.Session.AppSettings.Data.JobFolderPath = path;
        toolTip.SetToolTip(comboBox, path);

        if (this.SelectedFolderChanged != null)
          this.SelectedFolderChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Sizes the popup to the widest item, plus 40 px, never narrower than the control. For
    /// example, a 200 px widest item with a 17 px scroll bar gives 257 px.
    /// </summary>
    private void comboBox_PopupOpening(object sender, CancelEventArgs e)
    {
      int maxLength = 0;
      Telerik.WinControls.UI.RadDropDownListElement cb = sender as Telerik.WinControls.UI.RadDropDownListElement;
      for (int i = 0; i < cb.Items.Count; i++)
      {
        maxLength = Math.Max(maxLength, TextRenderer.MeasureText(cb.Items[i].Text, cb.Font).Width);
      }

      // Estimates the list height from the item count to decide whether a scroll bar will show.
      if (cb.Items.Count * (cb.ItemHeight - 1) > cb.DropDownHeight)
      {
        maxLength += cb.ListElement.VScrollBar.Size.Width;
      }

      cb.Popup.Width = Math.Max(maxLength + 40, this.comboBox.Size.Width);

      cb.EditableElement.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
      cb.EditableElement.TextBox.TextAlign = HorizontalAlignment.Left;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        this.comboBox.PopupOpening -= new System.ComponentModel.CancelEventHandler(this.comboBox_PopupOpening);
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.comboBox = new Telerik.WinControls.UI.RadDropDownList();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.comboBox)).BeginInit();
      this.SuspendLayout();
      // 
      // comboBox
      // 
      this.comboBox.AutoCompleteDisplayMember = null;
      this.comboBox.AutoCompleteValueMember = null;
      this.comboBox.DefaultItemsCountInDropDown = 12;
      this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.comboBox.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.RightBottom;
      this.comboBox.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      this.comboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.comboBox.Location = new System.Drawing.Point(0, 0);
      this.comboBox.Name = "comboBox";
      this.comboBox.Size = new System.Drawing.Size(165, 27);
      this.comboBox.TabIndex = 1;
      this.comboBox.ThemeName = "Office2010Blue";
      this.comboBox.PopupOpening += new System.ComponentModel.CancelEventHandler(this.comboBox_PopupOpening);
      this.comboBox.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboBox_SelectedIndexChanged);
      this.comboBox.Click += new System.EventHandler(this.comboBox_Click);
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.comboBox.GetChildAt(0))).DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
      ((Telerik.WinControls.UI.RadDropDownListElement)(this.comboBox.GetChildAt(0))).Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      // 
      // toolTip
      // 
      this.toolTip.AutomaticDelay = 1500;
      this.toolTip.AutoPopDelay = 10000;
      this.toolTip.InitialDelay = 1500;
      this.toolTip.ReshowDelay = 300;
      // 
      // JobFolderSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.comboBox);
      this.Name = "ControlJobFolderSelector";
      this.Size = new System.Drawing.Size(165, 27);
      this.Load += new System.EventHandler(this.JobFolderSelector_Load);
      ((System.ComponentModel.ISupportInitialize)(this.comboBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}

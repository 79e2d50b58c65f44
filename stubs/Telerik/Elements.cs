// Stands in for Telerik UI for WinForms (commercial, not available here): the elements and items
// that the GUI puts in status strips and menus, each on the nearest System.Windows.Forms tool strip
// item; the enums, themes and namespaces the GUI names. Only the members the GUI calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public class RadElement
    {
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
    }

    public class RootRadElement : RadElement
    {
        public bool ApplyShapeToControl { get; set; }
        public StringAlignment StringAlignment { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
    }

    public class VisualElement : RadElement
    {
        public virtual Font Font { get; set; }
    }

    /// <summary>An item shown through the tool strip item it wraps.</summary>
    public class RadItem : VisualElement
    {
        internal readonly ToolStripItem Item;

        internal RadItem(ToolStripItem item)
        {
            Item = item;
            Item.Click += (s, e) => Click?.Invoke(this, e);
        }

        public event EventHandler Click;

        public virtual string Text { get { return Item.Text; } set { Item.Text = value; } }
        public virtual string ToolTipText { get { return Item.ToolTipText; } set { Item.ToolTipText = value; } }
        public string Name { get { return Item.Name; } set { Item.Name = value; } }
        public string AccessibleName { get { return Item.AccessibleName; } set { Item.AccessibleName = value; } }
        public string AccessibleDescription { get { return Item.AccessibleDescription; } set { Item.AccessibleDescription = value; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }
        public Color ForeColor { get { return Item.ForeColor; } set { Item.ForeColor = value; } }
        public override Font Font { get { return Item.Font; } set { Item.Font = value; } }
        public Padding Margin { get { return Item.Margin; } set { Item.Margin = value; } }
        public ContentAlignment TextAlignment { get { return Item.TextAlign; } set { Item.TextAlign = value; } }
        public ContentAlignment ImageAlignment { get { return Item.ImageAlign; } set { Item.ImageAlign = value; } }
        /// <summary>Hidden and Collapsed both take the item out of the strip.</summary>
        public ElementVisibility Visibility { set { Item.Visible = value == ElementVisibility.Visible; } }

        // Layout settings of the designer that a tool strip lays out by itself.
        public ContentAlignment Alignment { get; set; }
        public bool AutoSize { get; set; }
        public bool TextWrap { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public bool StretchHorizontally { get; set; }
        public SizeF PositionOffset { get; set; }
        public bool VisibleInOverflowMenu { get; set; }
        public DisplayStyle DisplayStyle { get; set; }
    }

    /// <summary>Adds items to a tool strip, before a given item if one is named.</summary>
    public class RadItemCollection
    {
        private readonly ToolStripItemCollection items;
        private readonly ToolStripItem before;

        internal RadItemCollection(ToolStripItemCollection items, ToolStripItem before = null)
        {
            this.items = items;
            this.before = before;
        }

        public void AddRange(params RadItem[] range)
        {
            foreach (RadItem item in range)
            {
                if (before == null)
                    items.Add(item.Item);
                else
                    items.Insert(items.IndexOf(before), item.Item);
            }
        }
    }

    public enum DisplayStyle { Image, Text }
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum RadAutoSizeMode { FitToAvailableSize }
    public enum RadDropDownStyle { DropDownList }
}

namespace Telerik.WinControls.Enumerations
{
    /// <summary>Same values as System.Windows.Forms.CheckState.</summary>
    public enum ToggleState { Off, On }
}

namespace Telerik.WinControls.Themes
{
    // Themes change nothing here: the controls keep the plain WinForms look.
    public class Office2010BlueTheme : Component { }
    public class Windows8Theme : Component { }
}

namespace Telerik.WinControls.Data
{
    // GunControlForm.Display.cs imports this namespace and uses nothing from it; a namespace exists only
    // with a type in it.
    internal static class NamespaceAnchor { }
}

namespace Telerik.WinControls.UI
{
    public class RadLabelElement : RadItem
    {
        public RadLabelElement() : base(new ToolStripStatusLabel()) { }
    }

    public class CommandBarSeparator : RadItem
    {
        public CommandBarSeparator() : base(new ToolStripSeparator()) { }
    }

    /// <summary>
    /// A status strip button, or the button part of a control (its text and tooltip are the
    /// control's).
    /// </summary>
    public class RadButtonElement : RadItem
    {
        private static readonly ToolTip toolTip = new ToolTip();
        private readonly Control owner;

        public RadButtonElement() : base(new ToolStripButton()) { }

        internal RadButtonElement(ToolStripItem item) : base(item) { }

        internal RadButtonElement(Control owner) : this()
        {
            this.owner = owner;
        }

        public override string Text
        {
            get { return owner != null ? owner.Text : base.Text; }
            set
            {
                if (owner != null)
                    owner.Text = value;
                else
                    base.Text = value;
            }
        }

        public override string ToolTipText
        {
            get { return base.ToolTipText; }
            set
            {
                base.ToolTipText = value;
                if (owner != null)
                    toolTip.SetToolTip(owner, value);
            }
        }
    }

    public class RadImageButtonElement : RadButtonElement
    {
        public Image Image { get { return Item.Image; } set { Item.Image = value; } }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public bool ShowBorder { get; set; }
    }

    /// <summary>The drop-down arrow of a split button; its tooltip is the button's.</summary>
    public class RadDropDownButtonElement : RadButtonElement
    {
        internal RadDropDownButtonElement(Control owner) : base(owner) { }
    }

    /// <summary>A progress bar in a status strip, drawn by a hosted RadProgressBar.</summary>
    public class RadProgressBarElement : RadItem
    {
        private readonly RadProgressBar bar;

        public RadProgressBarElement() : this(new RadProgressBar()) { }

        private RadProgressBarElement(RadProgressBar bar) : base(new ToolStripControlHost(bar))
        {
            this.bar = bar;
        }

        public int Value1 { get { return bar.Value1; } set { bar.Value1 = value; } }
        public int Value2 { get { return bar.Value2; } set { bar.Value2 = value; } }
        public Rectangle Bounds { get { return Item.Bounds; } set { Item.Size = value.Size; } }

        // Styling of the designer that the plain bar does not draw.
        public Color SeparatorColor1 { get; set; }
        public Color SeparatorColor2 { get; set; }
        public Color SeparatorColor3 { get; set; }
        public Color SeparatorColor4 { get; set; }
        public int SeparatorGradientAngle { get; set; }
        public float SeparatorGradientPercentage1 { get; set; }
        public float SeparatorGradientPercentage2 { get; set; }
        public int SeparatorNumberOfColors { get; set; }
        public bool ShowHorizontalLine { get; set; }
        public bool ShowProgressIndicators { get; set; }
        public int StepWidth { get; set; }
        public int SweepAngle { get; set; }
    }

    /// <summary>A menu item; with CheckOnClick a click flips IsChecked before Click is raised.</summary>
    public class RadMenuItem : RadItem
    {
        public RadMenuItem() : base(new ToolStripMenuItem()) { }

        private ToolStripMenuItem MenuItem { get { return (ToolStripMenuItem)Item; } }

        public bool IsChecked { get { return MenuItem.Checked; } set { MenuItem.Checked = value; } }
        public bool CheckOnClick { get { return MenuItem.CheckOnClick; } set { MenuItem.CheckOnClick = value; } }
    }

    public class RadMenuButtonItem : RadItem
    {
        public RadMenuButtonItem() : base(new ToolStripMenuItem())
        {
            ButtonElement = new RadButtonElement(Item);
        }

        public RadButtonElement ButtonElement { get; }
    }

    public class RadMenuSeparatorItem : RadItem
    {
        public RadMenuSeparatorItem() : base(new ToolStripSeparator()) { }
    }

    public class RadScrollBarElement
    {
        internal RadScrollBarElement(Size size, int maximum)
        {
            Size = size;
            Maximum = maximum;
        }

        public Size Size { get; }
        public int Maximum { get; }
    }
}

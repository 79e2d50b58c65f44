// Stands in for Telerik UI for WinForms (commercial, not available here): the drop-down list, on a
// System.Windows.Forms.ComboBox in DropDownList style holding RadListDataItem objects. Only the
// members the GUI calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Selecting an item, from the list or from code (SelectedItem, SelectedIndex, Text), raises
    /// SelectedIndexChanged with its position; PopupOpening is raised, with the list element as
    /// sender, before the list drops down.
    /// </summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private readonly RadDropDownListElement element;

        public RadDropDownList()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            Items = new RadListDataItemCollection(base.Items);
            element = new RadDropDownListElement(this);
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;
        public event CancelEventHandler PopupOpening;

        public new RadListDataItemCollection Items { get; }
        public new RadDropDownStyle DropDownStyle { get; set; }
        public SizingMode DropDownSizingMode { get; set; }
        public int DefaultItemsCountInDropDown { get { return MaxDropDownItems; } set { MaxDropDownItems = value; } }
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }
        public string ThemeName { get; set; }

        public new RadListDataItem SelectedItem
        {
            get { return (RadListDataItem)base.SelectedItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The selected item's text, or "" with none; setting it selects the item with that text.</summary>
        public new string Text
        {
            get { return SelectedItem != null ? SelectedItem.Text : ""; }
            set
            {
                int index = -1;
                for (int i = 0; i < Items.Count && index < 0; i++)
                {
                    if (Items[i].Text == value)
                        index = i;
                }
                SelectedIndex = index;
            }
        }

        public RadElement GetChildAt(int index)
        {
            return element;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        protected override void OnDropDown(EventArgs e)
        {
            PopupOpening?.Invoke(element, new CancelEventArgs());
            base.OnDropDown(e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadListDataItem
    {
        public RadListDataItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; }
        public object Value { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadListDataItemCollection : IEnumerable
    {
        private readonly ComboBox.ObjectCollection items;

        internal RadListDataItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public RadListDataItem this[int index] { get { return (RadListDataItem)items[index]; } }

        public void Add(string text)
        {
            items.Add(new RadListDataItem(text, text));
        }

        public void Add(RadListDataItem item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>The list part of a RadDropDownList, read when its popup opens.</summary>
    public class RadDropDownListElement : VisualElement
    {
        private readonly RadDropDownList owner;

        internal RadDropDownListElement(RadDropDownList owner)
        {
            this.owner = owner;
            Popup = new RadPopup(owner);
        }

        public RadDropDownStyle DropDownStyle { get; set; }
        public RadListDataItemCollection Items { get { return owner.Items; } }
        public override Font Font { get { return owner.Font; } set { owner.Font = value; } }
        public int ItemHeight { get { return owner.ItemHeight; } }
        public int DropDownHeight { get { return owner.DropDownHeight; } }
        public RadListElement ListElement { get; } = new RadListElement();
        public RadPopup Popup { get; }
        public RadDropDownListEditableAreaElement EditableElement { get; } = new RadDropDownListEditableAreaElement();
    }

    public class RadListElement
    {
        public RadScrollBarElement VScrollBar { get; } = new RadScrollBarElement(new Size(SystemInformation.VerticalScrollBarWidth, 0), 0);
    }

    /// <summary>The drop-down of the list; its width is the combo box's drop-down width.</summary>
    public class RadPopup
    {
        private readonly ComboBox owner;

        internal RadPopup(ComboBox owner)
        {
            this.owner = owner;
        }

        public int Width { get { return owner.DropDownWidth; } set { owner.DropDownWidth = value; } }
    }

    /// <summary>
    /// The text area of the list. A DropDownList combo box has no text box of its own, so its
    /// alignment settings go to a text box that is never shown.
    /// </summary>
    public class RadDropDownListEditableAreaElement
    {
        public ContentAlignment TextAlignment { get; set; }
        public TextBox TextBox { get; } = new TextBox();
    }

    public enum SizingMode { RightBottom }
}

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            Position = position;
        }

        /// <summary>The selected position, -1 for none.</summary>
        public int Position { get; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

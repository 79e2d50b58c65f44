// Stands in for Telerik UI for WinForms (commercial, not available here): the rich-text document
// model (document, sections, paragraphs, spans, fonts and colours) and the editor that shows a
// document, on a System.Windows.Forms.RichTextBox. Only the members the GUI calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents;
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows its Document: each paragraph on its own line with its alignment and left indent, each
    /// span in its colour, font, size and weight.
    /// </summary>
    public class RadRichTextEditor : RichTextBox, ISupportInitialize
    {
        private RadDocument document = new RadDocument();

        public RadRichTextEditor()
        {
            RichTextBoxElement = new RichTextEditorElement(this);
        }

        public RichTextEditorElement RichTextBoxElement { get; }
        public System.Drawing.Color BorderColor { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public DocumentLayoutMode LayoutMode { get; set; }
        public bool IsReadOnly { get { return ReadOnly; } set { ReadOnly = value; } }
        public string ThemeName { get; set; }

        public RadDocument Document
        {
            get { return document; }
            set
            {
                document = value;
                Clear();
                foreach (Section section in document.Sections)
                {
                    foreach (Paragraph paragraph in section.Blocks)
                    {
                        Select(TextLength, 0);
                        SelectionAlignment = paragraph.TextAlignment == RadTextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                        SelectionIndent = (int)paragraph.LeftIndent;
                        foreach (Span span in paragraph.Inlines)
                        {
                            FontStyle style = span.FontWeight.Weight >= FontWeights.SemiBold.Weight ? FontStyle.Bold : FontStyle.Regular;
                            SelectionFont = new Font(span.FontFamily.Source, (float)span.FontSize, style, GraphicsUnit.Pixel);
                            SelectionColor = System.Drawing.Color.FromArgb(span.ForeColor.A, span.ForeColor.R, span.ForeColor.G, span.ForeColor.B);
                            SelectedText = span.Text;
                        }
                        SelectedText = "\n";
                    }
                }
            }
        }

        /// <summary>The height of the shown text, in pixels: from its start to the line after its end.</summary>
        internal int ContentHeight
        {
            get { return GetPositionFromCharIndex(TextLength).Y - GetPositionFromCharIndex(0).Y; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RichTextEditorElement
    {
        private readonly RadRichTextEditor editor;

        internal RichTextEditorElement(RadRichTextEditor editor)
        {
            this.editor = editor;
            ActiveEditorPresenter = new DocumentPresenter(editor);
        }

        public RadDocument Document { get { return editor.Document; } }
        public DocumentPresenter ActiveEditorPresenter { get; }

        /// <summary>Its maximum is the height of the whole text.</summary>
        public RadScrollBarElement VerticalScrollBar
        {
            get { return new RadScrollBarElement(new Size(SystemInformation.VerticalScrollBarWidth, editor.Height), editor.ContentHeight); }
        }
    }

    public class DocumentPresenter
    {
        private readonly RadRichTextEditor editor;

        internal DocumentPresenter(RadRichTextEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>The point of the end of the text: the only position a document gives here.</summary>
        public PointF GetViewPointFromDocumentPosition(DocumentPosition position)
        {
            return editor.GetPositionFromCharIndex(editor.TextLength);
        }
    }
}

namespace Telerik.WinControls.RichTextEditor.UI
{
    public struct Color
    {
        public byte A, R, G, B;

        public static explicit operator Color(System.Drawing.Color color)
        {
            return new Color { A = color.A, R = color.R, G = color.G, B = color.B };
        }
    }

    public class FontFamily
    {
        public FontFamily(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }

    /// <summary>A font weight on the 1 to 999 scale (400 normal, 700 bold).</summary>
    public struct FontWeight
    {
        internal FontWeight(int weight)
        {
            Weight = weight;
        }

        internal int Weight { get; }
    }

    public static class FontWeights
    {
        public static FontWeight Normal { get; } = new FontWeight(400);
        public static FontWeight SemiBold { get; } = new FontWeight(600);
    }

    public enum ScrollBarVisibility { Disabled }
}

namespace Telerik.WinForms.Documents
{
    public class DocumentPosition
    {
        /// <summary>
        /// The editor lays out the whole text as soon as it is given, so there is nothing to move
        /// to.
        /// </summary>
        public void MoveToLastPositionInDocument() { }
    }
}

namespace Telerik.WinForms.Documents.Model
{
    using Telerik.WinForms.Documents.Layout;

    public class RadDocument
    {
        public SectionCollection Sections { get; } = new SectionCollection();
        public DocumentPosition CaretPosition { get; } = new DocumentPosition();
    }

    public class SectionCollection : List<Section> { }
    public class BlockCollection : List<Paragraph> { }
    public class InlineCollection : List<Span> { }

    public class Section
    {
        public BlockCollection Blocks { get; } = new BlockCollection();
    }

    public class Paragraph
    {
        public RadTextAlignment TextAlignment { get; set; }
        public double LeftIndent { get; set; }
        public InlineCollection Inlines { get; } = new InlineCollection();
    }

    public class Span
    {
        public Span(string text)
        {
            Text = text;
        }

        public string Text { get; }
        public Telerik.WinControls.RichTextEditor.UI.Color ForeColor { get; set; }
        public double FontSize { get; set; }
        public Telerik.WinControls.RichTextEditor.UI.FontFamily FontFamily { get; set; }
        public Telerik.WinControls.RichTextEditor.UI.FontWeight FontWeight { get; set; }
    }

    public enum DocumentLayoutMode { Flow }
}

namespace Telerik.WinForms.Documents.Layout
{
    public enum RadTextAlignment { Left, Center }
}

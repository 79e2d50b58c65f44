/*
 * Builds the rich-text content and the fault dialogs that report wireline communication failures.
 * DocumentBuilder appends one section per call to a single RadDocument it owns, and each call
 * turns its lines into styled spans inside one paragraph. The fault classes extend ErrorForm. Each
 * constructor passes its title to the base and then adds header lines describing the fault,
 * followed by numbered troubleshooting steps. Several classes check whether the title contains
 * "Create" to pick shorter guidance or to skip the steps.
 */
using System;
using System.Drawing;
using Telerik.WinControls; 
using Telerik.WinForms.Documents.Layout;
using Telerik.WinForms.Documents.Model;
using RichColor = Telerik.WinControls.RichTextEditor.UI.Color;
using RichFontFamily = Telerik.WinControls.RichTextEditor.UI.FontFamily;
using FontWeight = Telerik.WinControls.RichTextEditor.UI.FontWeight;


namespace GunControl
{
    // the paragraph helper
    public class DocumentBuilder
    {
        // the backing fields
        private double leftIndent;
        private RadTextAlignment paragraphAlignment;
		/// <summary>
		/// Created once per builder and never replaced, so every AddParagraphs call adds a new
		/// section after the earlier ones, in call order.
		/// </summary>
		private RadDocument document = new RadDocument();
		
        // the constructor
        public DocumentBuilder()
        {
        }

        // the areas
		public RadDocument Document
		{
			get { return document; }
		}

        /// <summary>
        /// Read at each AddParagraphs call, so a change affects only paragraphs added afterwards.
        /// </summary>
        public double LeftIndent
        {
            get { return leftIndent; }
            set { leftIndent = value; }
        }

        public RadTextAlignment ParagraphAlignment
        {
            get { return paragraphAlignment; }
            set { paragraphAlignment = value; }
        }

        // the functions
        public void AddParagraphs(string[] lines, Color color, string fontName, double fontSize, FontWeight fontWeight)
        {
            // make the section
            Section paragraphSection = new Section();
            
            // make the paragraph
            Paragraph paragraph = new Paragraph();
            // Alignment is copied when the paragraph is built, so changing ParagraphAlignment
            // later does not move paragraphs already added.
            paragraph.TextAlignment = ParagraphAlignment;
          
            // add the text
            foreach (string line in lines)
            {
				// The indent is set on the one shared paragraph on every pass, so the choice made
				// for the last line is the one that remains. For example, with Center alignment
				// and a 20-character last line, the indent ends at 0 even if earlier lines were
				// longer than 32 characters.
				if (ParagraphAlignment == RadTextAlignment.Center && line.Length < 32)
				{
					paragraph.LeftIndent = 0.0;
				}
				else
				{
					paragraph.LeftIndent = LeftIndent;
				}

                // Each line becomes its own span in the same paragraph with identical formatting,
                // and nothing is inserted between spans, so line breaks must already be in the
                // text.
                AddSpan(paragraph, line, color, fontName, fontSize, fontWeight);
            }

            // add the paragraph to the section
            paragraphSection.Blocks.Add(paragraph);
            
            // add the section to the document
            Document.Sections.Add(paragraphSection);
        }

        // the overload
        public void AddParagraph(string text, Color color, string fontName, double fontSize, FontWeight fontWeight)
        {
            // convert the string to a string[]
            string[] lines = { text };

            // call the array overload
            AddParagraphs(lines, color, fontName, fontSize, fontWeight);
        }

        // the helper
        private void AddSpan(Paragraph paragraph, string text, Color color, string fontName, double fontSize, FontWeight fontWeight)
        {
            // make the span
            Span span = new Span(text);
            // Converts the System.Drawing color to the editor's color type through the explicit
            // cast that type provides.
            span.ForeColor = (RichColor)color;
            span.FontSize = fontSize;
            // A new font family object is built from the name for every span, so no family
            // instance is shared between spans.
            span.FontFamily = new RichFontFamily(fontName);
            span.FontWeight = fontWeight;

            // add it to the paragraph
            paragraph.Inlines.Add(span);
        }
    }

    // process fault
    public class OverCurrentFault : ErrorForm
    {
        /// <summary>
        /// The header always gives the fault and the details. The observed current and the matching
        /// limit are added only when maxCurrent is positive, so zero or negative readings omit both
        /// lines.
        /// </summary>
        public OverCurrentFault(string title, short maxCurrent, string details) : base(title)
        {
            AddHeaderMessage("Over-current detected. Possible Short Circuit");
			if (maxCurrent > 0)
			{
				AddHeaderMessage(String.Format("Max current seen = {0} mA", maxCurrent));
                // Matches case-insensitively, so a title such as "ENABLE FIRE test" reports
                // FireCurrentLimit. Any other title reports CurrentLimit from the same session
                // settings.
                if (title.ToLower().Contains("enable fire"))
                {
                    AddHeaderMessage(String.Format("Enable Fire Current Limit = {0} mA", AppContext.Session.WLSettings.FireCurrentLimit));
                }
                else
                {
                    AddHeaderMessage(String.Format("Gun Check Current Limit = {0} mA", AppContext.Session.WLSettings.CurrentLimit));
                }
            }
            AddHeaderMessage(details);
            // This check is case-sensitive, unlike the "enable fire" test, so "create" in
            // lowercase still gets the troubleshooting steps.
            if (!title.Contains("Create"))
            {
                AddDetailMessage("Troubleshooting:");
                AddDetailMessage("1. Click the W/L PS Settings button, decrease the Communication Voltage and retry. Bring it down 5V at a time. " +
                            "Note: if you start getting CRC errors then the supplied Communication Voltage is too low and you should increase it.");
                // Computed with the same test as the header, so steps 2 and 3 name the same limit
                // that was reported above.
                string reason = (title.ToLower().Contains("enable fire")) ? "Enable Fire" : "Gun Check";
                AddDetailMessage("2. If step 1 fails, then click the W/L PS Settings button and increase the " + reason + " Current Limit to a value greater than the Max current seen. " +
                            "Note: if you start getting other random errors such as incorrect switch IDs then the limit you specified is too high and you should decrease it.");
                AddDetailMessage("3. If steps 1 and 2 fail or you see random errors while using the increased Current Limit, then go back to the W/L PS Settings, restore the default Communication Voltage and the " + reason + " Current Limit and skip the switch.");
            }
        }
    }

    // process fault
    public class NoResponseFault : ErrorForm
    {
        public NoResponseFault(string title, string details) : base(title)
        {
            AddHeaderMessage("No response from switch");
            AddHeaderMessage("Possible Open Circuit");
            AddHeaderMessage(details);
            // Titles containing "Create" get a single hint and return before the numbered steps.
            if (title.Contains("Create"))
            {
                AddDetailMessage("Make sure you selected the correct number of switches.");
                return;
            }
            AddDetailMessage("Troubleshooting:");
            AddDetailMessage("1. Click the W/L PS Settings button, increase the Communication Voltage and retry. Bring it up 5V at a time.");
            AddDetailMessage("2. If step 1 fails, then restore the default Communication Voltage and skip the switch.");
        }
    }

    // process fault
    public class CurrentLeakFault : ErrorForm
    {
        public CurrentLeakFault(string title, string report, string details) : base(title)
        {
            // Turns on the Delta button that troubleshooting step 1 below refers to.
            IsDeltaButtonShown = true;
			int start;

			// get only the delta report
            start = report.IndexOf("The Delta Current is", StringComparison.OrdinalIgnoreCase);
            // Everything before "The Delta Current is" (in any letter case, as ShowError matches
            // it) is dropped, so the header begins at the delta report; without it the whole
            // report is kept.
            if (start != -1)
            {
                report = report.Substring(start);
            }
            // Removes quotes and line breaks only at the two ends of the report. Any that appear
            // inside it remain.
            report = report.Trim(new char[] { '"', '\n', '\r' });

            AddHeaderMessage(report);
            AddHeaderMessage("Possible Current Leak");
            AddHeaderMessage(details);
            if (!title.Contains("Create"))
            {
                AddDetailMessage("Troubleshooting:");
                AddDetailMessage("1. Click the Delta Current button and increase the appropriate Delta Current to the max allowed.");
                AddDetailMessage("2. If step 1 fails, then click the W/L PS Settings button, decrease the Communication Voltage and retry. Bring it down 5V at a time. " +
                            "Note: if you start getting CRC errors then the supplied Communication Voltage is too low and you should increase it.");
                AddDetailMessage("3. If steps 1 and 2 fail, then restore the default Communication Voltage and skip the switch.");
            }
        }
    }

    // process fault
    public class CorruptDataFault : ErrorForm
    {
        public CorruptDataFault(string title, string report, string details) : base(title)
        {
			int start, end;

			try 
			{
				start = report.IndexOf(">>>");
				end = report.IndexOf("<<<");
				// The header line from between the markers is added only when both are found and
				// the end marker comes after the start. Otherwise the fault text is built without it.
				if (start != -1 && end != -1  && end > start)
				{
					// Skips the three marker characters. For example, in "x>>>CRC at 12<<<" start
					// goes from 1 to 4 and end is 13, so the 9-character header "CRC at 12" is
					// added.
					start += 3;
					AddHeaderMessage(report.Substring(start, end - start).Trim());
				}
				AddHeaderMessage("Corrupt Communication Data");
				AddHeaderMessage(details);
                AddDetailMessage("Troubleshooting:");
                // A report mentioning "Host" takes precedence over a "Create" title and gets the
                // cable and noise steps.
                if (report.Contains("Host"))
                {
                    AddDetailMessage("1. Check the USB cable");
                    AddDetailMessage("2. Make sure that there isn’t an external source of noise");
                }
                else if (title.Contains("Create"))
                {
                    AddDetailMessage("If you selected the correct number of switches then " +
                                "click the W/L PS Settings button, increase the Communication Voltage and retry. Bring it up 5V at a time.");
                }
                else
                {
                    AddDetailMessage("1. Click the W/L PS Settings button, increase the Communication Voltage and retry. Bring it up 5V at a time.");
                    AddDetailMessage("2. If step 1 fails and the CRC error is always at the same location, then restore the default Communication Voltage and skip the switch.");
                }
			}
			catch
			{
			}
        }
    }

    // process fault
    public class UsbPortFault : ErrorForm
    {
        public UsbPortFault(string title, string details) : base(title)
        {
            // None of the steps below refer to the W/L PS Settings button, so it is hidden for
            // this fault.
            IsPSButtonShown = false;
            AddHeaderMessage("Unable to open the USB COM port");
            AddHeaderMessage(details);
            AddDetailMessage("Troubleshooting:");
            AddDetailMessage("1. Check the USB cable. Unplug the cable from the PC and plug it back in.");
            AddDetailMessage("2. Power-cycle the PCCP/Contoso Shooting PS.");
        }
    }
}

namespace GunControl
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
    using Talvevex.Communication;

	/// <summary>
	/// User control used for setting a bounded numeric value, such as a voltage,
	/// with a slider and a text box.
	/// </summary>
	public class SliderControl : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HScrollBar scrollBar;
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.Label labelUnits;
		private System.Windows.Forms.Label labelText;

		public SliderControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		private void ScrollBarScroll(object sender,ScrollEventArgs e){
			// Moving focus to the text box means leaving it later runs the parse on the text
			// written here.
			textBoxValue.Focus();
			// The scroll bar takes its new position only after this event, so it is read from
			// the event.
			Value = e.NewValue;
		}

		private void TextBoxValueLeave(object sender,System.EventArgs e){
			try{
				float valueF;
				// Parses with NumberStyles.Any in the shared TextFormatter format, so the same
				// culture is used for reading and writing the value.
				if( float.TryParse(textBoxValue.Text,NumberStyles.Any,
				                         TextFormatter.TextFormat,
				                         out valueF)){
					// Out-of-range input is clamped to the nearest limit rather than rejected.
					if(valueF > MaximumLimit){
						Value = MaximumLimit;
					}
					else if( valueF < MinimumLimit){
						Value = MinimumLimit;
					}
					else{
						Value = valueF;
					}
				}
				else {
					string msg = textBoxValue.Text + " is an invalid value.";
					// Bad text is replaced by InitialValue before the message box shows, so the
					// box never keeps an unparsable value.
					Value = InitialValue;
					throw new ArgumentException(msg);
				}
			}
			catch(ArgumentException ex){
				// Only ArgumentException is caught; it covers the invalid-text path above.
				MessageBox.Show("Cannot set the value. " + ex.Message,
				                "Input Error",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Slider label.
		/// </summary>
		[Description("Slider Label")]
		[Category("Settings")]
		public string LabelText{
			get{
				// Strips the colon added by the setter; a label without one is returned whole.
				return this.labelText.Text.EndsWith(":") ? this.labelText.Text.Substring(0,this.labelText.Text.Length - 1) : this.labelText.Text;
			}
			set{
				this.labelText.Text = value + ":";
			}
		}

		/// <summary>
		/// Slider units in denominations of measure.
		/// </summary>
		[Category("Settings")]
		[Description("Slider Units")]
		public string Units{
			get{
				return this.labelUnits.Text;
			}
			set{
				this.labelUnits.Text = value;
			}
		}

		/// <summary>
		/// Slider small change value when clicking on left or right arrow.
		/// </summary>
		[Category("Settings")]
		[Description("Slider Small Change")]
		public int SmallChange{
			get{
				return this.scrollBar.SmallChange;
			}
			set{
				this.scrollBar.SmallChange = value;
			}
		}

		/// <summary>
		/// Slider large change value when clicking inner bar.
		/// </summary>
		[Category("Settings")]
		[Description("Slider Large Change")]
		public int LargeChange{
			get{
				return this.scrollBar.LargeChange;
			}
			set{
				this.scrollBar.LargeChange = value;
			}
		}

		float initialValue = 50.0f;
		/// <summary>
		/// Slider initial value when this slider it is aplicable.
		/// </summary>
		[Description("Slider Initial Value")]
		[Category("Settings")]
		public float InitialValue{
			get{
				return initialValue;
			}
			set{
				initialValue = value;
			}
		}

		float minimum;
		/// <summary>
		/// Slider minimum limit values that can be configured.
		/// </summary>
		[Category("Settings")]
		[Description("Slider Minimum Limit")]
		public float MinimumLimit{
			get{
				return minimum;
			}
			set{
				minimum = value;
				// The scroll bar takes only whole numbers, so fractional limits are cut down to
				// integers there.
				this.scrollBar.Minimum = (int)minimum;
			}
		}
		
		float maximum = 100.0f;
		/// <summary>
		/// Slider maximum limit values that can be configured.
		/// </summary>
		[Description("Slider Maximum Limit")]
		[Category("Settings")]
		public float MaximumLimit{
			get{
				return maximum;
			}
			set{
				maximum = value;
				// LargeChange is added because a scroll bar's reachable value stops at Maximum -
				// LargeChange + 1; set LargeChange first, or the range is off.
				this.scrollBar.Maximum = (int)maximum + this.scrollBar.LargeChange;
			}
		}

		float value;
		/// <summary>
		/// Slider current value.
		/// </summary>
		[Category("Settings")]
		[Description("Slider Value")]
		public float Value{
			get{
				return this.value;
			}
			set{
				// Clamped to the float limits, and the scroll bar gets the truncated value; with a
				// fractional minimum such as 0.5, (int) gives 0, below scrollBar.Minimum, and the
				// assignment throws.
				this.value = value;
				if(this.value > maximum){
					this.value = maximum;
				}
				else if(this.value < minimum){
					this.value = minimum;
				}
				this.scrollBar.Value = (int)this.value;
				// Shown with no decimals, so 12.6 appears as 13 while Value holds 12.6.
				this.textBoxValue.Text = this.value.ToString("f0",TextFormatter.TextFormat);
			}
		}

		/// <summary>
		/// Slider activation flag.
		/// </summary>
		[Description("Slider Active")]
		[Category("Settings")]
		public bool IsActive{
			get{
				return scrollBar.Visible;
			}
			set{
				// Hiding the slider also locks the text box, leaving the value visible but not
				// editable.
				this.scrollBar.Visible = value;
				textBoxValue.ReadOnly = !value;
			}
		}

		#region Clean up
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.scrollBar = new System.Windows.Forms.HScrollBar();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.labelUnits = new System.Windows.Forms.Label();
			this.labelText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// scrollBar
			// 
			this.scrollBar.LargeChange = 5;
			this.scrollBar.Location = new System.Drawing.Point(167, 23);
			this.scrollBar.Maximum = 70;
			this.scrollBar.Minimum = 20;
			this.scrollBar.Name = "scrollBar";
			this.scrollBar.Size = new System.Drawing.Size(90, 10);
			this.scrollBar.TabIndex = 21;
			this.scrollBar.Value = 25;
			this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ScrollBarScroll);
			// 
			// textBoxValue
			// 
			this.textBoxValue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxValue.Location = new System.Drawing.Point(183, 0);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(58, 27);
			this.textBoxValue.TabIndex = 19;
			this.textBoxValue.Text = "50";
			this.textBoxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxValue.Leave += new System.EventHandler(this.TextBoxValueLeave);
			// 
			// labelUnits
			// 
			this.labelUnits.AutoSize = true;
			this.labelUnits.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelUnits.Location = new System.Drawing.Point(245, 3);
			this.labelUnits.Name = "labelUnits";
			this.labelUnits.Size = new System.Drawing.Size(19, 20);
			this.labelUnits.TabIndex = 20;
			this.labelUnits.Text = "v.";
			// 
			// labelText
			// 
			this.labelText.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelText.Location = new System.Drawing.Point(0, 3);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(177, 22);
			this.labelText.TabIndex = 22;
			this.labelText.Text = "Communication Voltage";
			this.labelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SliderControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.scrollBar);
			this.Controls.Add(this.textBoxValue);
			this.Controls.Add(this.labelUnits);
			this.Name = "ControlSlider";
			this.Size = new System.Drawing.Size(284, 34);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

namespace GunControl
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	
	/// <summary>
	/// Button with round shape. 
	/// Several colors are available: red, green, blue, gray and also yellow.
	/// The font and colors of the text can be modified to fit any needs.
	/// The button has no border and the background can be transparent
	/// if needed.
	/// </summary>
	public class RoundButton : UserControl
	{
		/// <summary>
		/// Image containing ball for normal state.
		/// </summary>
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.PictureBox pictureBox;

		/// <summary>
		/// Text inside ball for normal state.
		/// </summary>
		private string upperText="";
		private string lowerText="";

		private bool _mouseOver;

		/// <summary>
		/// Event generated when the button it is pressed.
		/// </summary>
		public event System.EventHandler<System.EventArgs> Clicked;
		
		private bool _isClickable;
		private System.ComponentModel.IContainer components;
		private int fontSize = 12;

		public RoundButton()
		{
			InitializeComponent();
			IsClickable = true;
		}

		public bool IsClickable
		{
			get
			{
				return _isClickable;
			}
			set
			{
				_isClickable = value;
			}
		}

		private void RoundButtonLoaded(object sender, EventArgs e)
		{
			// Appearance is refreshed before clipping so the picture box already holds a fresh
			// image to draw text on.
			RefreshAppearance();

			//create a graphics path for round picture
			using (GraphicsPath path = new GraphicsPath())
			{
				//add ellipsis to the path - to cover the button
				path.AddEllipse(pictureBox.DisplayRectangle);
				//set the control to display only the elipsis area, releasing the region it replaces
				Region oldRegion = pictureBox.Region;
				pictureBox.Region = new Region(path);
				if (oldRegion != null)
				{
					oldRegion.Dispose();
				}
			}
		}

		private void RoundButtonMouseEnter(object sender, System.EventArgs e)
		{
			_mouseOver = true;
			RefreshAppearance();
		}

		private void RoundButtonMouseLeave(object sender, System.EventArgs e)
		{
			_mouseOver = false;
			RefreshAppearance();
		}

		/// <summary>
		/// Matches by Color equality, so only the named Red, Green, Blue and Yellow values select
		/// those images; any other colour, even with the same ARGB, falls back to grey.
		/// </summary>
		private Image GetNormalBitmap(Color color)
		{
			string imageName;

			if (color == Color.Red)
			{
				imageName = "round_button_red.png";
			}
			else if (color == Color.Green)
			{
				imageName = "round_button_green.png";
			}
			else if (color == Color.Blue)
			{
				imageName = "round_button_blue.png";
			}
			else if (color == Color.Yellow)
			{
				imageName = "round_button_yellow.png";
			}
			else
			{
				imageName = "round_button_grey.png";
			}

			// Keys must match the names given in InitializeComponent; an unknown key would return
			// null and DrawCaptions would then fail in Graphics.FromImage.
			return imageList.Images[imageName];

		}

		  /// <summary>
		  /// Update button visual appearance.
		  /// </summary>
		public void RefreshAppearance()
		{
			Image bitmap;
			Color actualTextColor;

			// A non-clickable button ignores hover and keeps its normal colours.
			if (_isClickable)
			{
				bitmap = _mouseOver ? GetNormalBitmap(_mouseOverColor) : GetNormalBitmap(_color);
				actualTextColor = _mouseOver ? _textMouseOverColor : _textColor;
			}
			else
			{
				bitmap = GetNormalBitmap(_color);
				actualTextColor = _textColor;
			}

			// The text is drawn onto the image now held by the picture box, so it must be assigned
			// first. Each image is a copy from the image list, so the one it replaces is disposed.
			Image oldBitmap = pictureBox.Image;
			pictureBox.Image = bitmap;
			if (oldBitmap != null)
			{
				oldBitmap.Dispose();
			}

			DrawCaptions(actualTextColor);
		}

		/// <summary>
		/// Draws straight onto the ImageList image, and hover flips between images each time, so
		/// text may pile up on the same image over repeated redraws.
		/// </summary>
		private void DrawCaptions(Color textColor)
		{
			// Create graphics object for alteration

			using (Graphics g = Graphics.FromImage(pictureBox.Image))
			{

				// get sizes

				float actualWidth = this.ClientRectangle.Width;

				// Create font and string
				using (Font font = new Font(FontFamilyName, CaptionSize, TextFontStyle))
				{
					if (font != null)
					{
						SizeF upperSizeF = g.MeasureString(upperText, font);
						SizeF lowerSizeF = g.MeasureString(lowerText, font);

						// use standard brush from Drawing
						using (var brush = new SolidBrush(textColor))
						{
							// One line sits just above centre: with CaptionSize 12 it starts 8 + 3 =
							// 11 pixels above the middle.
							if (lowerText.Length == 0)
							{
								int deltaHeight = 2 * CaptionSize / 3;
								g.DrawString(upperText, font, brush, (actualWidth - upperSizeF.Width) / 2.0f, this.Height / 2 - deltaHeight - 3);
							}
							else
							{
								// Two lines: the upper one ends near the middle and the lower one
								// starts at it; with CaptionSize 12 the upper starts 12 + 6 = 18
								// pixels above centre.
								int deltaHeight = CaptionSize / 2;
								g.DrawString(upperText, font, brush, (actualWidth - upperSizeF.Width) / 2.0f, this.Height / 2 - (CaptionSize) - deltaHeight);
								g.DrawString(lowerText, font, brush, (actualWidth - lowerSizeF.Width) / 2.0f, this.Height / 2);
							}
						}

					}
				}
			}
		}

		private void PictureBoxClick(object sender, System.EventArgs e)
		{
			// Clicks are dropped silently when the button is not clickable.
			if (Clicked != null && this.IsClickable )
			{
				Clicked(this, e);
			}
		}


		[Description("Round Button Font Size")]
		[Category("Settings")]
		public int CaptionSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				// Takes effect only at the next RefreshAppearance; setters here do not redraw.
				fontSize = value;
			}
		}
		
		string fontFamily = "Segoe UI";
		[Description("Round Button Font Family")]
		[Category("Settings")]
		public string FontFamilyName
		{
			get
			{
				return fontFamily;
			}
			set
			{
				fontFamily = value;
			}
		}

		FontStyle fontStyle = FontStyle.Bold;
		[Category("Settings")]
		[Description("Round Button Font Style")]
		public FontStyle TextFontStyle
		{
			get
			{
				return fontStyle;
			}
			set
			{
				fontStyle = value;
			}
		}

		[Category("Settings")]
		[Description("Round Button Upper Text")]
		public string Caption
		{
			get
			{
				return upperText;
			}
			set
			{
				upperText = value;
			}
		}

		[Category("Settings")]
		[Description("Round Button Lower Text")]
		public string SubCaption
		{
			get
			{
				return lowerText;
			}
			set
			{
				lowerText = value;
			}
		}

		private Color _textColor = Color.DarkGray;
		[Description("Round Button Text Color")]
		[Category("Settings")]
		public Color CaptionColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				// Like the other colour and text setters, this does not redraw until
				// RefreshAppearance runs.
				_textColor = value;
			}
		}

		private Color _textMouseOverColor = Color.DarkGray;
		[Category("Settings")]
		[Description("Round Button Text Color when Mouse Over")]
		public Color HoverTextColor
		{
			get
			{
				return _textMouseOverColor;
			}
			set
			{
				_textMouseOverColor = value;
			}
		}

		private Color _color = Color.Gray;
		[Category("Settings")]
		[Description("Round Button Color")]
		public Color FillColor
		{
			get
			{
				return _color;
			}
			set
			{
				_color = value;
			}
		}

		private Color _mouseOverColor = Color.Green;
		[Description("Round Button Color when Mouse Over")]
		[Category("Settings")]
		public Color HoverButtonColor
		{
			get
			{
				return _mouseOverColor;
			}
			set
			{
				_mouseOverColor = value;
			}
		}


		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				// Detaches the handlers added in InitializeComponent before the child controls are
				// disposed.
				pictureBox.Click -= new System.EventHandler(this.PictureBoxClick);
				pictureBox.MouseEnter -= new System.EventHandler(this.RoundButtonMouseEnter);
				pictureBox.MouseLeave -= new System.EventHandler(this.RoundButtonMouseLeave);
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Forms Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoundButton));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "round_button_blue.png");
			this.imageList.Images.SetKeyName(1, "round_button_green.png");
			this.imageList.Images.SetKeyName(2, "round_button_grey.png");
			this.imageList.Images.SetKeyName(3, "round_button_red.png");
			this.imageList.Images.SetKeyName(4, "round_button_yellow.png");
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox.InitialImage")));
			this.pictureBox.Location = new System.Drawing.Point(0, 0);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(78, 78);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.Click += new System.EventHandler(this.PictureBoxClick);
			this.pictureBox.MouseEnter += new System.EventHandler(this.RoundButtonMouseEnter);
			this.pictureBox.MouseLeave += new System.EventHandler(this.RoundButtonMouseLeave);
			// 
			// RoundButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.pictureBox);
			this.Name = "RoundButton";
			this.Size = new System.Drawing.Size(78, 78);
			this.Load += new System.EventHandler(this.RoundButtonLoaded);
			this.EnabledChanged += new System.EventHandler(this.RoundButtonLoaded);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			
		}
		
		#endregion
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using Rendavan.Gui.Util;
using Rendavan.Gui.CustomComponents;
using Rendavan.Environment;
using Rendavan.Util.Log;


namespace Rendavan.Gui.FlowScreens
{
	/// <summary>
	/// Summary description for About.
	/// </summary>
	public class About: System.Windows.Forms.Form
	{
		// Logger
		private RendavanLogger logger = RendavanLogger.Instance;

		// Variables for the pictrue of the form
		private System.Windows.Forms.PictureBox image;

		// Container
		private System.ComponentModel.Container components = null;

		// Hot Text
		private Rendavan.Gui.CustomComponents.SUTransparentRichTextBox abouttext;

		/// <summary>
		/// Constructor for the about form.
		/// Formats text and centers form.		
		/// </summary>		
		public About()
		{
			// Init components
			logger.Fine("Creating About");
			InitializeComponent();
			AdjustComponent();
		}

		/// <summary>
		/// Initialize the form components.
		/// </summary>
		private void InitializeComponent()
		{
			this.abouttext = new Rendavan.Gui.CustomComponents.SUTransparentRichTextBox();
			this.image = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			
			// abouttext
			this.abouttext.BackColor = Color.White;
			this.abouttext.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.abouttext.Enabled = false;
			this.abouttext.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.abouttext.ForeColor = Color.Black;
			this.abouttext.Location = new System.Drawing.Point(16, 250);
			this.abouttext.Name = "abouttext";
			this.abouttext.ReadOnly = true;
			this.abouttext.Size = new System.Drawing.Size(320, 90);
			this.abouttext.TabIndex = 1;
			this.abouttext.Text = "";
			this.abouttext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserKeyPressed);
			// image
			this.image.Location = new System.Drawing.Point(0, 0);
			this.image.Name = "image";
			this.image.Size = new System.Drawing.Size(350, 350);
			this.image.TabIndex = 0;
			this.image.TabStop = false;
			this.image.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserKeyPressed);
			// About
			this.ClientSize = new System.Drawing.Size(350, 350);
			this.Controls.Add(this.image);
			this.Controls.Add(this.abouttext);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adjusts the components.
		/// </summary>
		private void AdjustComponent()
		{
			image.Image = Rendavan.Gui.Util.ResourceManager.About;
			// The picture fills the 350 by 350 client area, so almost any click closes the dialog.
			this.image.Click += new System.EventHandler(this.HideForm);
			abouttext.Text = Rendavan.Gui.Util.ResourceManager.GetString("VERSION_TEXT", Rendavan.Environment.EnvironmentManager.Version) + System.Environment.NewLine + Rendavan.Gui.Util.ResourceManager.GetString("BUILD_DATE_TEXT", Rendavan.Environment.EnvironmentManager.BuildDate) + System.Environment.NewLine + Rendavan.Gui.Util.ResourceManager.GetString("COPYRIGHT_EVRITRA_TEXT") + System.Environment.NewLine + Rendavan.Gui.Util.ResourceManager.GetString("COPYRIGHT_IBM_TEXT");
			abouttext.ForeColor = Color.FromArgb(1, 1, 1);            
			// Controls earlier in the collection are drawn on top. The picture was added first and
			// covers the whole client area, so without this the text at (16, 250) would be hidden
			// under it.
			abouttext.BringToFront();
			// Replaces the "About" title set in InitializeComponent.
			this.Text = Rendavan.Gui.Util.ResourceManager.ProductName;			
		}

		/// <summary>
		/// Closes the form.
		/// </summary>
		private void HideForm(object sender, EventArgs args)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// If the user presses escape while on this form, the form will close.
		/// </summary>
		private void UserKeyPressed(object sender, KeyEventArgs args)
		{
			if(args.KeyCode.Equals(Keys.Escape))
				HideForm(sender, EventArgs.Empty);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode.Equals(Keys.Escape))
				this.Close();
			// Close does not return early, so the base handler still raises KeyDown for Escape.
			base.OnKeyDown (e);
		}
	}

	/// <summary>
	/// Summary description for BitmapRegion.
	/// </summary>
	internal class BitmapRegion
	{
		/// <summary>
		/// Create custom window for control.
		/// </summary>
		/// <param name="control">Control.</param>
		/// <param name="bitmap">Bitmap.</param>
		public static void CreateControlRegion( Control control, Bitmap bitmap )
		{
			// The cast throws InvalidCastException when the control is not a Form.
			Form parent = (Form)control;
			// Without a border the window origin is the client origin, so the region built from
			// bitmap coordinates lines up with the background image.
			parent.FormBorderStyle = FormBorderStyle.None;
			parent.BackgroundImage = bitmap;
			GraphicsPath path = CalculateControlGraphicsPath( bitmap );
			parent.Region = new Region( path );
		}
		
		/// <summary>
		/// Calculate GraphicsPath represented by bitmap, based on pixel color at 0,0.
		/// </summary>
		/// <param name="bitmap">Bitmap.</param>
		private static GraphicsPath CalculateControlGraphicsPath( Bitmap bitmap )
		{
			// Create GraphicsPath for our bitmap calculation
			GraphicsPath grPath = new GraphicsPath();
			// Use top-left corner as color reference
			Color clr = bitmap.GetPixel( 0, 0 );
			int iTransPixel = 0;

			// Search bitmap pixels to find transparent areas
			for ( int iRow = 0; iRow < bitmap.Height; iRow++ )
			{
				iTransPixel = 0;
				for ( int iCol = 0; iCol < bitmap.Width; iCol++ )
				{
					// Every pixel matching the top-left colour counts as transparent. Each run of
					// other colours becomes a rectangle one pixel high. A row T T X X T gives a
					// rectangle at x = 2, width 2.
					if ( bitmap.GetPixel( iCol, iRow ) != clr )
					{
						// Not transparent... 
						iTransPixel = iCol;
						// Search from transparent pixel till bitmap extent
						int iX = iTransPixel;
						// Stops on the first transparent pixel or at the bitmap width, leaving iX
						// one past the run.
						for (  iX = iTransPixel; iX < bitmap.Width; iX++ )
						{
							// Until we find pixel of transparent color
							if ( bitmap.GetPixel( iX, iRow ) == clr )
								break;
						}
						// Add path for line of non-transparent pixels
						grPath.AddRectangle( new Rectangle( iTransPixel, iRow, iX - iTransPixel, 1 ) );
						// Move to next pixels block
						iCol = iX;
					}
				}
			}
			// If every pixel matches the corner colour the path is empty, and the region shows
			// nothing of the window.
			return grPath;
		}
	}
}

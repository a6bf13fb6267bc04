using System;
using System.Drawing;
using System.Windows.Forms;
using Rendavan.Environment;
using Rendavan.Gui.Core;
using Rendavan.Gui.CustomComponents;
using Rendavan.Gui.Util;
using Rendavan.Util.Log;

namespace Rendavan.Gui.FlowScreens
{
	/// <summary>
	/// Summary description for EmptyPanel.
	/// </summary>
	public class EmptyPanel : Panel, FocusScreen
	{

		// Logger
		private RendavanLogger logger = RendavanLogger.Instance;

		// Custom Components		
		private Rendavan.Gui.CustomComponents.SULabel message;

		#region Constructor and Setup
		/// <summary>
		/// Creates the empty page.
		/// </summary>
		public EmptyPanel()
		{
			InitializeComponent();
			AdjustComponent();
		}

		/// <summary>
		/// Creates the empty page with the given message.
		/// </summary>
		public EmptyPanel(string m)
		{
			InitializeComponent();
			// Set before AdjustComponent so the first ArrangeItems lays out the given text rather
			// than the default message.
			this.message.Text = m;
			AdjustComponent();
		}

		/// <summary>
		/// Creates and formats the screen.
		/// </summary>
		private void InitializeComponent()
		{
			this.message = new Rendavan.Gui.CustomComponents.SULabel();

			this.SuspendLayout();
			// message
			this.message.Location = new System.Drawing.Point(21, 25);
			this.message.Name = "message";
			this.message.Size = new System.Drawing.Size(408, 23);
			this.message.TabIndex = 0;
			this.message.Text = "There is no installation history to view.";
			// EmptyPanel
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.message);
			this.Name = "Rendavan";
			this.Size = new System.Drawing.Size(505, 404);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Adjusts the components.
		/// </summary>
		private void AdjustComponent()
		{			
			this.message.Font = Tools.BoldFont;
			ArrangeItems();
			
			// Hooked after the first ArrangeItems, which lays out the initial 505 by 404 size
			// itself.
			this.SizeChanged += new EventHandler(this.AdjustSize);
		}

		/// <summary>
		/// Adjusts the items' size when necessary.
		/// </summary>
		private void AdjustSize(object sender, EventArgs args)
		{
			this.ArrangeItems();			
		}

		/// <summary>
		/// Actually arranges the inner items.
		/// </summary>
		private void ArrangeItems()
		{
			// Leaves a 31 pixel margin. At the initial 505 wide the label is 474.
			this.message.Width = Width - 31;			
			Tools.ArrangeItem(this.message, 25, 0);			
			
		}

		#endregion
		/// <summary>
		/// Allows menu item to set message.
		/// </summary>
		public string Message
		{
			set
			{
				this.message.Text = value;
				// Rearranged at once because changing the text does not raise SizeChanged on the
				// panel.
				ArrangeItems();
			}
		}
		#region FocusScreen Implementation
		/// <summary>
		/// This FocusScreen method will be called when the screen is selected from the toc.
		/// </summary>
		public void SetFocusScreen()
		{			
		}

		/// <summary>
		/// Required by FocusScreen; this screen has no actions.
		/// </summary>
		/// <param name="eh"></param>
		public void SetActions(EventHandler[] eh)
		{
		}
		#endregion
	}
}

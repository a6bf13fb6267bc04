using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rendavan.Gui.Util;
using Rendavan.Util.Log;

namespace Rendavan.Gui.CustomComponents
{

	/// <summary>
	/// This class is a panel showing an item text with its description text beside it.
	/// </summary>
	public class UserInfoItem : Panel
	{

		// Logger
		private RendavanLogger logger = RendavanLogger.Instance;

		// Private instance variables
		private SULabel descriptiontext;
		private SULabel itemtext;
		private bool bold = false;

		#region Constructor and Component Init/Configure
		/// <summary>
		/// Creates the item.
		/// </summary>
		public UserInfoItem()
		{
			logger.Fine("Creating UserInfoItem");
			InitializeComponent();
			AdjustComponent();
		}

		/// <summary>
		/// Creates all components needed and adds them to the containing panel.
		/// </summary>
		private void InitializeComponent()
		{			
			this.itemtext = new SULabel();
			this.descriptiontext = new SULabel();
			this.SuspendLayout();
						
			
			// itemtext
			this.itemtext.Dock = System.Windows.Forms.DockStyle.Left;
			this.itemtext.Location = new System.Drawing.Point(0, 0);
			this.itemtext.Name = "itemtext";
			this.itemtext.Size = new System.Drawing.Size(285, 30);
			this.itemtext.TabIndex = 0;
			this.itemtext.Text = "ItemText";
			this.itemtext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// descriptiontext
			this.descriptiontext.Dock = System.Windows.Forms.DockStyle.Right;
			this.descriptiontext.Location = new System.Drawing.Point(250, 0);
			this.descriptiontext.Name = "descriptiontext";
			this.descriptiontext.Size = new System.Drawing.Size(200, 30);
			this.descriptiontext.TabIndex = 1;
			this.descriptiontext.Text = "DescriptionText";
			this.descriptiontext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// UserInfoItem
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.descriptiontext);
			this.Controls.Add(this.itemtext);
			this.Name = "Step";
			this.Size = new System.Drawing.Size(450, 30);
			this.ResumeLayout(false);

		}
		#endregion
		#region Custom Properties
		/// <summary>
		/// Overrides the default Text property to provide a description to psedo developers.
		/// </summary>
		[Category("Casey Custom Properties")]
		[DefaultValue("ItemText")]
		[Description("Sets this step's text.")]
		public override string Text
		{
			get{return itemtext.Text;}

			set{itemtext.Text = value;}
		}

		/// <summary>
		/// Custom Property to change the text of the DescriptionText label.
		/// </summary>
		[DefaultValue("DescriptionText")]
		[Category("Casey Custom Properties")]
		[Description("Sets this step's status text.")]
		public String DescriptionText
		{
			get{return descriptiontext.Text;}

			set{descriptiontext.Text = value;}			
		}

		/// <summary>
		/// Custom Property to change whether the text should be displayed bold or not.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether this component's text should be displayed bold or not.")]
		[Category("Casey Custom Properties")]
		public bool Bold
		{
			get{return bold;}
			set
			{
				this.bold = value;
				if(bold)
				{
					itemtext.Font = Tools.BoldFont;
					descriptiontext.Font = Tools.BoldFont;
				}
				else
				{
					itemtext.Font = Tools.PlainFont;
					descriptiontext.Font = Tools.PlainFont; 
				}
			}	
		}

		[Category("Casey Custom Properties")]
		[DefaultValue(false)]
		[Description("Sets whether this component's status should be displayed bold or not.")]
		public bool BoldStatus
		{
			// Write only, and it changes just the description font. The Bold field and getter keep
			// their last value.
			set
			{
				if(value)
					descriptiontext.Font = Tools.BoldFont;
				else
					descriptiontext.Font = Tools.PlainFont;
			}	
		}

		public override System.Drawing.Font Font{
			get {return itemtext.Font;}
			set 
			{
				// Both labels take the font. This replaces any bold font set through Bold or
				// BoldStatus without changing what Bold returns.
				itemtext.Font = value;
				descriptiontext.Font = value;
			}
		}

		[Category("Casey Custom Properties")]
		[Description("Gets this step's width in pixels")]
		public int StepWidth
		{
			get {return itemtext.Width;}
		}

		[Category("Casey Custom Properties")]
		[Description("Gets this status' width in pixels")]
		public int StatusWidth
		{
			get {return descriptiontext.Width;}
		}

		#endregion
		#region Screen Configuration
		/// <summary>
		/// Adjusts the screen for it to start up.
		/// </summary>
		private void AdjustComponent()
		{
			logger.Fine("Adjusting UserInfoItem");
			// Attached after InitializeComponent, so the 450 by 30 size set there does not run
			// AdjustSize. The designer layout holds until the first resize.
			this.SizeChanged += new EventHandler(AdjustSize);
			this.TabStop = false;
		}

		/// <summary>
		/// Adjust the size of the screen when it is changed.
		/// Insures the labels don't overlap each other.		
		/// </summary>
		private void AdjustSize(object sender, EventArgs args)
		{
			// Integer division runs before the multiply, so the split point is a multiple of 3 at
			// or below three fifths of the width. For a 450 pixel panel it is 450 / 5 * 3 = 270.
			int splitPoint = Size.Width / 5 * 3; // 3/5
			
			// The 15 pixel gap keeps the item text clear of the description. At 450 wide the item
			// label is 255 pixels.
			itemtext.Size = new System.Drawing.Size(splitPoint - 15, itemtext.Size.Height);

			descriptiontext.Location = new System.Drawing.Point(splitPoint, 0);
			// Two thirds of the split point, about two fifths of the panel. At 450 wide the
			// description spans 270 to 450.
			descriptiontext.Size = new System.Drawing.Size(splitPoint / 3 * 2, descriptiontext.Size.Height);
		}
		#endregion
	}
}

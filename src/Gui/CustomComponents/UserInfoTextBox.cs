using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rendavan.Gui.Util;
using Rendavan.Util.Log;

namespace Rendavan.Gui.CustomComponents
{

	/// <summary>
	/// This class is a panel showing a description label with a text box beside it.
	/// </summary>
	public class UserInfoTextBox : Panel
	{

		// Logger
		private RendavanLogger logger = RendavanLogger.Instance;

		// Private instance variables				
		private SULabel descriptionText;
		private SUTextBox mtmTextBox;
		private bool bold = false;

		#region Constructor and Component Init/Configure
		/// <summary>
		/// Creates the text box item.
		/// </summary>
		public UserInfoTextBox()
		{
			logger.Fine("Creating UserInfoTextBox");
			InitializeComponent();
			AdjustComponent();
		}

		/// <summary>
		/// Creates all components needed and adds them to the containing panel.
		/// </summary>
		private void InitializeComponent()
		{			
			this.descriptionText = new SULabel();
			this.mtmTextBox = new SUTextBox();

			this.SuspendLayout();
						
			
			// descriptionText
			this.descriptionText.Dock = System.Windows.Forms.DockStyle.Left;
			this.descriptionText.Location = new System.Drawing.Point(0, 0);
			this.descriptionText.Name = "itemtext";
			this.descriptionText.Size = new System.Drawing.Size(285, 30);
			this.descriptionText.TabIndex = 0;
			this.descriptionText.Text = "DescriptionText";
			this.descriptionText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// mtmTextBox
			this.mtmTextBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.mtmTextBox.Location = new System.Drawing.Point(250, 0);
			this.mtmTextBox.Name = "mtmTextBox";
			this.mtmTextBox.Size = new System.Drawing.Size(200, 30);
			this.mtmTextBox.TabIndex = 1;
			this.mtmTextBox.Text = "Mtm Text Box";
			this.mtmTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// UserInfoTextBox
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.descriptionText);
			this.Controls.Add(this.mtmTextBox);
			this.Name = "Step";
			this.Size = new System.Drawing.Size(450, 30);
			this.ResumeLayout(false);

		}
		#endregion
		#region Custom Properties
		/// <summary>
		/// Overrides the default Text property to provide a description to psedo developers.
		/// </summary>
		[Category("Morgan Custom Properties")]
		[DefaultValue("DescriptionText")]
		[Description("Sets this step's text.")]
		public override string Text
		{
			get{return descriptionText.Text;}

			set{descriptionText.Text = value;}
		}

		/// <summary>
		/// Custom Property to change the text of the text box.
		/// </summary>
		[DefaultValue("DescriptionText")]
		[Category("Morgan Custom Properties")]
		[Description("Sets this step's status text.")]
		public String MTMText
		{
			// MTMText maps to the text box, while Text maps to the label.
			get{return mtmTextBox.Text;}

			set{mtmTextBox.Text = value;}			
		}

		/// <summary>
		/// Custom Property to change whether the text should be displayed bold or not.
		/// </summary>
		[DefaultValue(false)]
		[Description("Sets whether this component's text should be displayed bold or not.")]
		[Category("Morgan Custom Properties")]
		public bool Bold
		{
			get{return bold;}
			set
			{
				this.bold = value;
				// Only the label changes and the text box keeps its font. The field records the
				// value so the getter reports the last one set.
				if(bold)
					descriptionText.Font = Tools.BoldFont;
				else
					descriptionText.Font = Tools.PlainFont;
			}	
		}

		/// <summary>
		/// Custom Property to change whether the text should be displayed bold or not.
		/// </summary>
		[Category("Morgan Custom Properties")]
		[DefaultValue(false)]
		[Description("Sets whether this component's status should be displayed bold or not.")]
		public bool BoldStatus
		{
			set
			{
				if(value)
					mtmTextBox.Font = Tools.BoldFont;
				else
					mtmTextBox.Font = Tools.PlainFont;
			}	
		}

		public override System.Drawing.Font Font{
			get {return descriptionText.Font;}
			set 
			{
				// Unlike Bold, Font reaches the text box as well as the label.
				descriptionText.Font = value;
				mtmTextBox.Font = value;
			}
		}

		[Category("Morgan Custom Properties")]
		[Description("Gets this step's width in pixels")]
		public int StepWidth
		{
			get {return descriptionText.Width;}
		}

		[Category("Morgan Custom Properties")]
		[Description("Gets this status' width in pixels")]
		public int StatusWidth
		{
			get {return mtmTextBox.Width;}
		}


		/// <summary>
		/// Gets a reference to the text box for this class
		/// </summary>
		[Category("Morgan Custom Properties")]
		[Description("Gets a reference to the text box")]
		public TextBox SUTextBox
		{
			// Returns the same text box that MTMText reads and writes. Callers can attach handlers
			// or change its properties directly.
			get {return this.mtmTextBox;}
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
			// Integer division runs before the multiply. For a 450 pixel panel the split point is
			// 450 / 5 * 3 = 270.
			int splitPoint = Size.Width / 5 * 3; // 3/5
			
			// The 15 pixel gap keeps the label clear of the text box. At 450 wide the label is 255
			// pixels.
			descriptionText.Size = new System.Drawing.Size(splitPoint - 15, descriptionText.Size.Height);

			mtmTextBox.Location = new System.Drawing.Point(splitPoint, 0);
			// At 450 wide the text box starts at 270 and is 270 / 3 * 2 = 180 wide, so it ends at
			// the panel edge.
			mtmTextBox.Size = new System.Drawing.Size(splitPoint / 3 * 2, mtmTextBox.Size.Height); // 2/5
		}
		#endregion
	}
}

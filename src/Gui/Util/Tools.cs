using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rendavan.Gui.Util
{
	/// <summary>
	/// Fonts and layout helpers shared by the screens.
	/// </summary>
	public class Tools
	{
		public static readonly Font PlainFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
		public static readonly Font BoldFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);

		// Room beside the text for a check box's or radio button's mark, or a combo box's arrow.
		private const int MARK_WIDTH = 24;
		// Room around a line of text.
		private const int PADDING = 8;

		/// <summary>
		/// Moves the control to that top, keeping its X, and returns the height that it takes plus
		/// the gap. A label's or button's height first grows or shrinks to its text wrapped at its width.
		/// </summary>
		public static int ArrangeItem(Control control, int top, int gap)
		{
			if (control is Label || control is ButtonBase)
			{
				int width = control.Width - (control is Label ? 0 : MARK_WIDTH);
				control.Height = TextRenderer.MeasureText(control.Text, control.Font, new Size(Math.Max(width, 1), 0), TextFormatFlags.WordBreak).Height + PADDING;
			}
			control.Location = new Point(control.Location.X, top);
			return control.Height + gap;
		}

		/// <summary>
		/// The size that shows the control's text on one line; for a combo box, its widest item.
		/// </summary>
		public static Size GetLineSize(Control control)
		{
			if (control is ComboBox)
			{
				int widest = 0;
				foreach (object item in ((ComboBox)control).Items)
					widest = Math.Max(widest, TextRenderer.MeasureText(item.ToString(), control.Font).Width);
				return new Size(widest + MARK_WIDTH + PADDING, control.Height);
			}
			Size text = TextRenderer.MeasureText(control.Text, control.Font);
			return new Size(text.Width + (control is Label ? 0 : MARK_WIDTH) + PADDING, text.Height + PADDING);
		}
	}
}

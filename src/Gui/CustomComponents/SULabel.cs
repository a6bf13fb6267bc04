using System.Windows.Forms;
using Rendavan.Gui.Util;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The Label of the screens. It holds a font of its own: the panels that show it give their Font
	/// as the label's, so a label that took its parent's font would ask itself again.
	/// </summary>
	public class SULabel : Label
	{
		public SULabel()
		{
			Font = Tools.PlainFont;
		}
	}
}

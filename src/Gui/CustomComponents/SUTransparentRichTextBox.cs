using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The RichTextBox of the screens.
	/// </summary>
	public class SUTransparentRichTextBox : RichTextBox
	{
	}
}

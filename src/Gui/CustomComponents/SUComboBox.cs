using System.Windows.Forms;

namespace Rendavan.Gui.CustomComponents
{
	/// <summary>
	/// The combo box of the screens: a choice from its list.
	/// </summary>
	public class SUComboBox : ComboBox
	{
		public SUComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
		}
	}
}

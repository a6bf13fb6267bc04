using System.Drawing;
using System.Globalization;
using Rendavan.Environment;

namespace Rendavan.Gui.Util
{
	/// <summary>
	/// The screens' texts (Strings.resx), their pictures and the product's name.
	/// </summary>
	public class ResourceManager
	{
		private static System.Resources.ResourceManager strings =
			new System.Resources.ResourceManager("Rendavan.Gui.Util.Strings", typeof(ResourceManager).Assembly);

		public static string GetString(string key)
		{
			return strings.GetString(key, CultureInfo.CurrentUICulture);
		}

		public static string GetString(string key, params object[] args)
		{
			return string.Format(GetString(key), args);
		}

		/// <summary>
		/// The About picture: a blank 350 by 350 placeholder, as the art is not here.
		/// </summary>
		public static Image About
		{
			get { return new Bitmap(350, 350); }
		}

		public static string ProductName
		{
			get { return EnvironmentManager.ProductName; }
		}
	}
}

using System;
using System.Text.RegularExpressions;
using Common;

namespace Rendavan.Util
{
	/// <summary>
	/// Performs registry operations given in the form of a command line.
	/// </summary>
	public class RegistryUtil
	{
		/// <summary>
		/// Performs "/add /path &lt;hive\key&gt; /key &lt;name&gt; /value &lt;value&gt; /type sz": writes a string
		/// value, creating the key. The path may hold spaces.
		/// </summary>
		public static void ExecuteRegistryOperation(string operation)
		{
			Match add = Regex.Match(operation, @"^/add /path (HKEY_LOCAL_MACHINE|HKEY_CURRENT_USER)\\(.+) /key (.+) /value (.*) /type sz$");
			if (!add.Success)
				throw new ArgumentException("Unsupported registry operation: " + operation);

			Settings.setRegistryValueSZ(add.Groups[1].Value, add.Groups[2].Value, add.Groups[3].Value, add.Groups[4].Value);
		}
	}
}

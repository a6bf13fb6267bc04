using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Rendavan.Environment;
using Xunit;

/// <summary>
/// The machine the tests run on: a product installed by the installer stand-in into a new folder, the
/// settings in the registry, and a fresh load of EnvironmentManager as the program starts it.
/// </summary>
static class Machine
{
	public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Machine).Assembly.Location), ".."));
	const string UCSETTINGS = @"SOFTWARE\Evritra\System Update\Preferences\UCSettings\";
	static readonly FieldInfo instance = typeof(EnvironmentManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);

	/// <summary>
	/// Clears the registry and any loaded EnvironmentManager, as on a new machine, installs the product into a new
	/// folder and returns that folder, as InstallDirectory names it.
	/// </summary>
	public static string Install()
	{
		instance.SetValue(null, null);
		Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Evritra", false);
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
		Run(Path.Combine(Root, "stubs/install"), dir);
		return dir;
	}

	/// <summary>
	/// Loads the settings anew, as a new start of the program does.
	/// </summary>
	public static EnvironmentManager Load()
	{
		instance.SetValue(null, null);
		return EnvironmentManager.Instance;
	}

	public static void Run(string program, string arguments)
	{
		using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
		{
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
		}
	}

	public static string Get(string section, string name)
	{
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UCSETTINGS + section))
			return key == null ? null : (string)key.GetValue(name);
	}

	public static void Set(string section, string name, object value)
	{
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UCSETTINGS + section))
			key.SetValue(name, value);
	}

	public static void DeleteSettings()
	{
		Registry.LocalMachine.DeleteSubKeyTree(UCSETTINGS, false);
	}

	/// <summary>
	/// A private field of the object, as the screens keep their controls.
	/// </summary>
	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}
}

// Stand-in for Windows' Regedit, run as "Regedit /s <file>": imports the keys and the string and dword
// values of a .reg file into this machine's registry (under Mono, the files that MONO_REGISTRY_PATH
// names). stubs/bin/Regedit puts it on PATH under that name.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

class Regedit
{
    static void Main(string[] args)
    {
        RegistryKey key = null;
        foreach (string raw in File.ReadAllLines(args[args.Length - 1]))
        {
            string line = raw.Trim();
            Match value = Regex.Match(line, "^\"((?:\\\\.|[^\"\\\\])*)\"=(?:dword:([0-9a-fA-F]{1,8})|\"((?:\\\\.|[^\"\\\\])*)\")$");
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                if (key != null) key.Close();
                string path = line.Substring(1, line.Length - 2);
                int hive = path.IndexOf('\\');
                RegistryKey root = path.Substring(0, hive) == "HKEY_CURRENT_USER" ? Registry.CurrentUser : Registry.LocalMachine;
                key = root.CreateSubKey(path.Substring(hive + 1));
            }
            else if (key != null && value.Success)
            {
                string name = Unescape(value.Groups[1].Value);
                if (value.Groups[2].Success)
                    key.SetValue(name, (int)Convert.ToUInt32(value.Groups[2].Value, 16), RegistryValueKind.DWord);
                else
                    key.SetValue(name, Unescape(value.Groups[3].Value));
            }
        }
        if (key != null) key.Close();
    }

    static string Unescape(string text)
    {
        return Regex.Replace(text, @"\\(.)", "$1");
    }
}

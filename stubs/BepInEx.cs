// Small working replacement for the BepInEx loader: the plug-in attribute, its base class and
// its config file, kept at BepInEx/config/<GUID>.cfg under the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        /// <summary>
        /// Name and version are dropped, unlike BepInEx, which keeps them.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config;

        public BaseUnityPlugin()
        {
            string guid = GetType().GetCustomAttribute<BepInPlugin>().GUID;
            Config = new ConfigFile(Path.Combine("BepInEx", "config", guid + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile
    {
        private string path;

        public ConfigFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Each call rereads the file and returns a new entry; BepInEx keeps bound entries in
        /// memory and returns the same one for a repeated key.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int at = lines.IndexOf("[" + section + "]");
            for (int i = at + 1; at >= 0 && i < lines.Count && !lines[i].StartsWith("["); i++)
            {
                string[] pair = lines[i].Split('=', 2);
                if (pair.Length == 2 && pair[0].Trim() == key)
                {
                    T value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture);
                    return new ConfigEntry<T> { Value = value };
                }
            }
            if (at < 0)
            {
                lines.Add("[" + section + "]");
                at = lines.Count - 1;
            }
            string text = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
            lines.InsertRange(at + 1, new[] { "## " + description, key + " = " + text });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}

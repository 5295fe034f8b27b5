// Stands in for the SmartLocalization plug-in: a language manager that reads one key=text a line
// from Resources/Localization/Language.<code>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private const string FolderName = "Localization";
        private const string FilePrefix = "Language.";

        private static LanguageManager instance;

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>
        /// Code of the loaded language, or null if not even English could be loaded.
        /// </summary>
        internal string LoadedLanguage;

        /// <summary>
        /// Created on first use, with English loaded.
        /// </summary>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage("en");
                }
                return instance;
            }
        }

        /// <summary>
        /// Loads the file for code; a code with no file leaves the current language unchanged.
        /// </summary>
        public void ChangeLanguage(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return;
            }

            TextAsset asset = Resources.Load<TextAsset>(FolderName + "/" + FilePrefix + code);
            if (asset == null || asset.text == null)
            {
                return;
            }

            Dictionary<string, string> loaded = new Dictionary<string, string>();
            string[] lines = asset.text.Split('\n');
            foreach (string rawLine in lines)
            {
                string line = rawLine.TrimEnd('\r');
                int separator = line.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }
                loaded[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
            }

            texts = loaded;
            LoadedLanguage = code;
        }

        /// <summary>
        /// The text for key in the loaded language; an unknown key gives an empty string.
        /// </summary>
        public string GetTextValue(string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
            {
                return text;
            }

            Debug.LogWarning("LanguageManager: no text for key " + key);
            return string.Empty;
        }

        /// <summary>
        /// Codes of the languages that have a file, sorted, e.g. en and ru.
        /// </summary>
        internal static string[] KnownLanguageCodes()
        {
            string folder = Application.dataPath + "/Resources/" + FolderName;
            List<string> codes = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (string path in Directory.GetFiles(folder, FilePrefix + "*.txt"))
                {
                    string name = Path.GetFileNameWithoutExtension(path);
                    string code = name.Substring(FilePrefix.Length);
                    if (code.Length > 0)
                    {
                        codes.Add(code);
                    }
                }
            }
            codes.Sort(StringComparer.Ordinal);
            return codes.ToArray();
        }
    }
}

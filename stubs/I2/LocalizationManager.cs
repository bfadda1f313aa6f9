/*
 * Stand-in for I2.Loc.LocalizationManager: the terms are read from the Resources asset
 * "I2Languages" (Resources/I2Languages.csv: a header `Key,English[,...]`, then one line a term,
 * fields quoted with "" where needed), in the column of the current language. A term with no text
 * there is missing. Setting CurrentLanguage raises OnLocalizeEvent, as a language change does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Every lookup first calls Load, which parses the CSV once and caches the keys and texts.
    /// Setting CurrentLanguage clears that cache, so the next lookup rereads the asset using the
    /// new language's column. A language that is absent from the header row leaves every term
    /// missing.
    /// </summary>
    public static class LocalizationManager
    {
        private static string s_currentLanguage = "English";
        private static List<string> s_keys;
        private static Dictionary<string, string> s_texts;

        public static event Action OnLocalizeEvent;

        public static string CurrentLanguage
        {
            get { return s_currentLanguage; }
            set
            {
                s_currentLanguage = value;
                s_keys = null;
                OnLocalizeEvent?.Invoke();
            }
        }

        public static string GetTranslation(string Term)
        {
            string translation;
            return TryGetTermTranslation(Term, out translation) ? translation : null;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        public static bool TryGetTermTranslation(string Term, out string Translation)
        {
            Load();
            return s_texts.TryGetValue(Term, out Translation) && !string.IsNullOrEmpty(Translation);
        }

        // The terms of a category (the key up to its last '/'), in the file's order.
        public static List<string> GetTermsList(string Category)
        {
            Load();
            return s_keys.Where(k => k.LastIndexOf('/') >= 0 && k.Substring(0, k.LastIndexOf('/')) == Category).ToList();
        }

        private static void Load()
        {
            if (s_keys != null)
            {
                return;
            }
            TextAsset asset = Resources.Load<TextAsset>("I2Languages");
            List<List<string>> rows = ReadCsv(asset != null ? asset.text : "");
            int column = rows.Count > 0 ? rows[0].IndexOf(s_currentLanguage) : -1;
            s_keys = new List<string>();
            s_texts = new Dictionary<string, string>();
            foreach (List<string> row in rows.Skip(1))
            {
                s_keys.Add(row[0]);
                s_texts[row[0]] = column > 0 && column < row.Count ? row[column] : null;
            }
        }

        private static List<List<string>> ReadCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            void EndField()
            {
                row.Add(field.ToString());
                field.Clear();
            }
            void EndRow()
            {
                EndField();
                if (row.Count > 1 || row[0].Length > 0)
                {
                    rows.Add(row);
                }
                row = new List<string>();
            }
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append(c);
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (quoted)
                {
                    field.Append(c);
                }
                else if (c == ',')
                {
                    EndField();
                }
                else if (c == '\n')
                {
                    EndRow();
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                EndRow();
            }
            return rows;
        }
    }
}

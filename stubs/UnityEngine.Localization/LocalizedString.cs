// Stand-in for UnityEngine.Localization.LocalizedString (Unity Localization package): looks a key up
// in a string table read once from Resources (a CSV: a "key,text" header, then one "key,text" line
// per entry, split at the first comma); a key the table lacks comes back as the key itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Localization
{
    public class LocalizedString
    {
        static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

        readonly string tableReference;
        readonly string entryReference;

        public LocalizedString(string tableReference, string entryReference)
        {
            this.tableReference = tableReference;
            this.entryReference = entryReference;
        }

        public string GetLocalizedString()
        {
            Dictionary<string, string> table = Table(tableReference);
            if (table != null && entryReference != null && table.TryGetValue(entryReference, out string text)) return text;
            return entryReference;
        }

        static Dictionary<string, string> Table(string name)
        {
            if (name == null) return null;
            if (tables.TryGetValue(name, out Dictionary<string, string> table)) return table;
            TextAsset asset = Resources.Load<TextAsset>(name);
            if (asset == null) return null; // not cached: a table added later is still found
            table = new Dictionary<string, string>();
            string[] lines = asset.text.Split('\n');
            for (int i = 1; i < lines.Length; i++) // line 0 is the "key,text" header
            {
                string line = lines[i].TrimEnd('\r');
                int comma = line.IndexOf(',');
                if (comma <= 0) continue;
                table[line.Substring(0, comma)] = line.Substring(comma + 1);
            }
            tables[name] = table;
            return table;
        }
    }
}

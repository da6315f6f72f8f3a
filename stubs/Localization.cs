// Stand-in for Unity Localization: strings read from the selected locale's table.
using System.Collections.Generic;

namespace UnityEngine.Localization
{
    public class LocalizedString(string p_entry)
    {
        public static readonly Dictionary<string, string> SelectedLocaleTable = new();

        public string GetLocalizedString() => SelectedLocaleTable[p_entry];
    }
}

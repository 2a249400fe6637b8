// Stand-in for the Pixel Crushers text table (not the package itself): each field's text by
// language, read from JSON such as {"fields":{"SaveConfirm":{"en":"...","zh-TW":"..."}}}.
using System.Collections.Generic;
using System.Linq;

namespace PixelCrushers
{
    public class TextTable
    {
        public Dictionary<string, Dictionary<string, string>> fields = new Dictionary<string, Dictionary<string, string>>();

        public bool HasField(string fieldName) { return fields.ContainsKey(fieldName); }

        /// <summary>The field's text in that language, or in the table's first language when it has none there.</summary>
        public string GetFieldTextForLanguage(string fieldName, string language)
        {
            Dictionary<string, string> texts;
            if (!fields.TryGetValue(fieldName, out texts)) return string.Empty;
            string text;
            return texts.TryGetValue(language, out text) ? text : texts.Values.FirstOrDefault() ?? string.Empty;
        }
    }
}

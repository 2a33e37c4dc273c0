using System.Collections.Generic;
using ETModel;

namespace ETHotfix
{
    /// <summary>
    /// Text lookup through the Languageconfig table, in the language GameSetttingMgr holds.
    /// A key with no row, or with an empty column, comes back as it is.
    /// </summary>
    public static class G
    {
        private static Dictionary<string, Languageconfig> _rows;

        public static string R(this string key)
        {
            if (_rows == null)
            {
                _rows = new Dictionary<string, Languageconfig>();
                foreach (IConfig config in ConfigUtility.GetAll<Languageconfig>())
                {
                    if (config is Languageconfig row)
                    {
                        _rows[row.LocID] = row;
                    }
                }
            }
            if (!_rows.TryGetValue(key, out Languageconfig found))
            {
                return key;
            }
            string text;
            switch (GameSetttingMgr.Language)
            {
                case Language.ZH_TW:
                    text = found.SimpleTW;
                    break;
                case Language.EN:
                    text = found.English;
                    break;
                default:
                    text = found.SimpleCN;
                    break;
            }
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }
}

using System;

namespace PrineRex.Utils.Parse
{
    public static class URLUtils
    {
        /// <summary>
        /// The unescaped value of the key in the URL's query, or an empty string when it has none.
        /// </summary>
        public static string GetQueryValue(string url, string key)
        {
            int start = url.IndexOf('?');
            if (start < 0)
            {
                return string.Empty;
            }
            foreach (string pair in url.Substring(start + 1).Split('&'))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                if (Uri.UnescapeDataString(parts[0]) == key)
                {
                    return parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : string.Empty;
                }
            }
            return string.Empty;
        }
    }
}

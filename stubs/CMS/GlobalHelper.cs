// Plain stand-in for the host CMS: the CMS.GlobalHelper members the module calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;

using CMS.SiteProvider;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Resource strings: no texts are held here, so a key stands for itself.
    /// </summary>
    public static class ResHelper
    {
        public static string GetString(string stringName)
        {
            return stringName;
        }

        /// <summary>
        /// The default is returned whatever the name, while the CMS looks the name up first and
        /// falls back to the default only when it finds no text.
        /// </summary>
        public static string GetAPIString(string stringName, string defaultValue)
        {
            return defaultValue;
        }

        public static string Format(string stringName, params object[] parameters)
        {
            return string.Format(GetString(stringName), parameters);
        }
    }

    /// <summary>
    /// Converts values, giving the default where a value does not convert.
    /// </summary>
    public static class ValidationHelper
    {
        public static T GetValue<T>(object value, T defaultValue)
        {
            object result;
            if (value is T)
            {
                return (T)value;
            }

            return TryConvert(value, typeof(T), out result) && result != null ? (T)result : defaultValue;
        }

        /// <summary>
        /// Converts the value to the type; a missing or empty value converts to null.
        /// </summary>
        internal static bool TryConvert(object value, Type type, out object result)
        {
            result = null;
            if (value == null || value == DBNull.Value || "".Equals(value))
            {
                return true;
            }

            try
            {
                result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }

        public static string GetString(object value, string defaultValue)
        {
            return GetValue(value, defaultValue);
        }

        public static int GetInteger(object value, int defaultValue)
        {
            return GetValue(value, defaultValue);
        }

        public static long GetLong(object value, long defaultValue)
        {
            return GetValue(value, defaultValue);
        }

        public static double GetDouble(object value, double defaultValue)
        {
            return GetValue(value, defaultValue);
        }

        public static bool GetBoolean(object value, bool defaultValue)
        {
            return GetValue(value, defaultValue);
        }

        public static DateTime GetDateTime(object value, DateTime defaultValue)
        {
            return GetValue(value, defaultValue);
        }
    }

    public static class DateTimeHelper
    {
        public static readonly DateTime ZERO_TIME = DateTime.MinValue;
    }

    public static class HTMLHelper
    {
        public static string HTMLEncode(string inputText)
        {
            return HttpUtility.HtmlEncode(inputText);
        }
    }

    /// <summary>
    /// Symmetric encryption of stored secrets; what cannot be decrypted gives an empty string.
    /// </summary>
    public static class EncryptionHelper
    {
        private static readonly byte[] mKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("CMS stand-in encryption key"));

        public static string EncryptData(string data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = mKey;
                var plain = Encoding.UTF8.GetBytes(data ?? "");
                var cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public static string DecryptData(string data)
        {
            try
            {
                var bytes = Convert.FromBase64String(data);
                using (var aes = Aes.Create())
                {
                    aes.Key = mKey;
                    aes.IV = bytes.Take(16).ToArray();
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(bytes, 16, bytes.Length - 16));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
            {
                return "";
            }
        }
    }

    public static class URLHelper
    {
        public static string GetCurrentDomain()
        {
            return HttpContext.Current != null ? HttpContext.Current.Request.Url.Host : string.Empty;
        }

        public static string ResolveUrl(string url)
        {
            return url.StartsWith("~/") ? (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + url.Substring(1) : url;
        }

        public static string AddParameterToUrl(string url, string name, string value)
        {
            return url + (url.Contains("?") ? "&" : "?") + name + "=" + HttpUtility.UrlEncode(value);
        }
    }

    public static class QueryHelper
    {
        public static string GetHash(string text)
        {
            return BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }
    }

    public static class ScriptHelper
    {
        public static void RegisterClientScriptBlock(Control control, Type type, string key, string script, bool addScriptTags)
        {
            control.Page.ClientScript.RegisterClientScriptBlock(type, key, script, addScriptTags);
        }
    }

    public class JsonSerializer
    {
        public string Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(value.GetType()).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }

    /// <summary>
    /// Parameters handed from a page to the dialog it opens, by identifier.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// Items sit in one static dictionary that every request shares and are never removed,
        /// while the CMS keeps them in the user's session.
        /// </summary>
        private static readonly Dictionary<string, object> mItems = new Dictionary<string, object>();

        public static void Add(string key, object value)
        {
            mItems[key] = value;
        }

        public static object GetItem(string key)
        {
            object value;
            return mItems.TryGetValue(key, out value) ? value : null;
        }
    }

    /// <summary>
    /// No user or site time zones are kept here, so times show as the server has them.
    /// </summary>
    public static class TimeZoneHelper
    {
        public static string ConvertToUserTimeZone(DateTime time, bool displayOffset, UserInfo user, SiteInfo site)
        {
            // displayOffset is ignored as well, so no offset is ever appended to the text, which
            // uses the current culture's format.
            return time.ToString(CultureInfo.CurrentCulture);
        }
    }

    public static class StringExtensions
    {
        public static bool StartsWithCSafe(this string text, string value)
        {
            return text.StartsWith(value, StringComparison.Ordinal);
        }
    }
}

// Plain stand-in for the host CMS: the CMS.SettingsProvider members the module calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;

namespace CMS.SettingsProvider
{
    /// <summary>
    /// An object whose values are read and written by column name.
    /// </summary>
    public interface IDataContainer
    {
        object GetValue(string columnName);

        bool SetValue(string columnName, object value);
    }

    /// <summary>
    /// Column-backed data of an info object.
    /// </summary>
    public class DataContainer : IDataContainer
    {
        private readonly Dictionary<string, object> mColumns = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string columnName]
        {
            get { return GetValue(columnName); }
            set { SetValue(columnName, value); }
        }

        public object GetValue(string columnName)
        {
            object value;
            return mColumns.TryGetValue(columnName, out value) ? value : null;
        }

        public bool SetValue(string columnName, object value)
        {
            mColumns[columnName] = value;
            return true;
        }
    }

    /// <summary>
    /// Dictionary with case-insensitive string keys; a missing key gives the default value.
    /// </summary>
    public class StringSafeDictionary<TValue> : Dictionary<string, TValue>
    {
        public StringSafeDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public new TValue this[string key]
        {
            get
            {
                TValue value;
                return TryGetValue(key, out value) ? value : default(TValue);
            }
            set { base[key] = value; }
        }
    }

    /// <summary>
    /// Settings keys, global ("KeyName") and per site ("SiteName.KeyName").
    /// </summary>
    public static class SettingsKeyProvider
    {
        public static string GetStringValue(string keyName)
        {
            string value;
            return CMSData.Settings.TryGetValue(keyName, out value) ? value : null;
        }

        public static void SetValue(string keyName, object value)
        {
            CMSData.Settings[keyName] = Convert.ToString(value);
        }
    }

    /// <summary>
    /// Application settings, filled from the program's appSettings and changeable in memory.
    /// </summary>
    public static class SettingsHelper
    {
        public static readonly NameValueCollection AppSettings = new NameValueCollection(ConfigurationManager.AppSettings);
    }

    /// <summary>
    /// Base of the helpers whose static methods go through a replaceable helper object.
    /// </summary>
    public abstract class AbstractHelper
    {
        protected static T LoadHelper<T>(T helper) where T : AbstractHelper, new()
        {
            return helper ?? new T();
        }
    }
}

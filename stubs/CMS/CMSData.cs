// Plain stand-in for the host CMS: the in-memory store of the stand-in, seeded from cms-data.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using CMS.SiteProvider;

namespace CMS
{
    internal static class CMSData
    {
        public static readonly XElement Root = XElement.Load(typeof(CMSData).Assembly.GetManifestResourceStream("cms-data.xml"));

        public static readonly List<SiteInfo> Sites = Root.Elements("site").Select(x => new SiteInfo
        {
            SiteID = (int)x.Attribute("id"),
            SiteName = (string)x.Attribute("name"),
            DomainName = (string)x.Attribute("domain"),
            Modules = ((string)x.Attribute("modules")).Split(',')
        }).ToList();

        public static readonly List<CountryInfo> Countries = Root.Elements("country").Select(x => new CountryInfo
        {
            CountryID = (int)x.Attribute("id"),
            CountryName = (string)x.Attribute("name"),
            CountryDisplayName = (string)x.Attribute("displayName")
        }).ToList();

        public static readonly List<StateInfo> States = Root.Elements("state").Select(x => new StateInfo
        {
            StateID = (int)x.Attribute("id"),
            CountryID = (int)x.Attribute("country"),
            StateName = (string)x.Attribute("name"),
            StateCode = (string)x.Attribute("code"),
            StateDisplayName = (string)x.Attribute("displayName")
        }).ToList();

        public static readonly List<UserInfo> Users = Root.Elements("user").Select(x => new UserInfo { UserName = (string)x.Attribute("name") }).ToList();

        /// <summary>
        /// Adds a new object to its store and gives it the next ID; a stored object stays as it is.
        /// </summary>
        public static void Save<T>(List<T> store, T item, Action<int> setId)
        {
            // Contains uses the type's Equals, which compares references unless it is overridden,
            // so saving the same object again neither adds it nor changes its ID.
            if (!store.Contains(item))
            {
                store.Add(item);
                setId(store.Count);
            }
        }

        public static readonly Dictionary<string, string> Settings = Root.Elements("setting").ToDictionary(x => (string)x.Attribute("key"), x => (string)x.Attribute("value"));
    }
}

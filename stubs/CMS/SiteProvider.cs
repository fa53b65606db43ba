// Plain stand-in for the host CMS: sites, countries, states and users (CMS.SiteProvider), seeded from cms-data.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CMS.SiteProvider
{
    public class SiteInfo
    {
        public int SiteID { get; set; }

        public string SiteName { get; set; }

        public string DomainName { get; set; }

        internal string[] Modules { get; set; }
    }

    public static class SiteInfoProvider
    {
        public static SiteInfo GetSiteInfo(int siteId)
        {
            return CMSData.Sites.FirstOrDefault(x => x.SiteID == siteId);
        }

        public static string GetSiteName(int siteId)
        {
            var site = GetSiteInfo(siteId);
            return site != null ? site.SiteName : null;
        }
    }

    public static class ResourceSiteInfoProvider
    {
        public static bool IsResourceOnSite(string resourceName, string siteName)
        {
            return CMSData.Sites.Any(x => x.SiteName == siteName && x.Modules.Contains(resourceName));
        }
    }

    public class CountryInfo
    {
        public int CountryID { get; set; }

        public string CountryName { get; set; }

        public string CountryDisplayName { get; set; }
    }

    public static class CountryInfoProvider
    {
        /// <summary>
        /// Evaluates a where condition of the form <c>Column = 'value'</c> (quotes doubled), or none.
        /// </summary>
        public static IEnumerable<CountryInfo> GetCountries(string where, string orderBy)
        {
            IEnumerable<CountryInfo> countries = CMSData.Countries;
            if (!string.IsNullOrEmpty(where))
            {
                // Only a single Column = 'value' condition is evaluated here, in memory and
                // case-insensitively, and any other where condition throws NotSupportedException.
                // The host CMS instead hands the where condition to SQL. orderBy is likewise taken
                // only as one property name.
                var condition = Regex.Match(where, @"^\s*(\w+)\s*=\s*'((?:[^']|'')*)'\s*$");
                if (!condition.Success)
                {
                    throw new NotSupportedException("Unsupported where condition: " + where);
                }

                var column = typeof(CountryInfo).GetProperty(condition.Groups[1].Value);
                var value = condition.Groups[2].Value.Replace("''", "'");
                countries = countries.Where(x => string.Equals(Convert.ToString(column.GetValue(x, null)), value, StringComparison.OrdinalIgnoreCase));
            }

            return string.IsNullOrEmpty(orderBy) ? countries : countries.OrderBy(x => typeof(CountryInfo).GetProperty(orderBy).GetValue(x, null));
        }

        public static CountryInfo GetCountryInfo(string countryName)
        {
            return CMSData.Countries.FirstOrDefault(x => string.Equals(x.CountryName, countryName, StringComparison.OrdinalIgnoreCase));
        }

        public static CountryInfo GetCountryInfo(int countryId)
        {
            return CMSData.Countries.FirstOrDefault(x => x.CountryID == countryId);
        }
    }

    public class StateInfo
    {
        public int StateID { get; set; }

        public int CountryID { get; set; }

        public string StateName { get; set; }

        public string StateCode { get; set; }

        public string StateDisplayName { get; set; }
    }

    public static class StateInfoProvider
    {
        public static IEnumerable<StateInfo> GetCountryStates(int countryId)
        {
            return CMSData.States.Where(x => x.CountryID == countryId);
        }

        public static StateInfo GetStateInfo(string stateName)
        {
            return CMSData.States.FirstOrDefault(x => string.Equals(x.StateName, stateName, StringComparison.OrdinalIgnoreCase));
        }

        public static StateInfo GetStateInfo(int stateId)
        {
            return CMSData.States.FirstOrDefault(x => x.StateID == stateId);
        }
    }

    public class UserSettingsInfo
    {
        public string UserDataComUser { get; set; }

        public string UserDataComPassword { get; set; }
    }

    public class UserInfo
    {
        public int UserID { get; set; }

        public string UserName { get; set; }

        public UserSettingsInfo UserSettings { get; } = new UserSettingsInfo();
    }

    public static class UserInfoProvider
    {
        public static void SetUserInfo(UserInfo user)
        {
            CMSData.Save(CMSData.Users, user, x => user.UserID = x);
        }
    }
}

// Plain stand-in for the host CMS: request context (CMS.CMSHelper) and the licence check (CMS.LicenseProvider).
using System.Linq;

using CMS.SiteProvider;

namespace CMS.CMSHelper
{
    /// <summary>
    /// The current user and site; the first of each in the data file until set.
    /// </summary>
    public static class CMSContext
    {
        public static UserInfo CurrentUser { get; set; } = CMSData.Users.First();

        public static SiteInfo CurrentSite { get; set; } = CMSData.Sites.First();

        public static string CurrentSiteName
        {
            get { return CurrentSite.SiteName; }
        }

        public static int CurrentSiteID
        {
            get { return CurrentSite.SiteID; }
        }
    }
}

namespace CMS.LicenseProvider
{
    public enum FeatureEnum
    {
        DataCom
    }

    /// <summary>
    /// No licence can be had here: every feature check is refused.
    /// </summary>
    public static class LicenseHelper
    {
        public static bool CheckFeature(string domain, FeatureEnum feature)
        {
            return false;
        }
    }
}

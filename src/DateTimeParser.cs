using System;
using System.Collections.Generic;
using System.Globalization;

namespace CMS.DataCom
{
    /// <summary>
    /// Provides a method to parse dates which uses the DataCom server's timezones.
    /// </summary>
    internal static class DateTimeParser
    {
        /// <summary>
        /// A dictionary of timezone offsets abbreviations and the corresponding difference from the UTC time.
        /// </summary>
        static Dictionary<string, string> mTimezoneOffsets = new Dictionary<string, string>()
        {
            // United States http://en.wikipedia.org/wiki/List_of_time_zone_abbreviations#United_States
            { "ADT", "-03:00"},
            { "AKDT", "-08:00"},
            { "AKST", "-09:00"},
            { "AST", "-04:00"},
            { "CDT", "-05:00"},
            { "CST", "-06:00"},
            { "EDT", "-04:00"},
            { "EGST", "-00:00"},
            { "EGT", "-01:00"},
            { "EST", "-05:00"},
            { "HADT", "-09:00"},
            { "HAST", "-10:00"},
            { "MDT", "-06:00"},
            { "MST", "-07:00"},
            { "NDT", "-02:30"},
            { "NST", "-03:30"},
            { "PDT", "-07:00"},
            { "PMDT", "-02:00"},
            { "PMST", "-03:00"},
            { "PST", "-08:00"},
            { "WGST", "-02:00"},
            { "WGT", "-03:00"}
        };

        /// <summary>
        /// Parses the specified value into date-time object.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>A <see cref="DateTime"/> object</returns>
        public static DateTime Parse(string value)
        {
            // Get timezone abbreviation
            int timezonePositionIndex = value.LastIndexOf(' ');
            // The text after the last space is taken as the zone abbreviation; with no space the
            // whole value is used.
            string timezone = value.Substring(timezonePositionIndex + 1);

            // Get timezone offset
            if (!mTimezoneOffsets.ContainsKey(timezone))
            {
                // Only abbreviations in the table are accepted; anything else throws instead of
                // being parsed without an offset.
                throw new Exception("[DateTimeParser.Parse]: Unknown time zone abbreviation.");
            }

            // Replace timezone abbreviation with the appropriate offset, for example: "2012-03-27 12:04:33 EST" to "2012-03-27 12:04:33 -05:00"
            string toParse = value.Replace(timezone, mTimezoneOffsets[timezone]);

            // Parse date using the complete datetime standard
            return DateTime.ParseExact(toParse, "yyyy-MM-dd HH:mm:ss K", CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}

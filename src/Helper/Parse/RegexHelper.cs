using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Alrato.Telamon.Framework.General.Helper.Parse
{
    /// <summary>
    /// Regex-related helper functions.
    /// </summary>
    public static class RegexHelper
    {
        /// <summary>
        /// special name that includes whole match for given regex.
        /// </summary>
        public const String DEFAULT_GROUP_NAME = "0";

        /// <summary>
        /// given string buffer and regex the method will try to match the buffer against
        /// the given regex. If matching succeeds it will return a name/value dictionary
        /// containing values for each corresponding named group.
        /// An empty collection is returned if matching fails.
        /// </summary>
        /// <param name="input"> buffer to get named values from.</param>
        /// <param name="searchPattern"> pattern, must contain at least one named group</param>
        /// <returns>Dictionary with group names and their corresponding values - group '0' 
        /// will always exist and contains the whole string.  Dictionary is empty if no matches
        /// are found
        /// </returns>
        public static Dictionary<String, String>
            GetNameValuesFromGroups(String input, String searchPattern)
        {
            //  holder for values found for named groups
            Dictionary<String, String> namedValues = new Dictionary<String, String>();

            //  the regex object that holds all matches for named groups
            Regex searchRegex = new Regex(searchPattern);

            //  match the buffer against the pattern
            Match matchResults = searchRegex.Match(input);
            if (matchResults.Success)
            {
                //  group 0 is included as well, its value is the whole match
                int groupNumber = 0;

                foreach (Group groupObject in matchResults.Groups)
                {
                    String groupName = searchRegex.GroupNameFromNumber(groupNumber);
                    namedValues.Add(groupName, matchResults.Groups[groupName].Value);
                    groupNumber++;
                }
            }

            return namedValues;
        }

    }

}

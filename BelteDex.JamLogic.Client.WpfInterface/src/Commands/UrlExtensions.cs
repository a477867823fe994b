/*
 * Rebuilds a URL with one query parameter set, by parsing the query, changing the value and
 * appending the encoded collection to the URL text before its first '?'.
 */
using System;
using System.Linq;
using System.Web;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands
{
    public static class UrlExtensions
    {
        public static string SetUrlParameter(this string url, string paramName, string value)
        {
            return new Uri(url).SetParameter(paramName, value).ToString();
        }

        public static Uri SetParameter(this Uri url, string paramName, string value)
        {
            var parameters = HttpUtility.ParseQueryString(url.Query);
            // An existing name has its values replaced; a new name is added.
            parameters[paramName] = value;
            return new Uri(url.AbsoluteUriExcludingQuery() + "?" + parameters);
        }

        public static string AbsoluteUriExcludingQuery(this Uri url)
        {
            return url.AbsoluteUri.Split('?').FirstOrDefault() ?? string.Empty;
        }
    }
}

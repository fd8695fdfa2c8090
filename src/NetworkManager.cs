/*
 * Queries public web services for the current time, for the device's public IP, and for a location
 * value for an IP, each through an async static call. Every method sends a GET with caching
 * disabled, turns the Begin/End response pair into a Task with Task.Factory.FromAsync, and
 * disposes the response through a using declaration. Any exception is caught and turned into a
 * sentinel (DateTime.MinValue or an empty string), so callers must check for that sentinel. The
 * string from GetIP can be passed to GetLocationCode.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.IO;

public class NetworkManager
{
    /// <summary>
    /// GetTimeAsync Get the current time from the network
    /// </summary>
    /// <returns></returns>
    public static async Task<DateTime> GetTimeAsync()
    {
        try
        {
            // Stays MinValue unless a branch assigns it, which matches the failure value that the
            // catch returns.
            DateTime dateTime = DateTime.MinValue;
            var request = (HttpWebRequest)WebRequest.Create("http://www.microsoft.com");
            request.Method = "GET";
            request.Accept = "text/html, application/xhtml+xml, */*";
            request.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
            request.ContentType = "application/x-www-form-urlencoded";
            // NoCacheNoStore forces a fresh server response, so the Date header reflects the
            // server clock now and not a cached copy.
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            using var response = (HttpWebResponse)(await Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse, null));
            if (response.StatusCode == HttpStatusCode.OK)
            {
                string dateHeader = response.Headers["date"];
                // Parses the HTTP Date header in its fixed GMT form with the invariant culture, so
                // day and month names parse on any device locale, and AssumeUniversal treats the
                // value as UTC. A missing or malformed header throws and ends in the catch.
                dateTime = DateTime.ParseExact(dateHeader, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeUniversal);
            }
            else
            {
                // Fallback source: polls the WWW request every 10 ms until it is done, drops the
                // first two characters of the body, and reads the rest as milliseconds added to
                // the Unix epoch expressed in local time.
                var result = new UnityEngine.WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");
                while (!result.isDone) await Task.Delay(10);
                string raw_time = result.text.Substring(2);
                result.Dispose();

                DateTime epoch = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                dateTime = epoch.AddMilliseconds(Convert.ToDouble(raw_time));
            }
            return dateTime;
        }
        catch (Exception error)
        {
            // MinValue serves as the failure marker for every error, whether from the network,
            // parsing or conversion.
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Get ip with network via icanhazip.com
    /// With http support
    /// </summary>
    /// <returns></returns>
    public static async Task<string> GetIP()
    {
        try
        {
            string result = string.Empty;
            var request = (HttpWebRequest)WebRequest.Create("http://icanhazip.com/");
            request.Method = "GET";
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            using var response = (HttpWebResponse)(await Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse, null));
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var reader = new StreamReader(response.GetResponseStream());
                // The body is returned exactly as read, without trimming.
                result = reader.ReadToEnd();
                reader.Close();
            }
            return result;
        }
        catch (Exception error)
        {
            return string.Empty;
        }
    }

    public static async Task<string> GetLocationCode(string ip)
    {
        try
        {
            string result = string.Empty;
            var request = (HttpWebRequest)WebRequest.Create("http://ip-api.com/xml/" + ip);
            request.Method = "GET";
            request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            using var response = (HttpWebResponse)(await Task.Factory.FromAsync<WebResponse>(request.BeginGetResponse, request.EndGetResponse, null));
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var reader = new StreamReader(response.GetResponseStream());
                result = reader.ReadToEnd();
                reader.Close();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(result);
                // Takes the inner text of the third child node of the first query element; a
                // missing element or too few children throws and is caught, so the method returns
                // an empty string.
                result = xmlDoc.GetElementsByTagName("query").Item(0).ChildNodes[2].InnerText;
            }
            return result;
        }
        catch (Exception error)
        {
            return string.Empty;
        }
    }
}

using System;
using System.Net.Http;

/// <summary>
/// Reads a page to learn whether the network is there.
/// </summary>
public class CheckMyConnection
{
    static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    /// <summary>
    /// The page's text, or an empty string when it can't be had.
    /// </summary>
    public static string GetHtmlFromUri(string resource)
    {
        try
        {
            return client.GetStringAsync(resource).GetAwaiter().GetResult();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, real HTTP through HttpClient, which
// takes its proxy from the standard http_proxy setting.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// WWWForm gathers fields as URL-encoded content, and WWW starts a GET, or a POST with a form,
    /// as soon as it is built.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] body;

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public byte[] bytes { get { WaitUntilDone(); return body ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form == null ? client.GetAsync(url) : client.PostAsync(url, form.Content()));
        }

        async Task Fetch(Task<HttpResponseMessage> request)
        {
            try
            {
                var response = await request.ConfigureAwait(false);
                body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        /// <summary>The frame loop waits here: a coroutine that yields a request goes on once it is done.</summary>
        public void WaitUntilDone() { task.Wait(); }
        /// <summary>
        /// This does nothing, so the request runs on; Unity's Dispose aborts an unfinished
        /// download.
        /// </summary>
        public void Dispose() { }
    }
}

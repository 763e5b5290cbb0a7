// Stand-in for Unity's WWW and WWWForm (not Unity): a real HTTP POST of the form's fields.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string field_name, string value) { fields.Add(new KeyValuePair<string, string>(field_name, value)); }
        public void AddField(string field_name, int value) { AddField(field_name, value.ToString()); }
    }

    /// <summary>A request under way; a coroutine that yields it resumes once the reply is in.</summary>
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string failure;

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                {
                    string body = await reply.Content.ReadAsStringAsync();
                    if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                    return body;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return "";
            }
        }

        internal void Wait() { request.Wait(); }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? request.Result : ""; } }

        /// <summary>Encodes as a form does: spaces as '+', the rest percent-encoded in UTF-8.</summary>
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        public void Dispose() { }
    }
}

// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (one HttpClient, completion polled by Engine.Frame).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<(byte[] body, string error)> task;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            HttpRequestMessage req;
            if (postData == null) req = new HttpRequestMessage(HttpMethod.Get, url);
            else
            {
                req = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            task = Send(req, cancel.Token);
            Engine.requests.Add(this);
        }

        static async Task<(byte[], string)> Send(HttpRequestMessage req, CancellationToken token)
        {
            try
            {
                using var res = await client.SendAsync(req, token).ConfigureAwait(false);
                var body = await res.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                return (body, res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase);
            }
            catch (Exception e) { return (new byte[0], string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message); }
        }

        internal bool Poll()
        {
            if (!task.IsCompleted) return false;
            (bytes, error) = task.Result;
            isDone = true;
            return true;
        }

        public void Dispose() { if (!isDone) cancel.Cancel(); }
    }
}

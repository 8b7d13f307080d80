// Part of the engine stand-in (stubs/UnityEngine): WWW, a real HTTP request (POST when there is post
// data) run in the background; its result lands on the main thread at the start of a frame.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();

        bool m_done;
        string m_error;
        byte[] m_bytes = new byte[0];

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            StandIn.Background(() =>
            {
                byte[] body = new byte[0];
                string error = null;
                try
                {
                    HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage response = s_client.Send(request))
                    {
                        body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                return () =>
                {
                    m_bytes = body;
                    m_error = error;
                    m_done = true;
                };
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return m_done; } }
        public string error { get { return m_error; } }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
        public override bool keepWaiting { get { return !m_done; } }

        /// <summary>
        /// Does nothing in this stub, unlike Unity's WWW, whose Dispose aborts a running request;
        /// here the background request still runs to its end.
        /// </summary>
        public void Dispose() { }
    }
}

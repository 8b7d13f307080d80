// Stand-in for the BestHTTP plug-in's request: posts for real with System.Net.Http on a background
// thread and calls back on the main thread in a later frame, as BestHTTP does.
using System;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// Only Get and Post exist here; BestHTTP also has Head, Put, Delete and others.
    /// </summary>
    public enum HTTPMethods { Get, Post }

    /// <summary>
    /// BestHTTP also has Queued, Aborted and timeout states, which this stub never reaches.
    /// </summary>
    public enum HTTPRequestStates { Initial, Processing, Finished, Error }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient s_client = new HttpClient();

        Uri m_uri;
        HTTPMethods m_method;
        OnRequestFinishedDelegate m_callback;
        HttpRequestMessage m_message;

        public byte[] RawData;
        public object Tag;
        public HTTPRequestStates State = HTTPRequestStates.Initial;

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            m_uri = uri;
            m_method = method;
            m_callback = callback;
            m_message = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
        }

        public void AddHeader(string name, string value)
        {
            m_message.Headers.TryAddWithoutValidation(name, value);
        }

        public void Send()
        {
            State = HTTPRequestStates.Processing;
            if (RawData != null)
            {
                m_message.Content = new ByteArrayContent(RawData);
            }
            StandIn.Background(() =>
            {
                HTTPResponse response = null;
                HTTPRequestStates state;
                try
                {
                    using (HttpResponseMessage reply = s_client.Send(m_message))
                    {
                        response = new HTTPResponse((int)reply.StatusCode, reply.Content.ReadAsByteArrayAsync().Result);
                    }
                    state = HTTPRequestStates.Finished;
                }
                catch (Exception e)
                {
                    // The exception is only logged, while BestHTTP also keeps it on the request's
                    // Exception property.
                    Debug.LogWarning("HTTPRequest " + m_uri + ": " + e.Message);
                    state = HTTPRequestStates.Error;
                }
                return () =>
                {
                    State = state;
                    m_callback(this, response);
                };
            });
        }
    }
}

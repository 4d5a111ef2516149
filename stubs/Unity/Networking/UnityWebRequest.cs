// Stand-in for UnityEngine.Networking's UnityWebRequest: a real HTTP request (System.Net.Http), finished when its operation is first polled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbPOST = "POST";
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        bool done;

        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        /// <summary>
        /// Each call here returns a fresh operation, and a second send does nothing because Perform
        /// checks done; Unity throws when a request is sent a second time.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest() { return new UnityWebRequestAsyncOperation(this); }

        internal void Perform()
        {
            if (done) return;
            done = true;
            try
            {
                // new Uri keeps the escapes the url already has and escapes only what must be.
                var request = new HttpRequestMessage(new HttpMethod(method), new Uri(url));
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    string type;
                    if (!headers.TryGetValue("Content-Type", out type)) type = uploadHandler.contentType ?? "application/octet-stream";
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                foreach (KeyValuePair<string, string> h in headers)
                    if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = client.Send(request))
                {
                    responseCode = (long)response.StatusCode;
                    var body = new MemoryStream();
                    response.Content.ReadAsStream().CopyTo(body);
                    if (downloadHandler != null) downloadHandler.data = body.ToArray();
                    if (responseCode >= 400) { isHttpError = true; error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase; }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub; Unity's Dispose frees the request and, by default,
        /// its upload and download handlers.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; private set; }
        /// <summary>
        /// Polling here blocks the calling thread until the whole response has arrived, and the
        /// answer is always true; Unity's isDone stays false while the request is in flight.
        /// </summary>
        public override bool isDone { get { webRequest.Perform(); return true; } }
    }

    public abstract class UploadHandler : IDisposable
    {
        internal byte[] data;
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal byte[] data;
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}

// Stand-in for the Unity engine, not the engine: WWW and UnityWebRequest make real HTTP requests
// with HttpClient and hold the answer when the call returns, so game time never waits on them.
using System;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        public string text { get; }
        public string error { get; }
        /// <summary>
        /// Always true here, as the constructor waits for the answer; a Unity WWW starts out
        /// unfinished.
        /// </summary>
        public bool isDone => true;

        public WWW(string url)
        {
            var answer = Networking.UnityWebRequest.Fetch(url);
            text = answer.text;
            error = answer.error;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public UnityWebRequest(string url) { this.url = url; }

        // The answer is held as text, so nothing is left to release.
        public void Dispose() { }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        /// <summary>
        /// Unlike Unity, where the request runs in the background and isDone turns true on a later
        /// frame, this waits for the answer and returns an operation that is already done.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var answer = Fetch(url);
            downloadHandler.text = answer.text;
            error = answer.error;
            isNetworkError = answer.status == 0;
            isHttpError = answer.status >= 400;
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        internal static (int status, string text, string error) Fetch(string url)
        {
            try
            {
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                int status = (int)response.StatusCode;
                return (status, text, status >= 400 ? status + " " + response.ReasonPhrase : null);
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                return (0, "", e.Message);
            }
        }
    }
}

// Stand-in for Unity's WWW: fetches file:// URLs from disk and http:// URLs with HttpClient; a coroutine waits on isDone.
using System.IO;
using System.Net.Http;
using System.Text;
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        byte[] mBytes;
        Texture2D mTexture;

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return done; } }
        public byte[] bytes { get { return mBytes ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://"))
            {
                string path = Uri.UnescapeDataString(url.Substring(7));
                if (File.Exists(path))
                    mBytes = File.ReadAllBytes(path);
                else
                    error = "Couldn't open file " + path;
                done = true;
                return;
            }
            http.GetAsync(url).ContinueWith(task =>
            {
                if (task.IsFaulted)
                    error = task.Exception.GetBaseException().Message;
                else if (!task.Result.IsSuccessStatusCode)
                    error = (int)task.Result.StatusCode + " " + task.Result.ReasonPhrase;
                else
                    mBytes = task.Result.Content.ReadAsByteArrayAsync().Result;
                done = true;
            });
        }

        public Texture2D texture
        {
            get
            {
                if (mTexture == null)
                {
                    mTexture = new Texture2D(2, 2);
                    mTexture.LoadImage(bytes);
                }
                return mTexture;
            }
        }

        /// <summary>
        /// The encoding is ignored and the text escaped as UTF-8, unlike Unity, which escapes in
        /// the given encoding.
        /// </summary>
        public static string EscapeURL(string s, Encoding e)
        {
            return Uri.EscapeDataString(s);
        }

        public void Dispose()
        {
        }
    }
}

// Stands in for Unity's WWW: fetches a url with HttpClient in the background; a coroutine that
// yields it resumes once the fetch has finished.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private volatile bool done;
        private byte[] data;
        private string errorText;
        private Texture2D loadedTexture;

        /// <summary>
        /// Starts the fetch at once; the default handler honours the HTTP proxy environment
        /// variables.
        /// </summary>
        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        public bool isDone
        {
            get
            {
                return done;
            }
        }

        public override bool keepWaiting
        {
            get
            {
                return !done;
            }
        }

        /// <summary>
        /// Null on success; the failure message or the status line otherwise, and null while
        /// still fetching.
        /// </summary>
        public string error
        {
            get
            {
                return done ? errorText : null;
            }
        }

        /// <summary>
        /// The body, or null while still fetching or when nothing was received.
        /// </summary>
        public byte[] bytes
        {
            get
            {
                return done ? data : null;
            }
        }

        /// <summary>
        /// The body as UTF-8 text without a byte order mark; empty until something is received.
        /// </summary>
        public string text
        {
            get
            {
                byte[] body = bytes;
                if (body == null)
                {
                    return string.Empty;
                }
                int start = body.Length >= 3 && body[0] == 0xEF && body[1] == 0xBB && body[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(body, start, body.Length - start);
            }
        }

        /// <summary>
        /// A texture holding the body read as an image, made on first access after the fetch.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (!done)
                {
                    return new Texture2D(2, 2);
                }
                if (loadedTexture == null)
                {
                    Texture2D made = new Texture2D(2, 2);
                    if (data != null && data.Length > 0)
                    {
                        made.LoadImage(data);
                    }
                    loadedTexture = made;
                }
                return loadedTexture;
            }
        }

        private async Task Fetch(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                done = true;
            }
        }
    }
}

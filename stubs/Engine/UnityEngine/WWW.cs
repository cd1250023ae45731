// Stand-in for Unity's WWW and WWWForm (not the engine): a real HTTP request, made when the WWW is
// created, so a coroutine that yields it resumes on the next frame with the reply.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
        public string text = "", error;
        public byte[] bytes = new byte[0];
        public bool isDone = true;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                HttpResponseMessage reply = client.Send(request);
                bytes = reply.Content.ReadAsByteArrayAsync().Result;
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (System.Exception e) { error = e.Message; }
        }

        public Texture2D texture
        {
            get { var t = new Texture2D(128, 128); t.LoadImage(bytes); return t; }
        }
    }
}

// Stand-in for UnityEngine: WWW, a real HTTP GET on a background thread (through the proxy in http_proxy when set).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private readonly string m_url;
        private volatile bool m_isDone;
        private byte[] m_bytes;
        private string m_error;

        public WWW(string url)
        {
            m_url = url;
            Thread thread = new Thread(Get);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Get()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_url);
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                if (!string.IsNullOrEmpty(proxy)) request.Proxy = new WebProxy(proxy);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    m_bytes = ReadAll(response);
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response != null)
                {
                    m_error = (int)response.StatusCode + " " + response.StatusDescription;
                    m_bytes = ReadAll(response);
                    response.Close();
                }
                else
                {
                    m_error = e.Message;
                }
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
            m_isDone = true;
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream s = response.GetResponseStream())
            {
                MemoryStream m = new MemoryStream();
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        public bool isDone { get { return m_isDone; } }

        /// <summary>Null when the server answered 2xx; else "404 Not Found" or the failure's message.</summary>
        public string error { get { return m_isDone ? m_error : null; } }

        public byte[] bytes { get { return m_isDone && m_bytes != null ? m_bytes : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                using (StreamReader r = new StreamReader(new MemoryStream(b), Encoding.UTF8, true))
                {
                    return r.ReadToEnd();
                }
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        public override bool keepWaiting { get { return !m_isDone; } }
    }
}

/*
 * A WebClient whose HTTP requests use the timeout passed to the constructor, in milliseconds, both
 * for getting a response and for each stream read or write.
 */
using System.Net;
using UnityEngine;

namespace MELVANIA.Net {
    public sealed class AsyncWebClient : WebClient {

        private int timeout;
        public AsyncWebClient(int timeout) {
            this.timeout = timeout;
        }

        protected override WebRequest GetWebRequest(System.Uri address) {
            HttpWebRequest r = (HttpWebRequest)base.GetWebRequest(address);
            r.Timeout = timeout;
            r.ReadWriteTimeout = timeout;
            return r;
        }
    }
}

/*
 * Holds one shared client instance. GetInstance returns the static field of the nested Inner
 * class, which the runtime creates the first time Inner is used, and the private constructor keeps
 * other code from making more instances.
 */
using System.Net;
using System.ComponentModel;
using System;

namespace MELVANIA.Net {
    public class AsyncHttpClient {

        public static AsyncHttpClient GetInstance() {
            return  Inner.INSTANCE;
        }

        private AsyncHttpClient () {


        }

        public void Get() {

        }


        public void Post() {

        }

        public void Download(string url, Action callback) {

            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler((object s,AsyncCompletedEventArgs e) => {

            });

        }

        private static class Inner {
            internal static AsyncHttpClient INSTANCE = new AsyncHttpClient();
        }
    }
}

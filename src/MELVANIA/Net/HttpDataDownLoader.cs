/*
 * Downloads one URL to a file named from the URL's hash, writing first to a _temp file beside it.
 * Start begins the asynchronous download, and the WebClient's progress and completion events are
 * turned into OnProgressHandler and OnResultHandler calls. On success the temp file replaces any
 * earlier file at SavePath; on failure or cancel the temp file is deleted. Stop cancels the
 * download and removes both files.
 */
using System;
using System.IO;
using System.Net;

namespace MELVANIA.Net {
    public sealed class HttpDataDownLoader {

        public event ProgressChangedEventHandler OnProgressHandler;

        public event ResultHandler OnResultHandler;

        private AsyncWebClient webclient;

        private string tempPath;

        private string savePath;

        private string url;

        /// <summary>
        /// Set only when the completion event reports neither cancellation nor an error.
        /// </summary>
        public bool success;

        /// <summary>
        /// Stays empty when a download is cancelled without an error, so the FAIL result string is
        /// then empty.
        /// </summary>
        private string errorMsg;

        public string SavePath {
            get { return savePath; }
            set { this.savePath = value; }
        }

        /// <summary>
        /// timeout is in milliseconds and is passed to AsyncWebClient.
        /// </summary>
        public HttpDataDownLoader(string url, string path, int timeout = 10000) {
            SavePath = BuildFullPath(url, path);
            tempPath = SavePath + "_temp";
            this.url = url;
            webclient = new AsyncWebClient(timeout);
            webclient.DownloadProgressChanged += DownloadProgressChanged;
            webclient.DownloadFileCompleted += DownloadFileCompleted;
            errorMsg = string.Empty;
            success = false;
        }

        public void Start() {
            if (webclient != null) {
                webclient.DownloadFileAsync(new Uri(url), tempPath);
            }
        }

        private void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e) {

            if (e.Cancelled || e.Error != null) {
                success = false;
                if (e.Error != null) {
                    errorMsg = e.Error.Message;
                }
            } else {
                success = true;
            }

            Dispose();

            if (success) {
                // File.Move throws if the target exists, so an older copy at savePath is deleted
                // first.
                if (File.Exists(savePath)) {
                    File.Delete(savePath);
                }
                File.Move(tempPath, savePath);
                if (OnResultHandler != null) {
                    OnResultHandler(Status.SUCCESS, savePath);
                }
            } else {
                if (File.Exists(tempPath)) {
                    File.Delete(tempPath);
                }
                if (OnResultHandler != null) {
                    OnResultHandler(Status.FAIL, errorMsg);
                }
            }
        }

        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
            // The byte counts are longs, converted to float through their decimal text.
            float receivedBytes = float.Parse(e.BytesReceived.ToString());
            float totalBytes = float.Parse(e.TotalBytesToReceive.ToString());
            if (OnProgressHandler != null) {
                OnProgressHandler(receivedBytes, totalBytes);
            }
        }

        public void Stop() {
            // Cancelling makes WebClient raise DownloadFileCompleted with Cancelled set, which
            // then reports FAIL; with webclient set to null here, a later Start does nothing.
            webclient.CancelAsync();
            webclient.Dispose();
            webclient = null;
            success = false;
            if (File.Exists(tempPath)) {
                File.Delete(tempPath);
            }
            if (File.Exists(savePath)) {
                File.Delete(savePath);
            }
        }

        public void Dispose() {
            if (webclient != null) {
                webclient.Dispose();
            }

        }

        /// <summary>
        /// Uses the same naming rule as AsyncImageLoader.BuildFullPath: path plus the URL's hash
        /// code.
        /// </summary>
        public static string BuildFullPath(string url, string path) {
            return path + url.GetHashCode();
        }

        public enum Status { SUCCESS = 1, FAIL = 2 }

        public delegate void ProgressChangedEventHandler(float current, float total);

        public delegate void ResultHandler(Status status, string result);


    }
}

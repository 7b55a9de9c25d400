/*
 * Starts one file download into the FileCache folder, creating the folder first, and logs its
 * progress as a percentage and its outcome.
 */
using UnityEngine;
using System.IO;

namespace MELVANIA.Net {
    public class DownloadTest {


        public DownloadTest() {

        }

        public void Excute(string url) {

            string savePath = UnityEngine.Application.persistentDataPath + "/FileCache/";
            if (!Directory.Exists(savePath)) {
                Directory.CreateDirectory(savePath);
            }
            HttpDataDownLoader h = new HttpDataDownLoader(url, savePath);
            h.OnProgressHandler += (float current, float total) => {
                // v stays 1, shown as 100.00%, when the total size is unknown or zero; otherwise,
                // for example, 512 of 2048 bytes gives 0.25, logged as 25.00%.
                float v = 1f;
                if (total > 0f) {
                    v = current / total;
                    v = Mathf.Clamp(v, 0f, 1f);
                }
                string percent = (v * 100).ToString("f2") + "%";
                Debug.Log("进度 : " + percent);
            };

            // On success result is the saved file path; on failure it is the error message.
            h.OnResultHandler += (HttpDataDownLoader.Status status, string result) => {
                if (status == HttpDataDownLoader.Status.SUCCESS) {
                    Debug.Log("下载成功 : " + result);
                } else {
                    Debug.Log("下载失败 : " + result);
                }
            };
            h.Start();
        }
    }
}

/*
 * Loads images from a URL as Sprites, with a memory cache and a disk cache under the persistent
 * data folder. Load answers from memory at once. Otherwise it queues the callback under the URL,
 * and only the first request for that URL starts a coroutine on the MonoBehaviour given to With.
 * That coroutine reads the disk copy if one exists and downloads the image otherwise. When it
 * finishes, Callback hands the sprite, or the placeholder on failure, to every queued callback and
 * drops the queue.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;

namespace MELVANIA.Net {
    public sealed class AsyncImageLoader {

        /// <summary>
        /// Static, so each With call replaces the host that runs coroutines for all later loads; it
        /// must be set before Load is called.
        /// </summary>
        private static MonoBehaviour context;

        private string path;

        private  Sprite placeholder;

        /// <summary>
        /// Callbacks waiting on a load, keyed by URL; a key present here marks a load already under
        /// way, so repeated Load calls join its queue instead of starting another.
        /// </summary>
        private Dictionary<string, Queue<Action<Sprite>>> downloadDict = new Dictionary<string, Queue<Action<Sprite>>>();

        /// <summary>
        /// Holds successful loads only; failures are not cached, so they are tried again on the
        /// next Load.
        /// </summary>
        private Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();

        public static AsyncImageLoader With(MonoBehaviour ctx) {
            context = ctx;
            return Inner.INSTANCE;
        }

        private AsyncImageLoader() {
            path = Application.persistentDataPath + "/ImageCache/";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
        }

        public void Load(string url, Action<Sprite> callback) {
            if (spriteCache.ContainsKey(url)) {
                if (callback != null) {
                    callback(spriteCache[url]);
                }
            } else if (downloadDict.ContainsKey(url)) {
                Queue<Action<Sprite>> tempList = downloadDict[url];
                tempList.Enqueue(callback);
            } else {
                Queue<Action<Sprite>> list = new Queue<Action<Sprite>>();
                list.Enqueue(callback);
                downloadDict.Add(url, list);
                // The new queue is registered before any coroutine starts, so a Load for the same
                // URL made while the coroutine runs joins this queue.
                if (CheckLocalCache(url)) {
                    if (context.isActiveAndEnabled) {
                        context.StartCoroutine(LoadLocalImage(BuildFullPath(url, path), url));
                    }
                } else {
                    if (context.isActiveAndEnabled) {
                        context.StartCoroutine(LoadNetImage(url));
                    }
                }
                // If the host is inactive no coroutine starts: the queue gets the placeholder, as
                // on a failed load, so a later call for the URL tries again.
                if (!context.isActiveAndEnabled) {
                    Callback(url, placeholder);
                }
            }
        }

        public string GetPathByKey(string url) {
            return BuildFullPath(url, path);
        }

        private bool CheckLocalCache(string url) {
			Debug.Log (BuildFullPath (url, path));
            return File.Exists(BuildFullPath(url, path));

        }
        /// <summary>
        /// Null callbacks may be queued and are skipped; removing the key afterwards lets the next
        /// Load for this URL start fresh.
        /// </summary>
        private void Callback(string key, Sprite sprite) {
            if (downloadDict == null || !downloadDict.ContainsKey(key)) {
                return;
            }
            Queue<Action<Sprite>> tempList = downloadDict[key];
            while (tempList.Count > 0) {
                Action<Sprite> act = tempList.Dequeue();
                if (act != null) {
                    act(sprite);
                }
            }
            downloadDict.Remove(key);
        }


        private IEnumerator LoadNetImage(string url) {
            WWW www = new WWW(url);
            yield return www;
            if (www != null && www.isDone && string.IsNullOrEmpty(www.error)) {
                // The raw bytes are saved under the hashed name before decoding, so
                // CheckLocalCache finds them on later loads.
                File.WriteAllBytes(BuildFullPath(url, path), www.bytes);
                Texture2D texture = www.texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                spriteCache.Add(url, sprite);
                Callback(url, sprite);
            } else {
                Callback(url, placeholder);
            }
        }

        private IEnumerator LoadLocalImage(string localPath, string url) {
            localPath = "file:///" + localPath;
            WWW www = new WWW(localPath);
            yield return www;
            if (www != null && www.isDone && string.IsNullOrEmpty(www.error)) {
                Texture2D texture = www.texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                spriteCache.Add(url, sprite);
                Callback(url, sprite);
            } else {
                Callback(url, placeholder);
            }
        }

        /// <summary>
        /// The file name is the URL's hash code as a decimal string, which can carry a leading
        /// minus sign.
        /// </summary>
        public static string BuildFullPath(string url, string path) {
            return path + url.GetHashCode();
        }


        private static class Inner {
            internal static AsyncImageLoader INSTANCE = new AsyncImageLoader();

        }

    }
}

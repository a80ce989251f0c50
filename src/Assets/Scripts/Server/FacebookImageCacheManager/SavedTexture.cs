/*
 * Component that downloads one image from its URL and retries on failure. On success it puts the
 * image on the object's MeshRenderer material, optionally saves the raw bytes to the avatar cache
 * folder, calls the per-request callback and raises Loaded. If every attempt fails, it raises
 * Error and destroys its own GameObject. The download starts by itself on the first Update after
 * URL is set.
 */
using System;
using System.IO;
using System.Collections;
using Assets.Scripts.Server.ImageCache;
using UnityEngine;

namespace Assets.Scripts.Server.FacebookImageCacheManager
{
    public class SavedTexture : MonoBehaviour
    {
        /// <summary>
        /// Ten attempts with 2 s after each failure, so a dead link is abandoned after about 20 s
        /// of waiting plus request time.
        /// </summary>
        private const int _attemptsCount = 10;
        private const float _delayBetweenAttempts = 2f;

        private string _url;
        private Texture _texture;

        public string editorUrl;
        public Action<Texture> loadingCompleteCallback;

        private bool _requestStarted;

        public SavedTexture()
        {
            NeedSaveInStorage = false;
        }

        public event EventHandler Loaded;
        public event EventHandler Error;

        public string URL
        {
            set
            {
                // Write-once: later assignments are ignored, so one object never switches images.
                if (_url == null)
                {
                    _url = value;
                }
            }
        }

        public string FacebookId { get; set; }

        public bool NeedSaveInStorage { get; set; }

        protected virtual void OnLoaded()
        {
            var handler = Loaded;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnError()
        {
            var handler = Error;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private IEnumerator UpdateImageCoroutine()
        {
            var attemptNum = 0;
            // For example, success on the third try leaves attemptNum at 2 when the loop breaks,
            // so the error branch below is skipped.
            while (attemptNum < _attemptsCount)
            {
                var www = new WWW(_url);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
                    if (mr == null)
                    {
                        mr = gameObject.AddComponent<MeshRenderer>();
                    }
                    mr.material.mainTexture = www.texture;
                    _texture = mr.material.mainTexture;

                    if (NeedSaveInStorage)
                    {
                        // save in local storage to get the possibility to use it without internet connection
                        var directory = Path.GetDirectoryName(FacebookImageCacheConstants.ImageStoragePath);
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        // The file lands at Cache/Avatars/<FacebookId>.png, the name the cache
                        // manager later matches ids against.
                        var imageLocalStoragePath = FacebookImageCacheConstants.ImageStoragePath + FacebookId +
                                                    FacebookImageCacheConstants.ImageExtension;
                        File.WriteAllBytes(imageLocalStoragePath, www.bytes);
                    }

                    // The callback runs before Loaded, which means before the cache manager
                    // records the key.
                    if (loadingCompleteCallback != null)
                    {
                        loadingCompleteCallback(_texture);
                    }

                    OnLoaded();
                    break;
                }
                yield return new WaitForSeconds(_delayBetweenAttempts);
                attemptNum++;
            }

            if (attemptNum >= _attemptsCount)
            {
                OnError();
                // No entry is ever added for this key, so a later lookup starts a fresh load.
                Destroy(gameObject);
            }
        }

        private void Update()
        {
            if (_url != null && !_requestStarted)
            {
                editorUrl = _url;
                // The coroutine is started by its method name as a string, so renaming
                // UpdateImageCoroutine breaks this call without a compile error.
                StartCoroutine("UpdateImageCoroutine");
                _requestStarted = true;
            }
        }

        public Texture GetTexture()
        {
            return _texture;
        }
    }
}

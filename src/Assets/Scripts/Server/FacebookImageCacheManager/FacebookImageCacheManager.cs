/*
 * In-memory and on-disk cache of avatar textures keyed by id. A lookup returns a cached texture at
 * once. Otherwise it returns null and starts loading through a child SavedTexture object, from a
 * local image if Initialize found one, or else from a URL. A key enters the dictionary only when
 * its loader raises Loaded; TextureLoaded then fires, and any per-request callback has already
 * received the texture. Initialize must run before lookups can see files on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Server.ImageCache;
using UnityEngine;

namespace Assets.Scripts.Server.FacebookImageCacheManager
{
    public class FacebookImageCacheManager : Singleton<FacebookImageCacheManager>
    {
        /// <summary>
        /// Snapshot taken by Initialize. It is null until then, or when the cache folder is
        /// missing, and files saved later are not added to it.
        /// </summary>
        private string[] _storageFiles;
        /// <summary>
        /// Holds only textures that finished loading; pending ones exist only as child GameObjects.
        /// </summary>
        private Dictionary<string, SavedTexture> _images = new Dictionary<string, SavedTexture>();

        protected FacebookImageCacheManager()
        {
        }

        public event Action<SavedTexture> TextureLoaded;

        void LoadingExample()
        {
            GetOrAddTextureForKey("100000000000001", true, (t) =>
            {
                updateAvatar(t);
            });
        }

        /// <summary>
        /// Adds an NGUI UITexture under the object tagged "ScoreImage" and shows the texture with
        /// an unlit transparent material at its native pixel size.
        /// </summary>
        void updateAvatar(Texture texture)
        {
            var image = GameObject.FindGameObjectWithTag("ScoreImage");
            var uiImage = NGUITools.AddWidget<UITexture>(image);

            uiImage.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            uiImage.material.mainTexture = texture;

            uiImage.MakePixelPerfect();
        }

        protected virtual void OnTextureLoaded(SavedTexture obj)
        {
            var handler = TextureLoaded;
            if (handler != null) handler(obj);
        }

        protected override void LateAwake()
        {
            base.LateAwake();
        }

        public void Initialize()
        {
            // ImageStoragePath ends with a separator, so GetDirectoryName returns the Avatars
            // folder itself.
            var directory = Path.GetDirectoryName(FacebookImageCacheConstants.ImageStoragePath);
            if (Directory.Exists(directory))
            {
                // Only files with the cache extension are listed, and each file name without its
                // extension is treated as an id.
                _storageFiles = Directory.GetFiles(directory, "*" + FacebookImageCacheConstants.ImageExtension);
            }
        }

        private IEnumerator LoadAllImagesFromLocalStorage()
        {
            foreach (var filePath in _storageFiles)
            {
                var www = new WWW("file://" + filePath);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    AddImageToCache(Path.GetFileNameWithoutExtension(filePath), "file://" + filePath, false);
                }
            }
        }

        private IEnumerator LoadImageFromLocalStorage(string id, Action<Texture> textureLoadingCallback)
        {
            foreach (var filePath in _storageFiles)
            {
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

                if (fileNameWithoutExtension == id)
                {
                    // This read only checks that the file opens; the SavedTexture created below
                    // reads it again from the same file URL.
                    var www = new WWW("file://" + filePath);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        // needSaveInStorage is false because the image is already on disk. If the
                        // read fails, the callback is never called.
                        AddImageToCache(Path.GetFileNameWithoutExtension(filePath), "file://" + filePath, false,
                            textureLoadingCallback);
                    }
                }
            }
        }

        private bool TextureIsLoadingFromLocalStorage(string id)
        {
            if (_storageFiles != null)
            {
                foreach (var filePath in _storageFiles)
                {
                    var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
                    if (fileNameWithoutExtension == id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void AddImageToCache(string key, string url, bool needSaveInStorage, Action<Texture> textureLoadingCallback = null)
        {
            // Until Loaded fires, the key is not in _images, so TextureExist still reports false
            // for it.
            if (!_images.ContainsKey(key))
            {
                var go = new GameObject(key);
                var savedTexture = go.AddComponent<SavedTexture>();
                savedTexture.NeedSaveInStorage = needSaveInStorage;
                savedTexture.FacebookId = key;
                savedTexture.loadingCompleteCallback = textureLoadingCallback;
                savedTexture.Loaded += SavedTexture_Loaded;
                go.transform.parent = transform;
                // URL is set last. SavedTexture starts its download on its first Update after the
                // URL is non-null, by which point the other fields are already in place.
                savedTexture.URL = url;
            }
        }

        private void SavedTexture_Loaded(object sender, EventArgs e)
        {
            var savedTexture = sender as SavedTexture;
            // Indexer assignment, so a later load for the same id overwrites the earlier entry
            // instead of throwing.
            _images[savedTexture.FacebookId] = savedTexture;
            OnTextureLoaded(savedTexture);
        }

        private string GetUrlFromID(string fbId)
        {
            // The id fills {0}, and ImageSize fills both {1} slots, giving a 200 by 200 square
            // picture request.
            return string.Format(FacebookImageCacheConstants.ImageUrl, fbId, FacebookImageCacheConstants.ImageSize);
        }

        public Texture GetTextureForKey(string key)
        {
            if (!TextureExist(key))
            {
                return null;
            }

            return _images[key].GetTexture();
        }

        public bool TextureExist(string key)
        {
            return _images.ContainsKey(key);
        }

        /// <summary>
        /// There are three outcomes. A loaded key returns its texture now. A key found on disk
        /// returns null and starts a coroutine that reads the file. Any other key returns null and
        /// starts a download from the picture URL built from the id. The callback receives the
        /// texture when a load succeeds.
        /// </summary>
        public Texture GetOrAddTextureForKey(string key, bool needSaveInStorage, Action<Texture> textureLoadingCallback = null)
        {
            if (!TextureExist(key))
            {
                if (!TextureIsLoadingFromLocalStorage(key))
                {
                    var url = GetUrlFromID(key);
                    AddImageToCache(key, url, needSaveInStorage, textureLoadingCallback);
                    return null;
                }
                StartCoroutine(LoadImageFromLocalStorage(key, textureLoadingCallback));
                return null;
            }

            return _images[key].GetTexture();
        }

        /// <summary>
        /// Same three outcomes as GetOrAddTextureForKey, except that the remote case uses the
        /// caller's URL instead of one built from the id.
        /// </summary>
        public Texture GetOrAddTextureForURL(string key, string url, bool needSaveInStorage, Action<Texture> textureLoadingCallback = null)

        {
            if (!TextureExist(key))
            {
                if (!TextureIsLoadingFromLocalStorage(key))
                {
                    AddImageToCache(key, url, needSaveInStorage, textureLoadingCallback);
                    return null;
                }
                StartCoroutine(LoadImageFromLocalStorage(key, textureLoadingCallback));
                return null;
            }

            return _images[key].GetTexture();
        }
    }
}

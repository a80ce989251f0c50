/*
 * Shows one leaderboard row: the name, the score and an avatar texture taken from the Facebook
 * image cache, keyed by the user's Id.
 */
using Assets.Scripts.Server;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    public class UIStatsItem : MonoBehaviour
    {
        [SerializeField] private UILabel Username;
        [SerializeField] private UILabel UserScore;
        [SerializeField] private UITexture avatar;

        public void Init(GameSparkUser user)
        {
            Username.text = user.UserName;
            UserScore.text = user.UserScore.ToString();
            // The cache's return value is shown at once. TextureLoadingCallback replaces it with
            // whatever texture the cache passes to it later.
            avatar.mainTexture = Server.FacebookImageCacheManager.FacebookImageCacheManager.Instance.GetOrAddTextureForKey(user.Id, true, TextureLoadingCallback);
        }

        private void TextureLoadingCallback(Texture texture)
        {
            avatar.mainTexture = texture;
        }
    }
}

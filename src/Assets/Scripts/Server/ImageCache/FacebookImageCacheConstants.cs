/*
 * Settings for the avatar cache: a picture URL template filled with id and size, a 200-pixel size,
 * the .png extension, and a storage folder under AppSettings.StorageDataPath that ends in a
 * separator.
 */
namespace Assets.Scripts.Server.ImageCache
{
    public class FacebookImageCacheConstants
    {
        public const string ImageUrl = "https://graph.facebook.com/{0}/picture?type=square&width={1}&height={1}";

        public const int ImageSize = 200;

        public const string ImageExtension = ".png";

        public static string ImageStoragePath
        {
            get { return AppSettings.StorageDataPath + "/Cache/Avatars/"; }
        }
    }
}

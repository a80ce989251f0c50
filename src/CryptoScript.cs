/*
 * Transforms text or raw bytes by XOR-ing each byte with a repeating key assembled from string
 * pieces, then returns the result decoded as UTF-8. The two overloads build the same key and share
 * Algorithm; the text overload first encodes its input as UTF-8.
 */
using System.Globalization;
using System.Text;

public static class CryptoScript
{
    public static string Crypt(string text)
    {
        int textLength = text.Length;
        string very = "very";
        string very_ = "very_";
        string hard = "hard";
        string oldPassword = "password";
        string passwordLength = 60.ToString(CultureInfo.InvariantCulture);
        // The key is joined from the pieces above, and its length is passed along as the cycle
        // length.
        string newPassword = very + very_ + very_ +  very + passwordLength + hard;
        string crypted = Algorithm(Encoding.UTF8.GetBytes(text), Encoding.UTF8.GetBytes(newPassword), newPassword.Length);
        return crypted;
    }

    public static string Crypt(byte[] bytes)
    {
        int textLength = bytes.Length;
        string very = "very";
        string very_ = "very_";
        string hard = "hard";
        string oldPassword = "password";
        string passwordLength = 60.ToString(CultureInfo.InvariantCulture);
        string newPassword = very + very_ + very_ + very + passwordLength + hard;
        string crypted = Algorithm(bytes, Encoding.UTF8.GetBytes(newPassword), newPassword.Length);
        return crypted;
    }

    private static string Algorithm(byte[] text, byte[] password, int passworLength)
    {
        int i;
        int j;
        var resultArr = new byte[text.Length];
        for (i = 0; i < text.Length; i++)
        {
            // Byte i uses key byte i mod key length, so the key repeats over longer input; XOR
            // with the same key byte twice gives back the original byte.
            resultArr[i] = (byte)(text[i] ^ password[i % passworLength]);
        }
        // Decodes the XOR output as UTF-8; byte sequences that are not valid UTF-8 come out as
        // replacement characters in the returned string.
        string result = Encoding.UTF8.GetString(resultArr, 0, resultArr.Length);
        return result;
    }
}

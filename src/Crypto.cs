/*
 * Encrypts a string into Base64 of a new random AES IV followed by the AES-CBC cipher text of its
 * UTF-8 bytes, and decrypts that form back. Both directions use one static key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES encryption of the files that Utils saves. The output is Base64 of a random IV followed by
/// the cipher text.
/// </summary>
public class Crypto
{
    /// <summary>
    /// SHA-256 yields 32 bytes, so the key selects AES-256 and is the same on every run.
    /// </summary>
    static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("Utils.SerializeToXMLFile"));

    public static string encryptData(string data)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            aes.GenerateIV();
            byte[] plain = Encoding.UTF8.GetBytes(data);
            byte[] cipher = aes.EncryptCbc(plain, aes.IV);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return Convert.ToBase64String(result);
        }
    }

    public static string decryptData(string data)
    {
        byte[] bytes = Convert.FromBase64String(data);
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] iv = new byte[16];
            Array.Copy(bytes, iv, 16);
            // The first 16 bytes, the AES block size that GenerateIV produces, are the IV; input
            // shorter than 16 bytes makes Array.Copy throw first.
            byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(bytes, 16, bytes.Length - 16), iv);
            return Encoding.UTF8.GetString(plain);
        }
    }
}

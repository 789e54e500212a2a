/*
 * Hides and restores URLs and data by XORing them with fixed keys that repeat across the input,
 * and turns bytes into delimited hex text and back. URL text is trimmed, UTF-8 encoded and XORed
 * with its own key. Because XOR undoes itself, the matching decrypt method with the same key
 * restores the text. dDecrypt instead reads a delimited hex string whose first two and last two
 * values form its own four-byte key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CyleDor.MJIO
{
    public class MJCryptor
    {
        private static readonly byte[] ServerUrlKey = Encoding.UTF8.GetBytes("SERVER_URL_KEY_PLACEHOLDER");

        private static readonly byte[] ListUrlKey = Encoding.UTF8.GetBytes("LIST_URL_KEY_PLACEHOLDER");

        private static readonly byte[] DataKey = Encoding.UTF8.GetBytes("DATA_KEY_PLACEHOLDER");

        /// <summary>
        /// Each byte gets a fixed prefix followed by its formatted value, and a separator goes
        /// after every byte except the last. The initial capacity allows about five characters per
        /// byte.
        /// </summary>
        public static string toHexString(byte[] b, string tok)
        {
            var builder = new StringBuilder(b.Length * 5);
            var length = b.Length;
            for (var i = 0; i < length; i++)
            {
                builder.Append((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5544), 58870)).Append(b[i].ToString((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5552), 59881)));
                if (i != length - 1)
                {
                    builder.Append((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5560), 59074));
                }
            }
            return builder.ToString();
        }

        public static byte[] toHexBytes(string s, string tok)
        {
            var parts = s.Split(new string[]
            {
                tok
            }, StringSplitOptions.None);
            var length = parts.Length;
            var bytes = new byte[length];
            for (var i = 0; i < length; i++)
            {
                // Each part split on tok is parsed as base 16, so a part that is not a hex value
                // from 0 to 255 makes Convert.ToByte throw.
                bytes[i] = Convert.ToByte(parts[i], 16);
            }
            return bytes;
        }

        public static string toHashString(byte[] src)
        {
            // SHA-1 always yields 20 bytes, so the returned string always holds 20 formatted
            // values.
            var hash = SHA1.Create().ComputeHash(src);
            return toHexString(hash,
                (string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5566), 59807));
        }

        /// <summary>
        /// The key repeats over the input, so with a three-byte key, index 5 uses key[2]. An empty
        /// key makes the modulo divide by zero. The mask binds to the key byte before the XOR and
        /// leaves a byte unchanged.
        /// </summary>
        private static byte[] XorBytes(byte[] b, byte[] key)
        {
            var length = b.Length;
            var result = new byte[length];
            for (var i = 0; i < length; i++)
            {
                result[i] = (byte) (b[i] ^ key[i % key.Length] & 255);
            }
            return result;
        }

        public static byte[] uEncryptS(string serverurl)
        {
            // Only the encrypt side trims, so uDecryptS returns the trimmed URL rather than the
            // exact input.
            return XorBytes(Encoding.UTF8.GetBytes(serverurl.Trim()), ServerUrlKey);
        }

        public static byte[] uEncryptL(string listurl)
        {
            return XorBytes(Encoding.UTF8.GetBytes(listurl.Trim()), ListUrlKey);
        }

        private static string XorToString(byte[] b, byte[] key)
        {
            var length = b.Length;
            var result = new byte[length];
            for (var i = 0; i < length; i++)
            {
                result[i] = (byte) (b[i] ^ key[i % key.Length] & 255);
            }
            return Encoding.UTF8.GetString(result);
        }

        public static string uDecryptL(byte[] b)
        {
            return XorToString(b, ListUrlKey);
        }

        public static string uDecryptS(byte[] b)
        {
            return XorToString(b, ServerUrlKey);
        }

        public static byte[] dDecrypt(string s)
        {
            var parts = s.Trim().Split(new[]
            {
                (string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(
                    xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5572), 59613)
            }, StringSplitOptions.None);
            // With fewer than four parts the length is negative and the allocation throws; exactly
            // four parts give an empty result.
            var data = new byte[parts.Length - 4];
            var key = new byte[4];
            key[0] = Convert.ToByte(parts[0], 16);
            key[1] = Convert.ToByte(parts[1], 16);
            key[2] = Convert.ToByte(parts[parts.Length - 2], 16);
            key[3] = Convert.ToByte(parts[parts.Length - 1], 16);
            // Data comes from parts 2 through Length-3. With 7 parts, parts 2, 3 and 4 become
            // three bytes, XORed with key[0], key[1] and key[2].
            for (var i = 0; i < data.Length; i++)
            {
                data[i] = (byte) ((Convert.ToByte(parts[i + 2], 16) ^ key[i % key.Length]) & 255);
            }
            return data;
        }

        /// <summary>
        /// This is the same repeating-key XOR as XorBytes but with DataKey, so applying it twice
        /// returns the input.
        /// </summary>
        public static byte[] mDecrypt(byte[] b)
        {
            var result = new byte[b.Length];
            var length = b.Length;
            for (var i = 0; i < length; i++)
            {
                result[i] = (byte) ((b[i] ^ DataKey[i % DataKey.Length]) & 255);
            }
            return result;
        }
    }
}

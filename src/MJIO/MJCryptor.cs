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

        public static string toHexString(byte[] b, string tok)
        {
            var c = new StringBuilder(b.Length * 5);
            var e = b.Length;
            for (var i = 0; i < e; i++)
            {
                c.Append((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5544), 58870)).Append(b[i].ToString((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5552), 59881)));
                if (i != e - 1)
                {
                    c.Append((string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5560), 59074));
                }
            }
            return c.ToString();
        }

        public static byte[] toHexBytes(string s, string tok)
        {
            var b = s.Split(new string[]
            {
                tok
            }, StringSplitOptions.None);
            var c =
                b.Length;
            var e = new byte[c];
            for (var i = 0; i < c; i++)
            {
                e[i] = Convert.ToByte(b[i], 16);
            }
            return e;
        }

        public static string toHashString(byte[] src)
        {
            var hash = SHA1.Create().ComputeHash(src);
            return toHexString(hash,
                (string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5566), 59807));
        }

        private static byte[] XorBytes(byte[] b, byte[] c)
        {
            var e = b.Length;
            var i = new byte[e];
            for (var o = 0; o < e; o++)
            {
                i[o] = (byte) (b[o] ^ c[o % c.Length] & 255);
            }
            return i;
        }

        public static byte[] uEncryptS(string serverurl)
        {
            return XorBytes(Encoding.UTF8.GetBytes(serverurl.Trim()), ServerUrlKey);
        }

        public static byte[] uEncryptL(string listurl)
        {
            return XorBytes(Encoding.UTF8.GetBytes(listurl.Trim()), ListUrlKey);
        }

        private static string XorToString(byte[] b, byte[] c)
        {
            var e = b.Length;
            var i = new byte[e];
            for (var o = 0; o < e; o++)
            {
                i[o] = (byte) (b[o] ^ c[o % c.Length] & 255);
            }
            return Encoding.UTF8.GetString(i);
        }

        public static string uDecryptL(byte[] b)
        {
            return XorToString(b, ListUrlKey);
        }

        public static string uDecryptS(byte[] b)
        {
            return
                XorToString(b, ServerUrlKey);
        }

        public static byte[] dDecrypt(string s)
        {
            var b = s.Trim().Split(new[]
            {
                (string)MgYacbOS8RbDcC1k8W.JANqXSj5kGVKTgvkQ0.mr8t8IfNZo(
                    xdAcI4GUnGE67BOe22.IRZ3A4mnTXuKqhRAET.In1tfXcpNL(5572), 59613)
            }, StringSplitOptions.None);
            var c =
                new byte[b.Length - 4];
            var e = new byte[4];
            e[0] = Convert.ToByte(b[0], 16);
            e[1] = Convert.ToByte(b[1], 16);
            e[2] = Convert.ToByte(b[b.Length - 2], 16);
            e[3] = Convert.ToByte(b[b.Length - 1], 16);
            for (var i = 0; i < c.Length; i++)
            {
                c[i] = (byte) ((Convert.ToByte(b[i + 2],
                                    16) ^ e[i %
                                              e.Length]) & 255);
            }
            return c;
        }

        public static byte[] mDecrypt(byte[] b)
        {
            var c = new byte[b.Length];
            var e = b.Length;
            for (var i = 0; i < e; i++)
            {
                c[i] = (byte) ((b[i] ^ DataKey[i % DataKey.Length]) & 255);
            }
            return c;
        }
    }
}

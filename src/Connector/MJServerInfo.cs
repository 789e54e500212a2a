using System.Collections.Generic;
using System.Drawing;

namespace CyleDor.Connector
{
    /// <summary>
    /// Holds one decoded server record: name, notice, download address and the servers to connect
    /// to, plus the checksum that ties the record to its source address.
    /// </summary>
    public class MJServerInfo
    {
        public string ServerName { get; set; }
        public string Notice { get; set; }
        public Color NoticeColor { get; set; }
        public string NoticeFontName { get; set; }
        public float NoticeFontSize { get; set; }
        public string downloadURL { get; set; }
        public MJIPv4[] ServerList { get; set; }
        public string CRC { get; set; }

        public static MJServerInfo create(string fullText, string url)
        {
            MJServerInfo b = new MJServerInfo();
            MJIO.MJBinaryReader c = MJIO.MJBinaryReader.create(MJIO.MJCryptor.dDecrypt(fullText));
            List<MJIPv4> servers = new List<MJIPv4>();
            // Each record is a tag byte followed by a value of the tag's type; unknown tags carry
            // a string.
            while (!c.isEndOfStream())
            {
                switch (c.rByte())
                {
                    case 0:
                        b.ServerName = c.rStr();
                        break;
                    case 1:
                        b.Notice = c.rStr();
                        break;
                    case 2:
                        b.NoticeColor = c.rColor();
                        break;
                    case 3:
                        b.NoticeFontName = c.rStr();
                        break;
                    case 4:
                        b.NoticeFontSize = c.rFloat();
                        break;
                    case 5:
                        b.downloadURL = c.rStr();
                        break;
                    case 6:
                        servers.Add(new MJIPv4(c.rStr(), c.rInt()));
                        break;
                    case 7:
                        b.CRC = c.rStr();
                        break;
                    default:
                        c.rStr();
                        break;
                }
            }
            b.ServerList = servers.ToArray();

            if (!string.IsNullOrEmpty(b.CRC) && ((string)MJIO.MJCryptor.toHashString(MJIO.MJCryptor.uEncryptS(url))).CompareTo(b.CRC) == 0)
                return b;
            return null;
        }

        private MJServerInfo()
        {
            downloadURL = string.Empty;
        }

        public Font createFont()
        {
            return new Font(NoticeFontName, NoticeFontSize);
        }
    }
}

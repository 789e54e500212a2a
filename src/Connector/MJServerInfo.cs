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
            MJServerInfo serverInfo = new MJServerInfo();
            MJIO.MJBinaryReader reader = MJIO.MJBinaryReader.create(MJIO.MJCryptor.dDecrypt(fullText));
            List<MJIPv4> servers = new List<MJIPv4>();
            // Each record is a tag byte followed by a value of the tag's type; unknown tags carry
            // a string.
            while (!reader.isEndOfStream())
            {
                switch (reader.rByte())
                {
                    case 0:
                        serverInfo.ServerName = reader.rStr();
                        break;
                    case 1:
                        serverInfo.Notice = reader.rStr();
                        break;
                    case 2:
                        serverInfo.NoticeColor = reader.rColor();
                        break;
                    case 3:
                        serverInfo.NoticeFontName = reader.rStr();
                        break;
                    case 4:
                        serverInfo.NoticeFontSize = reader.rFloat();
                        break;
                    case 5:
                        serverInfo.downloadURL = reader.rStr();
                        break;
                    case 6:
                        servers.Add(new MJIPv4(reader.rStr(), reader.rInt()));
                        break;
                    case 7:
                        serverInfo.CRC = reader.rStr();
                        break;
                    default:
                        reader.rStr();
                        break;
                }
            }
            serverInfo.ServerList = servers.ToArray();

            if (!string.IsNullOrEmpty(serverInfo.CRC) && MJIO.MJCryptor.toHashString(MJIO.MJCryptor.uEncryptS(url)).CompareTo(serverInfo.CRC) == 0)
                return serverInfo;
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

/*
 * Turns a decrypted stream of tag and value records into a URL and version for three components
 * plus a checksum, and accepts the result only if that checksum matches a hash derived from the
 * given URL. create builds all three component objects first and fills them from the records. It
 * then calls isValid, which runs check before match. On failure it clears the references through
 * dispose and returns null, so callers get either a validated instance or null.
 */
using System;
using System.Runtime.CompilerServices;

namespace CyleDor.Connector
{
    public class MJListInfo
    {

        private MJFileInfo.MJConnector _DLL = null;
        public MJFileInfo.MJConnector DLL
        {
            get { return _DLL; }
            set { _DLL = value; }
        }
        private MJFileInfo.MJL1Launcher _Launcher = null;
        public MJFileInfo.MJL1Launcher Launcher
        {
            get { return _Launcher; }
            set { _Launcher = value; }
        }
        private MJFileInfo.MJFastPing _FastPing = null;
        public MJFileInfo.MJFastPing FastPing
        {
            get { return _FastPing; }
            set { _FastPing = value; }
        }
        private string _CRC;
        public string CRC
        {
            get { return _CRC; }
            set { _CRC = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MJListInfo create(string fullText, string url)
        {
            MJListInfo listInfo = new MJListInfo();
            // Each record in the decrypted text is a one-byte tag followed by a string.
            MJIO.MJBinaryReader reader = MJIO.MJBinaryReader.create(MJIO.MJCryptor.dDecrypt(fullText));
            // The components are built before reading so every tag can assign into them, so check
            // can only fail on a missing or empty CRC.
            listInfo.DLL = new MJFileInfo.MJConnector();
            listInfo.Launcher = new MJFileInfo.MJL1Launcher();
            listInfo.FastPing = new MJFileInfo.MJFastPing();
            while (!reader.isEndOfStream())
            {
                // Tag and value are read together on every pass, so an unknown tag still consumes
                // its string and reading stays aligned; a repeated tag overwrites the earlier
                // value.
                byte tag = reader.rByte();
                string value = reader.rStr();
                switch (tag)
                {
                    case 0:
                        listInfo.DLL.Url = value;
                        break;
                    case 1:
                        listInfo.DLL.Ver = value;
                        break;
                    case 2:
                        listInfo.FastPing.Url = value;
                        break;
                    case 3:
                        listInfo.FastPing.Ver = value;
                        break;
                    case 4:
                        listInfo.Launcher.Url = value;
                        break;
                    case 5:
                        listInfo.Launcher.Ver = value;
                        break;
                    case 6:
                        listInfo.CRC = value;
                        break;
                    default:
                        break;
                }
            }

            if (listInfo.isValid(url))
                return listInfo;
            listInfo.dispose();
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MJListInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isValid(string url)
        {
            // The && short-circuits, so match never runs when CRC is null or empty.
            return check() && match(url);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool check()
        {
            if (DLL == null)
                return false;
            if (Launcher == null)
                return false;
            if (FastPing == null)
                return false;
            return !string.IsNullOrEmpty(CRC);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool match(string url)
        {
            // string.CompareTo uses the current culture's comparison rules rather than an ordinal
            // compare, and a result of 0 counts as a match.
            return MJIO.MJCryptor.toHashString(MJIO.MJCryptor.uEncryptL(url)).CompareTo(CRC) == 0;
        }

        /// <summary>
        /// Only the three component references are dropped; CRC keeps its value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void dispose()
        {
            if (DLL != null)
                DLL = null;
            if (Launcher != null)
                Launcher = null;
            if (FastPing != null)
                FastPing = null;
        }
    }
}

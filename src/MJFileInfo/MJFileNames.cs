using System;
using System.IO;

namespace CyleDor.MJFileInfo
{
    public class MJL1Path
    {
        /// <summary>
        /// The game folder is the folder the launcher is started in.
        /// </summary>
        public static string getL1Path()
        {
            return Environment.CurrentDirectory;
        }
    }

    public class DorbeRioLauncherData
    {
        public class MJConnectorInfo
        {
            public static string CONNECTOR_FILE
            {
                get { return Path.Combine(MJL1Path.getL1Path(), "Connector.dll"); }
            }
        }
    }

    public class TmpUtil
    {
        public const string DEFAULT_FIX_TMP_FILE = "tmp";
        public const string PING_TESTER_WEBLINK_ADDRESS = "FastPing.exe";
    }

    public class FileUtil
    {
        public const string FILE_UNKNOWN_FILE_NAME = "unknown";
        public const string FILE_CHECKER_FILE_NAME = "FileChecker.exe";
        public const string FILE_CHECKER_UPDATE_FILE_NAME = "FileChecker.zip";
    }

    /// <summary>
    /// The file checker's update archive in the game folder.
    /// </summary>
    public class MJFileCheckerUpdate : MJFileInfo
    {
        public override string getFileName()
        {
            return FileUtil.FILE_CHECKER_UPDATE_FILE_NAME;
        }
    }
}

using System.IO;

namespace CyleDor.Connector
{
    /// <summary>
    /// Holds the update list and the server information the launcher has accepted.
    /// </summary>
    public class MJSettings
    {
        private static MJSettings instance;

        private MJListInfo listInfo;
        private MJServerInfo serverInfo;

        public static MJSettings getInstance()
        {
            if (instance == null)
                instance = new MJSettings();
            return instance;
        }

        public MJListInfo getListInfo()
        {
            return listInfo;
        }

        public void setListInfo(MJListInfo l)
        {
            listInfo = l;
        }

        public MJServerInfo getServerInfo()
        {
            return serverInfo;
        }

        public void setServerInfo(MJServerInfo s)
        {
            serverInfo = s;
        }

        /// <summary>
        /// The folder the launcher's own file is in.
        /// </summary>
        public static string CurrentExecuteDirectory()
        {
            return Path.GetDirectoryName(Program.ExecutablePath);
        }

        /// <summary>
        /// Keeps the chosen server's name, which the windows show as their title.
        /// </summary>
        public static void saveSettings()
        {
            settings.servName = getInstance().getServerInfo().ServerName;
        }
    }
}

/*
 * Ties a Url and a version string to a file on disk. Subclasses choose the name through
 * getFileName, and getTotalPath joins it to getPath, which by default is the connector file's
 * directory. delete, hidden and isVersion act on that joined path, whereas createDirectory uses
 * getPath alone.
 */
using System;
using System.Diagnostics;

using System.IO;

namespace CyleDor.MJFileInfo
{
    public partial class MJFileInfo
    {
        private string url;
        private string ver;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public string Ver
        {
            get { return ver; }
            set { ver = value; }
        }

        /// <summary>
        /// Starts with empty strings rather than null, so isValid reports false until both are set.
        /// </summary>
        public MJFileInfo()
        {
            Url = string.Empty;

            Ver = string.Empty;
        }

        public MJFileInfo(string u, string v)
        {
            Url = u;

            Ver = v;
        }

        public virtual string getFileName()
        {
            return FileUtil.FILE_UNKNOWN_FILE_NAME;
        }

        public virtual string getPath()
        {
            return Path.GetDirectoryName(DorbeRioLauncherData.MJConnectorInfo.CONNECTOR_FILE);
        }

        public virtual string getTotalPath()
        {
            // A directory D and name N give "D/N"; the forward slash is written literally,
            // whatever the platform.
            return string.Format("{0}/{1}", getPath(), getFileName());
        }

        public void delete()
        {
            string path = getTotalPath();

            if (File.Exists(path)) {
                File.Delete(path);
            }
        }

        public void createDirectory()
        {
            string path = getPath();

            // Directory.CreateDirectory throws on an empty string, so this returns early instead.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public void hidden() {
            string path = getTotalPath();

            if (string.IsNullOrEmpty(path)) {
                return;
            }

            if (File.Exists(path))
            {
                // Assigning replaces every other attribute, so flags such as read-only or archive
                // are cleared.
                new FileInfo(path).Attributes = FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// The failure states are negative, so any value below zero means the file could not be
        /// checked.
        /// </summary>
        public enum VERSION_STATUS {
            EQUALS,
            NON_EQUALS,
            INVALID_FILE = -1,
            INVALID_PATH = -2
        }

        public VERSION_STATUS isVersion() {
            string path = getTotalPath();

            if (string.IsNullOrEmpty(path))
            {
                return VERSION_STATUS.INVALID_PATH;
            }
            
            if (File.Exists(path))
            {
                // An empty Ver, or a file whose FileVersion is null or empty, gives NON_EQUALS
                // because equalsVersion then returns false.
                if (equalsVersion(Ver, FileVersionInfo.GetVersionInfo(path).FileVersion)) {
                    return VERSION_STATUS.EQUALS;
                }

                return VERSION_STATUS.NON_EQUALS;
            }

            return VERSION_STATUS.INVALID_FILE;
        }

        public bool equalsVersion(string v1, string v2) {
            if (!string.IsNullOrEmpty(v1) && !string.IsNullOrEmpty(v2)) {
                // CompareTo is culture-sensitive and does no numeric parsing, so "1.0" and "1.0.0"
                // count as different.
                return v1.CompareTo(v2) == 0;
            }

            return false;
        }

        public virtual bool isValid() {
            return !string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(Ver);
        }
    }
}

/*
 * Names the connector after the file name part of CONNECTOR_FILE and can produce a temporary
 * counterpart.
 */
using System.IO;

namespace CyleDor.MJFileInfo
{
    public class MJConnector : MJFileInfo {
        public MJConnector()
            : base()
        {

        }
        public MJConnector(string u, string v)
            : base(u, v)
        {

        }

        public override string getFileName() {
            return Path.GetFileName(DorbeRioLauncherData.MJConnectorInfo.CONNECTOR_FILE);
        }

        /// <summary>
        /// Copies Url and Ver into the temporary object, which resolves to the same directory
        /// because it does not override getPath.
        /// </summary>
        public MJConnectorTmp toTemp() {
            return new MJConnectorTmp(Url, Ver);
        }
    }
}

/*
 * Names a temporary connector file beside the real one, taking the directory from the base class.
 */
using System.IO;

namespace CyleDor.MJFileInfo
{
    public class MJConnectorTmp : MJFileInfo
    {
        public MJConnectorTmp()
            : base()
        {

        }

        public MJConnectorTmp(string u, string v)
            : base(u, v)
        {

        }

        public override string getFileName()
        {
            // For connector name N the result is "N_" followed by TmpUtil.DEFAULT_FIX_TMP_FILE.
            return string.Format("{0}_{1}", Path.GetFileName(DorbeRioLauncherData.MJConnectorInfo.CONNECTOR_FILE), TmpUtil.DEFAULT_FIX_TMP_FILE);
        }
    }
}

/*
 * Uses TmpUtil.PING_TESTER_WEBLINK_ADDRESS as its file name, while the base class supplies the
 * directory and the file operations.
 */
namespace CyleDor.MJFileInfo
{
    public partial class MJFastPing : MJFileInfo {
        public MJFastPing()
            : base()
        {
        }

        public MJFastPing(string u, string v)
            : base(u, v)
        {

        }

        public override string getFileName()
        {
            return TmpUtil.PING_TESTER_WEBLINK_ADDRESS;
        }
    }
}

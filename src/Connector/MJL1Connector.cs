using System.Diagnostics;

namespace CyleDor.Connector
{
    /// <summary>
    /// Starts the game client in the game folder, pointed at one server.
    /// </summary>
    public class MJL1Connector
    {
        public MJIPv4 address;

        public void connect()
        {
            using (Process p = new Process())
            {
                p.StartInfo.FileName = new MJFileInfo.MJLinbin().getTotalPath();
                p.StartInfo.WorkingDirectory = MJFileInfo.MJL1Path.getL1Path();
                p.StartInfo.Arguments = string.Format("{0} {1}", address.address, address.port);
                p.StartInfo.UseShellExecute = false;
                p.Start();
            }
        }
    }
}

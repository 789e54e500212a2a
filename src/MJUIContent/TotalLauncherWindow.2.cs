using System.Windows.Forms;
using System.Timers;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;
using MediaPlayer;
using CyleDor.Updater;
using ICSharpCode.SharpZipLib.Zip;

namespace CyleDor.MJUIContent
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisible(true)]
    public partial class TotalLauncherWindow : MJAlphaBlendingForm
    {
    }
}

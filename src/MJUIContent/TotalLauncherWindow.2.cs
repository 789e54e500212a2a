using System.Windows.Forms;
using System.Timers;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using CyleDor.DorbeRio;
using CyleDor.DorbeRio.Controls;
using CyleDor.DorbeRio.Forms;
using MediaPlayer;
using ICSharpCode.SharpZipLib.Zip;

namespace CyleDor.MJUIContent
{
    public partial class TotalLauncherWindow : MJAlphaBlendingForm
    {
    }
}

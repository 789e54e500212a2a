/*
 * Control derived from DorbeRioControl that overrides DorbeRioControl_SizeChanged with an empty
 * body that does not call the base version.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CyleDor.MJIO;
using System.Runtime.CompilerServices;
namespace CyleDor.DorbeRio.Controls
{
	public class DorbeRioTick : DorbeRioControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DorbeRioTick()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void DorbeRioControl_SizeChanged(object sender, EventArgs e)
		{
		}
	}
}

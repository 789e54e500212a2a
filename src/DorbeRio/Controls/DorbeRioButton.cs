/*
 * A button type derived from DorbeRioControl, with static helpers for runtime initialization,
 * cursor setup and click state, each marked NoInlining so it stays a separate call.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CyleDor.DorbeRio.Controls
{
	public class DorbeRioButton : DorbeRioControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureRuntimeInitialized()
		{
			global::RuntimeSupport.RuntimeInitializer.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Cursor GetHandCursor()
		{
			return Cursors.Hand;
		}

		/// <summary>
		/// Passing GetHandCursor's result here gives b the hand pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyCursor(Control b, Cursor c)
		{
			b.Cursor = c;
		}

		/// <summary>
		/// Returns true on every call, while IsButtonLocked always returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CanClick()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsButtonLocked()
		{
			return false;
		}
	}
}

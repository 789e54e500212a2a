using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CyleDor.DorbeRio.Controls;

namespace CyleDor.DorbeRio
{
    /// <summary>
    /// Pack = 1 removes padding between the fields. The struct still holds a delegate reference, so
    /// it cannot be copied to unmanaged memory as raw bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MJAlphaBlendingFadeArgs
    {
        public int startOpacity;
        public int endOpacity;
        public int fadingDelay;
        public int transValue;
        /// <summary>
        /// Has the BackgroundWorker completion signature, so it receives the sender and
        /// RunWorkerCompletedEventArgs.
        /// </summary>
        public RunWorkerCompletedEventHandler handler;
    }

    /// <summary>
    /// Chooses whether a value refers to the current part's percentage or the overall total.
    /// </summary>
    public enum PROGRESS_SEPARATE
    {
        CURRENT_PERCENTAGE,
        TOTAL_PERCENTAGE
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MJAutoProgressArgs
    {
        public BackgroundWorker worker;
        public int start;
        public int end;
        public int adder;
        public int delay;
    }

    public delegate void onDorbeRioMouseEvent(DorbeRioControl c);
    public delegate void onProgressCompleted(object o);
}

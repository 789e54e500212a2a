using System;

namespace CyleDor.MJCommons
{
    /// <summary>
    /// The percentage arrives as an int, so progress comes in whole steps.
    /// </summary>
    public delegate void onIOChanged(int percent);
    /// <summary>
    /// isSuccess carries the outcome, so one callback serves both success and failure.
    /// </summary>
    public delegate void onIOCompleted(MJFileInfo.MJFileInfo fInfo, bool isSuccess);
    public delegate void onIOError(Exception e);
    public delegate void onSimpleMessage(object obj);
}

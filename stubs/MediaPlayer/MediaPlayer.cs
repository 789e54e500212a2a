// Stand-in for the Windows Media Player COM interop library (Interop.MediaPlayer), which this
// machine does not have. It holds only the members the launcher calls and plays nothing.

namespace MediaPlayer
{
    public enum MPPlayStateConstants
    {
        mpStopped = 0,
        mpPaused = 1,
        mpPlaying = 2
    }

    public class MediaPlayerClass
    {
        public MPPlayStateConstants PlayState { get; private set; }

        public void Stop()
        {
            PlayState = MPPlayStateConstants.mpStopped;
        }
    }
}

namespace CyleDor.MJCommons
{
    public class MJLang
    {
        public const string MSG_UNKNOWN_CAPTURE = "The background image must be 32-bit ARGB.";
        public const string MSG_WINDOW_CLASS = "MJAlphaBlendingForm";
    }
}

namespace CyleDor.MJCommons
{
    public class MJError
    {
        public const int SUCCESS = 0;
        public const int DECODE_FAIL = 1;

        public int errorType = SUCCESS;
    }
}

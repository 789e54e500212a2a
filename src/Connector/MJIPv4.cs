namespace CyleDor.Connector
{
    public class MJIPv4
    {
        public string address;
        public int port;

        public MJIPv4(string a, int p)
        {
            address = a;
            port = p;
        }
    }
}

// Stand-in for the obfuscator's string hiders, whose classes the launcher calls but does not
// hold. They decode nothing: each call gives "placeholder-<n>", n being the number of the call,
// in the manner of the launcher's own "placeholder-server-info".

namespace MgYacbOS8RbDcC1k8W
{
    public static class JANqXSj5kGVKTgvkQ0
    {
        public static object mr8t8IfNZo(object hidden, int key)
        {
            return hidden;
        }
    }
}

namespace xdAcI4GUnGE67BOe22
{
    public static class IRZ3A4mnTXuKqhRAET
    {
        public static object In1tfXcpNL(int number)
        {
            return "placeholder-" + number;
        }
    }
}

namespace CyleDor.dnd
{
    public static class DemoSubstringGenerator
    {
        public static string g(int number, int key)
        {
            return "placeholder-" + number;
        }
    }
}

public static class StringResource
{
    public const string windowName1 = "windowName1";
}

public static class WStrUtils
{
    public static string DecryptStr(string name)
    {
        return "placeholder-" + name;
    }
}

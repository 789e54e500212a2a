// Stand-in for the obfuscator's runtime pieces and the members it injects into product classes.
// They do nothing more than let the code run.

namespace RuntimeSupport
{
    public static class RuntimeBootstrap
    {
        public static void Initialize()
        {
        }
    }

    public static class RuntimeInitializer
    {
        public static void Initialize()
        {
        }
    }
}

namespace CyleDor
{
    public partial class settings
    {
        internal static void InitializeInstance(settings instance)
        {
        }
    }
}

namespace Startup
{
    internal partial class StartupHelper
    {
        internal static void InitializeInstance(StartupHelper instance)
        {
        }
    }
}

namespace CyleDor.MJFileInfo
{
    public partial class MJFileInfo
    {
        internal static int GetValue(int value)
        {
            return value;
        }
    }

    public partial class MJFastPing
    {
        internal static new int GetValue(int value)
        {
            return value;
        }
    }
}

namespace wkdbtjqj.Properties
{
    internal static class Resources
    {
        internal static object GetResource()
        {
            return null;
        }
    }
}

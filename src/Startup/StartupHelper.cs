namespace Startup
{
    internal partial class StartupHelper
    {
        /// <summary>
        /// Empty body. A call only forces the type's static constructor to run first, and
        /// NoInlining keeps that call in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
        private static bool initialized;
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StartupHelper()
        {
            // All instance setup is handed to this call, which receives the new instance.
            InitializeInstance(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static StartupHelper()
        {
        }
    }
}

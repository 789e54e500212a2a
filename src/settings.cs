namespace CyleDor {
    using System;
    using System.Configuration;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using CyleDor.MJIO;
    using RuntimeSupport;
    
    public partial class settings {
        public static readonly byte[] LISTBYTES1;
        
        public static readonly byte[] LISTBYTES2;
        
        public static readonly byte[] LISTBYTES3;
        
        public static readonly byte[] SERVERBYTES1;
        
        public static readonly byte[] SERVERBYTES2;
        
        public static readonly byte[] SERVERBYTES3;
        
        /// <summary>
        /// These are constants, so their values are compiled into every caller; changing one needs
        /// those callers rebuilt.
        /// </summary>
        public const bool FADE_ISUSE = false;
        
        /// <summary>
        /// At 0.05 per step, a fade from 0 to 1 takes 20 steps.
        /// </summary>
        public const double FADE_ADDER = 0.05;
        
        public const int FADE_DELAY = 10;
        
        public static Icon ico;
        
        public static string servName;
        
        /// <summary>
        /// The page addresses come from the appSettings of the application's configuration file
        /// and are kept encrypted.
        /// </summary>
        static settings() {
            LISTBYTES1 = MJCryptor.uEncryptL(ConfigurationManager.AppSettings["LISTBYTES1"]);
            LISTBYTES2 = MJCryptor.uEncryptL(ConfigurationManager.AppSettings["LISTBYTES2"]);
            LISTBYTES3 = MJCryptor.uEncryptL(ConfigurationManager.AppSettings["LISTBYTES3"]);
            SERVERBYTES1 = MJCryptor.uEncryptS(ConfigurationManager.AppSettings["SERVERBYTES1"]);
            SERVERBYTES2 = MJCryptor.uEncryptS(ConfigurationManager.AppSettings["SERVERBYTES2"]);
            SERVERBYTES3 = MJCryptor.uEncryptS(ConfigurationManager.AppSettings["SERVERBYTES3"]);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public settings() {
            // The runtime bootstrap must run before instance initialization so the instance setup
            // can depend on it.
            settings.EnsureRuntimeReady();
            settings.InitializeInstance(this);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureRuntimeReady() {
            RuntimeBootstrap.Initialize();
        }
        
        /// <summary>
        /// NoInlining keeps this and the other helpers as real calls instead of letting the JIT
        /// fold their results into callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeArray(object b, RuntimeFieldHandle c) {
            // b must be an array, or the cast throws InvalidCastException.
            RuntimeHelpers.InitializeArray((Array)b, c);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFastPingValue(int b) {
            return CyleDor.MJFileInfo.MJFastPing.GetValue(b);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFileInfoValue(int b) {
            return CyleDor.MJFileInfo.MJFileInfo.GetValue(b);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResource() {
            return global::wkdbtjqj.Properties.Resources.GetResource();
        }
    }
}

/*
 * Decrypts the launcher's message table into strings and starts the application. Main installs a
 * resolver that loads missing assemblies from the executable's manifest resources. It then sets up
 * WinForms and fills MesssagingBox.message. The launcher window opens only when the path from
 * MJLinbin names an existing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

using CyleDor.MJIO;
using CyleDor.MJUIContent;

#pragma warning disable 1591

namespace CyleDor {
    /// <summary>
    /// Each MM_ constant is an index into both b and message. The ids run without gaps from 0 to
    /// 33.
    /// </summary>
    public class MesssagingBox {
        // 업데이터 메시지
        public const byte MM_UPDATOR_ERRORPAGE = 0;
        public const byte MM_UPDATOR_ERRORPAGE2 = 1;
        public const byte MM_UPDATOR_LOADAPPINFO = 2;
        public const byte MM_UPDATOR_FAILUPDATE = 3;
        public const byte MM_UPDATOR_SUCCESSUPDATE = 4;

        // 패치 메시지
        public const byte MM_PATCH_LOAD = 5;
        public const byte MM_PATCH_LOADFAIL = 6;
        public const byte MM_PATCH_DECODING = 7;
        public const byte MM_PATCH_DECODINGFAIL = 8;
        public const byte MM_PATCH_BOXINGFAIL = 9;
        public const byte MM_PATCH_BOXING = 10;
        public const byte MM_PATCH_SUCCESSPATCH = 11;

        // LinBin 확인 메시지
        public const byte MM_LINBIN_LOAD = 12;
        public const byte MM_LINBIN_FAIL = 13;
        public const byte MM_LINBIN_SUCCESS = 14;

        // 매니저 메시지
        public const byte MM_CONTROL_ERRORPAGE = 15;
        public const byte MM_CONTROL_ERRORPAGE2 = 16;
        public const byte MM_CONTROL_NEEDPATCH = 17;
        public const byte MM_CONTROL_NEEDLINBIN = 18;
        public const byte MM_CONTROL_SUCCESS = 19;

        // 서버 접속 캐치 메시지
        public const byte MM_CONNECT_NOT_INITIALIZE = 20;
        public const byte MM_CONNECT_MAXCLIENT = 21;
        public const byte MM_CONNECT_INVALIDDATA = 22;

        // 경로 메시지
        public const byte MM_PATH_32 = 23;
        public const byte MM_PATH_64 = 24;
        public const byte MM_PATH_BASE = 25;

        // 파일 다운로드 관련 UA
        public const byte MM_DW_AGENT = 26;
        public const byte MM_DW_HEADER = 27;

        // 서버 로드 메시지
        public const byte MM_UPDATOR_LOADSERVINFO = 28;
        public const byte MM_UPDATOR_COMPLETEDLOAD = 29;

        // 패스트 핑 관련 메시지
        public const byte MM_FASTPING_DOWNLOAD = 30;
        public const byte MM_FASTPING_COMPLETED = 31;
        public const byte MM_FASTPING_FAIL = 32;

        /// <summary>
        /// This is the highest id, and it sizes b as 34 slots, so any new id above it also needs b
        /// to grow.
        /// </summary>
        public const byte MM_UPDATOR_DELETECOOKIE = 33;

        /// <summary>
        /// Stays null until init runs. After that, entry i holds the decrypted text of b[i].
        /// </summary>
        public static List<string> message;

        /// <summary>
        /// 암호화된 메시지 데이터입니다.
        /// </summary>
        public static byte[][] b = Enumerable.Repeat(new byte[0], MM_UPDATOR_DELETECOOKIE + 1).ToArray();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void init() {
            // The capacity comes from b.Length, and entries are added in index order. This keeps
            // message[MM_X] matched to b[MM_X]. Calling init again replaces the list.
            MesssagingBox.message = new List<string>(MesssagingBox.b.Length);
            for (int i = 0; i < b.Length; i++) {
                // Each slot is decrypted by MJCryptor.mDecrypt and then read as UTF-8. A slot that
                // fails to decrypt stops init and leaves message partly filled.
                message.Add(Encoding.UTF8.GetString(MJCryptor.mDecrypt(b[i])));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MesssagingBox() {
        }
    }

    internal static class Program {
        public static string ExecutablePath;

        public static ApplicationContext Context = new ApplicationContext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        private static void Main() {
            ExecutablePath = Application.ExecutablePath;
            // Registered before init and the window are used, so assemblies those need can still
            // be found in resources when normal probing fails.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveEmbeddedAssembly);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs before the window is created, so any code that reads message afterwards finds
            // it filled.
            MesssagingBox.init();

            if (File.Exists(new MJFileInfo.MJLinbin().getTotalPath())) {
                Form window = new TotalLauncherWindow();
                // Setting MainForm ties the message loop to this window; closing it makes
                // Application.Run return.
                Context.MainForm = window;
                Application.Run(Context);
            } else {
                // When the file is missing, Main shows a message box and returns without starting
                // a message loop.
                MessageBox.Show("");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            int separator = args.Name.IndexOf(',');
            string simpleName = separator >= 0 ? args.Name.Substring(0, separator) : args.Name;
            string fileName = string.Concat(simpleName, "");

            // Any resource whose name ends with the simple name matches. If several match, the
            // first one in manifest order is loaded.
            IEnumerable<string> resources = assembly.GetManifestResourceNames().Where(name => name.EndsWith(fileName));
            if (resources.Count() <= 0) {
                // Returning null lets the runtime go on and report the load failure itself.
                return null;
            }

            string resourceName = resources.First();
            using (Stream stream = assembly.GetManifestResourceStream(resourceName)) {
                if (stream == null) {
                    return null;
                }

                byte[] data = new byte[stream.Length];
                // The whole resource is read into one buffer, and the assembly is loaded from
                // those bytes rather than from a file.
                stream.Read(data, 0, data.Length);
                Console.WriteLine(string.Concat("", resourceName));
                return Assembly.Load(data);
            }
        }
    }
}
#pragma warning restore 1591

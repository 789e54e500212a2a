/*
 * Extracts the zip archive described by fInfo into that object's directory, reporting progress,
 * failures and success through the Changed, Error and Completed delegates. decodeSync reads the
 * archive as a stream, walks its entries in order, creates each entry's parent folders and copies
 * file bytes through one 2048-byte buffer, skipping entries that resolve outside the target
 * folder. decodeAsync runs the same work on a thread-pool thread, and SelfUpdate replaces fInfo
 * before extracting, so fInfo must be set again afterwards.
 */
using System.Windows.Forms;
using System;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using CyleDor.MJFileInfo;


using ICSharpCode.SharpZipLib.Zip;

namespace CyleDor.MJCommons {
    public class MJZipDecoder {
        private MJFileInfo.MJFileInfo _fInfo;
        public MJFileInfo.MJFileInfo fInfo {
            get => _fInfo;
            set => _fInfo = value;
        }

        private onIOCompleted _onIOCompleted;
        public onIOCompleted Completed { get => _onIOCompleted; set => _onIOCompleted = value; }

        private onIOChanged _onIOChanged;
        public onIOChanged Changed { get => _onIOChanged; set => _onIOChanged = value; }

        private onIOError _onIOError;
        public onIOError Error { get => _onIOError; set => _onIOError = value; }

        /// <summary>
        /// Only clears fInfo, so later decode calls return false until it is set again.
        /// </summary>
        public void dispose() {
            this.fInfo = null;
        }

        /// <summary>
        /// The loop runs Create at most once, acting as an if.
        /// </summary>
        private DirectoryInfo createDirectory(string path) {
            DirectoryInfo _result = new DirectoryInfo(path);
            while( !_result.Exists ) {
                _result.Create();
                break;
            }
            return _result;
        }
        /// <summary>
        /// Takes the text before the last backslash, falling back to the last slash, e.g.
        /// "a/b/c.txt" gives "a/b" and "c.txt" gives an empty string.
        /// </summary>
        private string getFullFileName(string path) {
            string _result = string.Empty;
            int pos = path.LastIndexOf('\\');
            if( pos <= 0 ) pos = path.LastIndexOf('/');
            if( pos > 0 ) _result = path.Substring(0, pos);
            return _result;
        }
        /// <summary>
        /// The trailing separator keeps a sibling such as "out2\x" from matching the base "out";
        /// the comparison ignores case.
        /// </summary>
        private bool isInsideDirectory(DirectoryInfo tDirectory, string fullPath) {
            string basePath = tDirectory.FullName;
            if( !basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ) basePath += Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Root-level entries yield an empty parent path and create nothing; CreateSubdirectory
        /// builds every missing level of a nested path.
        /// </summary>
        private void newZipEntry(DirectoryInfo tDirectory, string zinfoName) {
            string m_sChildPath = this.getFullFileName(zinfoName);
            while ( string.IsNullOrEmpty(m_sChildPath)==false ) {
                while( !Directory.Exists(Path.Combine(tDirectory.FullName, m_sChildPath)) ) {
                    tDirectory.CreateSubdirectory(m_sChildPath);
                    break;
                }
                break;
            }
        }
        /// <summary>
        /// Read returns 0 at the end of the current entry, not the archive, so this copies one
        /// entry; Create overwrites any existing file.
        /// </summary>
        private void mWriteEntry(ZipInputStream zips, byte[] buffer, FileInfo fi) {
            int _readBytes = 0;
            using( FileStream fs = fi.Create() ) {
                while ( true ) {
                    _readBytes = zips.Read(buffer, 0, buffer.Length);
                    if( _readBytes==0 ) {
                        break;
                    }
                    fs.Write(buffer, 0, _readBytes);
                }
                fs.Close();
            }
        }
        public bool decodeSync() {
            bool _result = false;
            FileStream fsreat = null;
            ZipInputStream zips = null;
            FileInfo fi = null;
            byte[] buffer = null;
            DirectoryInfo tDirectory = null;
            ZipEntry ze = null;
            Exception entryError = null;
            while( fInfo==null ) {
                return false;
            }
            try {
                // getTotalPath names the archive to read, while getPath below names the
                // destination folder.
                fsreat = new FileStream(fInfo.getTotalPath(), FileMode.Open, FileAccess.Read);
                zips = new ZipInputStream(fsreat);
                buffer = new byte[2048];
                tDirectory = createDirectory(fInfo.getPath());
                ze = zips.GetNextEntry();
                while( ze!=null ) {
                    // A failure on one entry is caught here, so the loop moves on to later
                    // entries; a failure fails the decoding once they are done.
                    try {
                        try {
                            // GetFullPath resolves ".." segments, so a name like "../x" lands
                            // outside tDirectory and the check below skips it.
                            string _entryPath = Path.GetFullPath(Path.Combine(tDirectory.FullName, ze.Name));
                            while( this.isInsideDirectory(tDirectory, _entryPath) ) {
                                this.newZipEntry(tDirectory, ze.Name);
                                fi = new FileInfo(_entryPath);
                                // A folder entry's path names the directory just created, so
                                // nothing is written for it; a file that does not exist yet does
                                // not report Directory and is written.
                                while( fi.Attributes!=FileAttributes.Directory ) {
                                    this.mWriteEntry(zips, buffer, fi);
                                    break;
                                }
                                break;
                            }
                        } catch (Exception err) {
                            entryError = err;
                        }
                    } finally {
                        // Progress is the archive stream's position over its length, e.g. 512 of
                        // 2048 bytes gives 25; entries with Size 0 report nothing.
                        while( ze.Size!=0 ) {
                            while( Changed!=null ) {
                                Changed((int)(fsreat.Position*100/fsreat.Length));
                                break;
                            }
                            break;
                        }
                        // Advancing in finally keeps the loop moving past an entry that failed.
                        ze = zips.GetNextEntry();
                    }
                }
                // Only the last stored entry failure is rethrown, after every entry was tried; the
                // catch below hands it to Error.
                while( entryError!=null ) {
                    throw entryError;
                }
                _result = true;
            } catch (Exception err) {
                while( Error!=null ) {
                    Error(err);
                    break;
                }
                _result = false;
            } finally {
                while( zips!=null ) {
                    zips.Close();
                    zips.Dispose();
                    zips = null;
                    break;
                }
                while( fsreat!=null ) {
                    fsreat.Close();
                    fsreat.Dispose();
                    fsreat = null;
                    break;
                }
            }
            return _result;
        }
        /// <summary>
        /// Extracts the file checker's update archive into the game folder when there is one.
        /// </summary>
        public MJError SelfUpdate() {
            MJError error = new MJError();
            this.fInfo = new MJFileCheckerUpdate();
            // A missing update archive is not an error; DECODE_FAIL is set only when extraction
            // fails.
            if( File.Exists(fInfo.getTotalPath()) && !decodeSync() ) {
                error.errorType = MJError.DECODE_FAIL;
            }
            return error;
        }
        public bool decodeAsync() {
            while( fInfo==null ) {
                return false;
            }
            // Returns true once queued; the outcome arrives later through Completed or Error,
            // raised on the pool thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(mDecodeSync), null);
            return true;
        }
        /// <summary>
        /// On failure Completed is not raised, since decodeSync has already reported through Error.
        /// </summary>
        private void mDecodeSync(object obj) {
            while( decodeSync()==false ) {
                return;
            }
            while( Completed!=null ) {
                Completed(fInfo, true);
                break;
            }
        }
    }
}

/*
 * Appends each exception with a timestamp to ErrLog.txt under appDir, one call at a time under a
 * lock. Any write failure is swallowed, so logging never throws to the caller.
 */
using System;
using System.IO;
using System.Text;

namespace DataTrans.Com
{
    /// <summary>
    /// 错误日志
    /// </summary>
    public static class LogWriter
    {
        /// <summary>
        /// When empty, Path.Combine yields the bare file name, resolved against the current
        /// directory.
        /// </summary>
        public static string appDir = "";

        private static readonly object _lock = new object();

        /// <summary>
        /// 将异常追加写入程序目录下的错误日志
        /// </summary>
        public static void WriteErrLog(Exception ex)
        {
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(Path.Combine(appDir, "ErrLog.txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex + Environment.NewLine, Encoding.UTF8);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

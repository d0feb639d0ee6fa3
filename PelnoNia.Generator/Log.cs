/*
 * A static logger that appends lines to one file per local calendar day, log/yyyyMMdd.log, under
 * the application base directory. Each public method tags the entry with a kind label and calls
 * addLog, which opens the file, appends in UTF-8 and closes it again on every call. All file
 * errors are swallowed, so logging never throws to the caller. isLog is set to true in the static
 * constructor.
 */
using System;
using System.IO;
using System.Text;

namespace PelnoNia.Generator
{
    /// <summary>
    /// 按日期写入日志文件
    /// </summary>
    public class Log
    {
        private static bool isLog;

        public Log()
        {
        }

        static Log()
        {
            isLog = true;
        }

        /// <summary>
        /// 写入一条日志
        /// </summary>
        /// <param name="method"></param>
        /// <param name="kind"></param>
        /// <param name="msg"></param>
        private static void addLog(string method, string kind, string msg)
        {
            if (!isLog) return;
            // The file name changes when the local date changes, so each day's entries go to a new
            // file.
            string relativeName = string.Format("log/{0:yyyyMMdd}.log", DateTime.Now);
            string fileName = AppDomain.CurrentDomain.BaseDirectory + relativeName;
            StreamWriter writer = null;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // Creates the log folder the first time it is needed.
                if (!fileInfo.Directory.Exists) fileInfo.Directory.Create();
                writer = new StreamWriter(fileName, true, Encoding.UTF8);
                // Each line holds the kind, a time, the method and the message, ending in a
                // "[end]" marker that shows where a multi-line message stops.
                writer.WriteLine(string.Format("{0}[{1:HH:mm:ss}] 方法{2} ：{3}[end]", kind, DateTime.Now, method, msg));
            }
            catch
            {
            }
            finally
            {
                if (writer != null) writer.Close();
            }
        }

        public static void AddErr(string methodName, Exception e)
        {
            // Writes two entries, the stack trace first and then the exception's full ToString.
            addLog(methodName, "堆栈", e.StackTrace);
            addLog(methodName, "错误", e.ToString());
        }

        public static void AddErr(string methodName, string msg)
        {
            addLog(methodName, "错误", msg);
        }

        public static void AddEvent(string methodName, string msg)
        {
            addLog(methodName, "事件", msg);
        }

        public static void AddAlter(string methodName, string msg)
        {
            addLog(methodName, "注意", msg);
        }
    }
}

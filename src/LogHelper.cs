/*
 * Appends one timestamped line to a daily text file under the application's Log folder, optionally
 * inside a subfolder. It creates the folder first if needed. It returns true once the line is
 * written and false on an IOException.
 */
using System;
using System.IO;
using System.Text;

namespace RenleTia
{
    public class LogHelper
    {
        
        public static bool WriteLog(string fileContent,string txtFileName,string subFolder=null)
        {
            StreamWriter streamWriter = null;
            // The date comes before the given name, so the name "err" produces a file named
            // yyyyMMdd followed by err.txt.
            string filePath = DateTime.Now.ToString("yyyyMMdd") + txtFileName + ".txt";

            string dicPath = string.Empty;
            // A subfolder that is null or only whitespace is treated as none.
            if (subFolder != null && subFolder.Trim().Length > 0)
            {
                filePath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Log\" + subFolder +@"\"+ filePath;
                dicPath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Log\" + subFolder;

            }
            else
            {
                filePath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Log\" + filePath;
                dicPath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"Log\" ;
            }

            try
            {
                if (!Directory.Exists(dicPath))
                {
                    Directory.CreateDirectory(dicPath);
                }

                // An existing file for the day is appended to. Otherwise a new file is created.
                if (File.Exists(filePath))
                {
                        streamWriter = new StreamWriter(filePath, true, Encoding.GetEncoding("GBK"));
                }
                else
                {
                    streamWriter = new StreamWriter(filePath, false, Encoding.GetEncoding("GBK"));
                }
                string DateTimeStr = System.DateTime.Now.ToString("yyyy:MM:dd HH:mm:ss.fff ");
                //打印时间行
                streamWriter.WriteLine("[" + DateTimeStr + "]" + fileContent);

                return true;
            }
            catch (IOException)
            {

                // Only an IOException becomes false. Other exceptions, such as access being
                // denied, still propagate after the finally block runs.
                return false;
            }
            finally
            {
                // The writer stays null if opening failed. Close flushes the written line to the
                // file.
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }
    }
}

/*
 * A static logger that labels each message by severity and sends it to the Unity console through
 * Debug.Log, Debug.LogWarning or Debug.LogError. Start opens a timestamped file in the working
 * directory and writes a begin marker. Shutdown writes an end marker, then closes the writer and
 * stream and sets both to null, so a second call does nothing. Every public logging method adds a
 * label and passes through the private Log to Console.
 */
using System;
using System.IO;

namespace LittleEmpire2.Base.Util.Logger
{
    public class OriginLogger
    {
        /// <summary>
        /// Shared by Start and Shutdown; null until Start runs and null again after Shutdown.
        /// </summary>
        private static FileStream outStream = null;
        private static StreamWriter writer;

        public enum log_type
        {
            ty_normal,
            ty_warning,
            ty_error,
            ty_exception,
        }

        public OriginLogger(){}

        public static void Start()
        {
            CreateOutLog();
        }

        public static void Shutdown()
        {
            if (writer != null)
            {
                writer.Write("end log ---------------------------\n");
            }
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }

            if (outStream != null)
            {
                outStream.Close();
                outStream = null;
            }
        }

        public static void LogMsg(string msg, bool sendToServer = false, string token = "")
        {
            Log("msg:\n" + msg, log_type.ty_normal, sendToServer, token);
        }

        public static void LogWarning(string warning, bool sendToServer = false, string token = "")
        {
            Log("warning:\n" + warning, log_type.ty_warning, sendToServer, token);
        }

        public static void LogError(string error, bool sendToServer = false, string token = "")
        {
            Log("error:\n" + error, log_type.ty_error, sendToServer, token);
        }

        public static void LogException(Exception ex, bool sendToServer = false, string token = "")
        {
            LogException(ex, null, sendToServer, token);
        }

        public static void LogException(Exception ex, string msg, bool sendToServer = false, string token = "")
        {
            // Builds one block of text with the exception's type, message, throwing method name
            // (empty when TargetSite is null), source, stack and the caller's msg, which is null
            // when the single-argument overload is used.
            string exStri = "exception:\n" + "type: " + ex.GetType() + "\n" + "msg: " + ex.Message + "\n" + "target: " + (ex.TargetSite != null ? ex.TargetSite.Name : "") + "\n" + "source: " + ex.Source + "\n" + "stack:\n" + ex.StackTrace + "\ndetail info: " + msg + "\n";
            // Follows the InnerException chain to its end and appends a section for each nested
            // exception, so an exception wrapped twice adds two sections.
            for (Exception extemp = ex.InnerException; extemp != null; extemp = extemp.InnerException)
            {
                exStri += "\ninner exception:\n" + "type: " + "\n" + "msg: " + extemp.Message + "\n" + "target: " + (extemp.TargetSite != null ? extemp.TargetSite.Name : "") + "\n" + "source: " + extemp.Source + "\n" + "stack:\n" + extemp.StackTrace + "\n";
            }
                    

            Log("except begin------\n" + exStri + "except end------\n", log_type.ty_exception, sendToServer, token);
        }

        private static void Log(string msg, log_type ty, bool sendToServer, string token)
        {
            Console(msg, ty);
        }
        private static void Console(string msg, log_type ty)
        {
            switch(ty)
            {
                case log_type.ty_normal:
                    UnityEngine.Debug.Log(msg);
                    break;
                case log_type.ty_warning:
                    UnityEngine.Debug.LogWarning(msg);
                    break;
                case log_type.ty_error:
                    UnityEngine.Debug.LogError(msg);
                    break;
                // Exceptions use the same console level as errors; only the "exception:" label
                // from LogException tells them apart.
                case log_type.ty_exception:
                    UnityEngine.Debug.LogError(msg);
                    break;
                default:
                    UnityEngine.Debug.Log(msg);
                    break;
            }
        }

        private static void CreateOutLog()
        {
            DateTime now = DateTime.Now;
            // Date parts are joined without padding, so month 3 and minute 5 appear as "-3-" and
            // "-5-"; two Start calls in the same second produce the same name.
            string fileName = "abyss-" + now.Year + "-" + now.Month + "-" + now.Day + "-" + now.Hour + "-" + now.Minute + "-" + now.Second + ".log";

            
            // FileMode.Create overwrites any existing file with the same name.
            outStream = new FileStream(fileName, FileMode.Create);

            writer = new StreamWriter(outStream);
            writer.Write("begin log ---------------------------\n");
        }
    }
}

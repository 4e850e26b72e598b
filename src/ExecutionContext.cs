/*
 * Runs one upload from the command line and turns every outcome into an integer status that
 * Program returns as the exit code. Run reads the arguments and passes them through RunBAUploader
 * to BAUploader.UploadBA. It resolves the log path first, so even argument errors can be logged.
 * Both registry readers fall back to built-in values when the key cannot be read.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Web.Services;
using System.Reflection;
using System.IO;

namespace VMC.BAU
{
    public class ExecutionContext
    {
        string _key = "SOFTWARE\\Priritix Technologies\\V-locity\\BA";
        string _companyName = string.Empty;
        string _jobId = string.Empty;
        string _computerName = string.Empty;
        string _filePath = string.Empty;
        string _ws = string.Empty;
        bool _doCompression = true;
        /// <summary>
        /// Run method that calls the BAUploader.UploadBA method to upload the file passed as 
        /// argument to the method
        /// </summary>
        public int Run()
        {
            int statusCode = 0;
            string logPath = string.Empty;

            try
            {
                logPath = GetLogPath();
                // GetCommandLineArgs puts the executable path at index 0, so four entries means
                // file path, compression flag and company name; e.g. 'report.xml true C1' sets
                // those three and leaves job id and computer name empty.
                string[] args = System.Environment.GetCommandLineArgs();

                if (args.Length < 4)
                {
                    throw new BAUException(StatusCode.ERROR_INCORRECT_PARAMETER_COUNT, "Incorrect Parameter Count", null);

                }
                _filePath = args[1];

                // bool.Parse accepts only true or false in any letter case; anything else throws
                // FormatException, reported below as ERROR_INVALID_PARAMETER.
                _doCompression = bool.Parse(args[2]);

                _companyName = args[3];

                if (args.Length > 4)
                {
                    _jobId = args[4];
                }
                if (args.Length > 5)
                {
                    _computerName = args[5];
                }

                statusCode = RunBAUploader(_filePath, _doCompression, _companyName, _jobId, _computerName, logPath);
            }
            catch (BAUException bex)
            {

                // When an inner exception is present, its message is placed directly in front of
                // BAUMsg in the logged text.
                string message = bex.BAUMsg;
                if (bex.InnerException != null)
                {
                    message = bex.InnerException.Message + bex.BAUMsg;
                }
                Logger.LogEvent(logPath, message, System.Diagnostics.EventLogEntryType.Error);
                statusCode = (int)bex.StatusCode;              
            }
            catch (FormatException fex)
            {
                statusCode = (int)StatusCode.ERROR_INVALID_PARAMETER;
                Logger.LogEvent(logPath, fex.Message, System.Diagnostics.EventLogEntryType.Error);
            }          
            catch (System.Web.Services.Protocols.SoapException wex)
            {
                statusCode = 11;
                Logger.LogEvent(logPath, wex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            catch (System.Net.WebException webex)
            {
                //Web Service Site Not Found/No Internet - Webexception error code =10
                statusCode = (int)StatusCode.ERROR_WEB_SERVICE;
                Logger.LogEvent(logPath, webex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            catch (System.Net.Sockets.SocketException socex)
            {
                statusCode = 9;
                Logger.LogEvent(logPath, socex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
            catch(Exception ex)
            {
                // This catch is last, so it only receives exceptions that none of the more
                // specific catches above matched.
                statusCode = (int)StatusCode.ERROR_FAILED;
                Logger.LogEvent(logPath, ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

            return statusCode;

        }
        private int RunBAUploader(string filePath, bool doCompression, string companyName,
                                string jobId, string computerName, string logPath)
        { 
            // The log path goes to BAUploader, which hands it to FileTransfer.Authenticate so the
            // transfer steps log to the same file.
            BAUploader uploader = new BAUploader(logPath);
            string url = GetWSUrl();
            // A null proxy makes GetUploaderService return the client without setting a proxy.
            int statusCode = uploader.UploadBA(filePath, doCompression, companyName, jobId, computerName, url, null);      
          
            Application.Exit();
           
            return statusCode;
        }
        string GetWSUrl()
        {
            string wsURL = "https://esm.zalvodor.example/FileTransfer/Filetransfer.asmx";

            try
            {
                // If the subkey is missing, OpenSubKey returns null and GetValue throws, so the
                // catch uses the built-in address; if only the FTWSUrl value is missing, GetValue
                // returns the default given here.
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(_key))
                {
                    wsURL = (string)regKey.GetValue("FTWSUrl", "https://esm.zalvodor.example/FileTransfer/Filetransfer.asmx");
                }
            }
            catch
            {
                wsURL = "https://esm.zalvodor.example/FileTransfer/Filetransfer.asmx";
            }

            return wsURL;

        }

        string GetLogPath()
        {
            string logPath = string.Empty;

            try
            {
                // A missing subkey makes this throw, and the catch then logs to VMC.BAU.log beside
                // the executing assembly.
                using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(_key))
                {
                    logPath = (string)regKey.GetValue("logPath");
                }
            }
            catch
            {
                string exePath = Assembly.GetExecutingAssembly().Location;
                logPath = Path.GetDirectoryName(exePath);
                logPath = Path.Combine(logPath, "VMC.BAU.log");
            }

            return logPath;

        }

    }
}

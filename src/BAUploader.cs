using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net;
using VMC.BAU.FTWS;

namespace VMC.BAU
{
    public class BAUploader
    {
        
        string _typeId = "VMCOBA";
        string _VMCOBA_SharedKey = "SHARED_KEY_PLACEHOLDER";
        string _logPath = string.Empty;

        /// <summary>
        /// Constructor to log the file transfer related logs
        /// </summary>
        public BAUploader(string logFilePath)
        {
            _logPath = logFilePath;
        }
        /// <summary>
        /// To upload files to the BA web server
        /// </summary>
        /// <param name="fileName">Path of the file to upload</param>
        /// <param name="doCompression">Indicates whether the file needs to be compressed</param>
        /// <param name="referenceId1">Reference Id -  typically the company name</param>
        /// <param name="referenceId2">Reference Id- typically the job id</param>
        /// <param name="referenceId3">Reference Id- usually the computer name</param>
        /// <returns>Status code indicating whether the file was uploaded successfully or reason for upload failure</returns>
        public int UploadBA(string fileName, bool doCompression, string referenceId1,
                            string referenceId2, string referenceId3, string wsURL, BAUProxy proxyInfo)
        {
            // Only the empty string is rejected here; a null URL passes this check.
            if (string.Empty == wsURL)
            {
                throw new BAUException(StatusCode.ERROR_URI, "Invalid Uri; Empty Uri",null);
            }
             
            FileTransfer ft = GetUploaderService(wsURL, proxyInfo);

            // Authenticate stores the token, transfer size and log path that SendFile depends on,
            // so it must run before any send.
            ft.Authenticate(FileTransfer.AuthenticationType.SharedKey, _VMCOBA_SharedKey, _typeId, referenceId1, referenceId2, referenceId3, _logPath);
            if (fileName.Length == 0)
            {
                throw new BAUException(StatusCode.ERROR_INVALID_PARAMETER, "Invalid file name", null);
            }

            SendFile(fileName, doCompression, ft);

            // A normal return is always 0; failures reach the caller only as exceptions.
            return 0;
        }
        /// <summary>
        /// To upload files to the BA web server
        /// </summary>
        /// <param name="fileName">Path of the file to upload</param>
        /// <param name="doCompression">Indicates whether the file needs to be compressed</param>
        /// <param name="ft">FTWS object</param>
        void SendFile(string fileName, bool doCompression,FileTransfer ft)
        {
            //Compress the file and then upload the compressed image
            if (doCompression)
            {
                // The compressed copy is written beside the source with ".gz" appended, e.g.
                // report.xml becomes report.xml.gz, and an existing file of that name is
                // overwritten.
                string fileToUpload = fileName + ".gz";

                ft.CompressFile(fileName, fileToUpload);
                ft.SendFile(fileToUpload, FileTransfer.EncodingType.CompressedXml);

                // This cleanup runs only after a successful send; if SendFile throws, the
                // compressed copy stays on disk.
                if (File.Exists(fileToUpload))
                {
                    File.Delete(fileToUpload);
                }
            }
            else
            {
                ft.SendFile(fileName, FileTransfer.EncodingType.Xml);
            }

        }
        FileTransfer GetUploaderService(string serviceUrl, BAUProxy proxy)
        {
            FileTransfer ft = new FileTransfer(serviceUrl);

            // A null proxy leaves the client's proxy setting untouched; RunBAUploader always
            // passes null.
            if (proxy == null)
            {
                return ft;
            }

            // new Uri throws if proxy.Uri is null or malformed.
            ft.Proxy = new WebProxy(new Uri(proxy.Uri));
            ft.Proxy.Credentials = new NetworkCredential(proxy.UserName, proxy.Password);
            ft.Proxy.BypassProxyOnLocal = true;
            return ft;
        }     
    }
}

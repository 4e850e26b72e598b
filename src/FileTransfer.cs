/*
 * Wraps the generated SOAP client to upload a file or stream in numbered segments. Authenticate
 * must run first: it stores the session token, the segment size and the log path that the send
 * methods rely on, and a send without a token fails with ERROR_AUTHENTICATION. SendFile and
 * SendXml both end in SendStream. SendStream opens a transfer, sends each segment with its SHA-1
 * hash, then asks the server to check a hash built over all segment hashes. Failures inside
 * SendStream and CompressFile leave as BAUException with a StatusCode; errors from the
 * Authenticate service calls pass through unwrapped.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Net;
using System.Threading;
using VMC.BAU.FTWS;

namespace VMC.BAU
{
    public class FileTransfer
    {

        /// <summary>
        /// Bytes per segment, set from GetConfiguration in Authenticate; it stays 0 until then.
        /// </summary>
        int _transferSize;
        string _token = string.Empty;
        string _LogPath = string.Empty;

        VMC.BAU.FTWS.FileTransfer _ws;

        #region Public/Internal Properties

        public WebProxy Proxy
        {
            get { return (WebProxy)_ws.Proxy; }
            set { _ws.Proxy = value; }
        }
        #endregion
        #region Member Variables
        #endregion
        #region Public/Internal Methods
        public FileTransfer(string serviceUrl)
        {
            _ws = new VMC.BAU.FTWS.FileTransfer();

            // A null URL keeps the address the generated client read from its settings.
            if (serviceUrl != null)
            {
                _ws.Url = serviceUrl;
            }

        }

        public FileTransfer()
            : this(null)
        {
        }

        public void Authenticate(AuthenticationType authType, string authInfo,
                                        string typeId, string referenceId1,
                                        string referenceId2, string referenceId3,
                                        string logPath)
        {
            _LogPath = logPath;
            Logger.LogEvent(_LogPath, "Authentication for File Transfer started",System.Diagnostics.EventLogEntryType.Information);

            // The cast maps by numeric value, so AuthenticationType must keep the same members in
            // the same order as the service's AuthType.
            _token = _ws.Authenticate((AuthType)authType, authInfo, typeId,
                                            referenceId1, referenceId2, referenceId3);
            if (_token.Length == 0)
            {
                throw new BAUException(StatusCode.ERROR_AUTHENTICATION, "Authentication failed.",null);
            }

            _transferSize = _ws.GetConfiguration(_token);

            // With a size of 0, every read in SendStream would return an empty array equal in
            // length to the segment size, so the loop would never end; 16384 bytes is used
            // instead.
            if (_transferSize == 0)
            {
                _transferSize = 16 * 1024; //Default value
            }

            Logger.LogEvent(_LogPath, " Authentication Success", System.Diagnostics.EventLogEntryType.Information);
        }

        public void CompressFile(string srcFileName, string dstFileName)
        {
            try
            {
                if (!File.Exists(srcFileName))
                {
                    throw new BAUException(StatusCode.ERROR_FILE_NOT_FOUND, "File does not exist",null);
                }

                FileInfo fileInfo = new FileInfo(srcFileName);

                if (fileInfo.Length == 0)
                {
                    throw new BAUException(StatusCode.ERROR_INVALID_PARAMETER, "File is empty",null);
                }

                using (FileStream origFileStream = new FileStream(srcFileName, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream gzipFileStream = File.Create(dstFileName))
                    {
                        // DeflateStream writes raw Deflate data without a gzip header, whatever
                        // the destination's extension; the whole source is read into one buffer
                        // the size of the file.
                        using (DeflateStream gzipDeflateStream = new DeflateStream(gzipFileStream, CompressionMode.Compress))
                        {
                            byte[] origFileData = new byte[origFileStream.Length];
                            origFileStream.Read(origFileData, 0, origFileData.Length);
                            gzipDeflateStream.Write(origFileData, 0, origFileData.Length);
                        }
                    }
                }
            }
            catch (BAUException)
            {
                //Rethrow the exception so that we do not wrap it inside yet another BAUException
                throw;
            }
            catch (Exception ex)
            {
               throw new BAUException(StatusCode.ERROR_COMPRESSION, "Compress File failed.",ex);
            }

        }

        public void SendFile(string filePath, EncodingType fileType)
        {
           
            Logger.LogEvent(_LogPath, " File Transfer started", System.Diagnostics.EventLogEntryType.Information);
            // Only the file name, without its directory, is sent to the service as the transfer
            // name.
            string truncFilePath = Path.GetFileName(filePath);

            if (!File.Exists(filePath))
            {
                throw new BAUException(StatusCode.ERROR_FILE_NOT_FOUND, "File does not exist",null);
            }

            // Errors opening the file here are not wrapped, because they occur before SendStream's
            // catch blocks.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                SendStream(fs, truncFilePath, fileType);
            }
        }

        private Stream GetStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            // The writer is not disposed because that would close the stream; it is flushed and
            // the position is reset to 0, so SendStream reads the UTF-8 text from the start.
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public void SendXml(string xml, string fileName)
        {
            Stream stm = null;

            try
            {
                stm = GetStreamFromString(xml);
                SendStream(stm, fileName, EncodingType.Xml);
            }
            finally
            {
                if (stm != null)
                {
                    stm.Close();
                }
            }
        }

        public void SendStream(Stream stream, string fileName, EncodingType fileType)
        {
            try
            {

                if (_token.Length == 0)
                {
                    throw new BAUException(StatusCode.ERROR_AUTHENTICATION, "Authentication failed.",null);
                }

                if (0 == stream.Length)
                {
                    throw new BAUException(StatusCode.ERROR_INVALID_PARAMETER, "File is empty.",null);
                }

                // The full stream length is declared before any data is sent; an empty transfer id
                // is treated as a failed start.
                string transID = _ws.InitTransfer(_token, (VMC.BAU.FTWS.EncodingType)fileType, fileName, stream.Length);

                if (transID.Length == 0)
                {
                    throw new BAUException(StatusCode.ERROR_WEB_SERVICE, "Data transfer Init failed.",null);
                }

                byte[] data;
                int segmentSize = _transferSize;
                int sequenceCount = 0;
                SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
                SHA1CryptoServiceProvider combinedHash = new SHA1CryptoServiceProvider();
                BinaryReader br = new BinaryReader(stream);
                try
                {
                    // Segments are read until one comes back shorter than segmentSize. With
                    // 16384-byte segments, a 40000-byte stream sends 16384, 16384 and 7232 bytes
                    // as segments 1 to 3, while a 32768-byte stream ends with an empty third
                    // segment.
                    do
                    {
                        data = br.ReadBytes(segmentSize);
                        byte[] hashValue = sha.ComputeHash(data);
                        // combinedHash is a SHA-1 over the concatenated per-segment hashes; the
                        // short last segment calls TransformFinalBlock, which completes it so Hash
                        // can be read for FinishTransfer.
                        if (data.Length != segmentSize)
                        {
                            combinedHash.TransformFinalBlock(hashValue, 0, hashValue.Length);
                        }
                        else
                        {
                            combinedHash.TransformBlock(hashValue, 0, hashValue.Length, hashValue, 0);
                        }
                        sequenceCount++;
                        // Makes up to four attempts while SendData returns false, one second
                        // apart. After four false results the loop moves to the next segment, and
                        // only FinishTransfer's check reports the loss; exceptions from SendData
                        // are not retried.
                        for (int i = 0; i < 4; i++)
                        {
                            // Retry sending this particular data a maximum of 4 times
                            if (_ws.SendData(transID, data, sequenceCount, hashValue))
                                break;
                            //Wait 1 sec before retrying the data send
                            Thread.Sleep(1000);
                        }
                    } while (data.Length == segmentSize);

                }
                finally
                {
                    if (br != null)
                    {
                        // Disposing the reader also closes the caller's stream, so the stream
                        // cannot be used after SendStream.
                        br.Dispose();
                    }
                }

                // sequenceCount is the number of segments sent, including any final empty one.
                if (!_ws.FinishTransfer(transID, sequenceCount, combinedHash.Hash))
                {
                    throw new BAUException(StatusCode.ERROR_DIGEST_FAILURE, "Data verification failed at the web server.",null);
                }

                Logger.LogEvent(_LogPath, "FileTransfer success", System.Diagnostics.EventLogEntryType.Information);
            }

            catch (BAUException)
            {
                //Rethrow the exception so that we do not wrap it inside yet another BAUException
                throw;
            }
            catch (WebException webex)
            {
                // A SoapException is not a WebException, so a SOAP fault raised in this method
                // ends as ERROR_FAILED instead of reaching Run's SOAP catch.
                throw new BAUException(StatusCode.ERROR_WEB_SERVICE, "Send data failed",webex);
            }
            catch (Exception ex)
            {
                throw new BAUException(StatusCode.ERROR_FAILED, "Send data failed",ex);
            }

        }

        #endregion

        #region WMC Enums
        /// <summary>
        /// Both local enums are passed to the service by position and must match the member order
        /// of the generated AuthType and EncodingType.
        /// </summary>
        public enum AuthenticationType
        {
            Licensing,
            SharedKey
        }

        public enum EncodingType
        {
            Text,
            Xml,
            CompressedXml,
            Binary,
            CompressedBinary
        }



        #endregion
    }
}

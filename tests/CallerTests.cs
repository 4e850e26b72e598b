/*
 * Drives the library classes in-process against a fresh stub for each test. It covers BAUploader
 * sending through an authenticating proxy and refusing an empty URL, FileTransfer's rule that
 * Authenticate comes before any send, and its reading of a file another stream holds open. It also
 * checks the generated web-service client's asynchronous configuration call. xUnit builds a new
 * instance, and so a new stub and folder, for every test and disposes it afterwards, so no test
 * sees another's store or log.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace VMC.BAU.Tests
{
    /// <summary>The public classes called in-process by another program, against the stub.</summary>
    public class CallerTests : IDisposable
    {
        /// <summary>
        /// The service URL given to UploadBA; the passing upload relies on the request reaching the
        /// stub through the proxy address rather than this host directly.
        /// </summary>
        const string Unresolvable = "http://esm.zalvodor.example/FileTransfer/FileTransfer.asmx";
        /// <summary>
        /// The stub is started with proxy credentials that the first upload matches and the second
        /// deliberately does not.
        /// </summary>
        readonly Stub _stub = new Stub(proxyArgs: "--proxy-user proxyuser --proxy-password secret");

        public void Dispose()
        {
            _stub.Dispose();
        }

        [Fact]
        public void UploadBASendsThroughAnAuthenticatingProxy()
        {
            string file = _stub.MakeFile("viaproxy.xml", new byte[2500]);
            var uploader = new BAUploader(_stub.Log);
            string proxy = "http://127.0.0.1:" + _stub.Port + "/";

            // Zero is success, and the stored copy must hold all 2500 bytes.
            Assert.Equal(0, uploader.UploadBA(file, false, "Acme", "job", "host", Unresolvable,
                new BAUProxy(proxy, "proxyuser", "secret")));
            Assert.Equal(2500, new FileInfo(Path.Combine(_stub.Store, "viaproxy.xml")).Length);

            // The same call with a wrong proxy password surfaces as a WebException instead of a
            // returned status.
            Assert.Throws<WebException>(() => uploader.UploadBA(file, false, "Acme", "job", "host", Unresolvable,
                new BAUProxy(proxy, "proxyuser", "wrong")));
        }

        [Fact]
        public void UploadBARefusesAnEmptyServiceUrl()
        {
            // The URL check reports through BAUException.StatusCode rather than through a return
            // value.
            var e = Assert.Throws<BAUException>(() => new BAUploader(_stub.Log).UploadBA("f.xml", false, "Acme", "", "", "", null));
            Assert.Equal(StatusCode.ERROR_URI, e.StatusCode);
        }

        [Fact]
        public void SendXmlStoresTheTextOnlyAfterAuthenticate()
        {
            var ft = new FileTransfer(_stub.Url);
            // Sending before Authenticate must fail with ERROR_AUTHENTICATION.
            var e = Assert.Throws<BAUException>(() => ft.SendXml("<a/>", "early.xml"));
            Assert.Equal(StatusCode.ERROR_AUTHENTICATION, e.StatusCode);

            ft.Authenticate(FileTransfer.AuthenticationType.SharedKey, Stub.SharedKey, "VMCOBA", "Acme", "", "", _stub.Log);
            ft.SendXml("<report>ok</report>", "report.xml");

            Assert.Equal("<report>ok</report>", File.ReadAllText(Path.Combine(_stub.Store, "report.xml")));
        }

        [Fact]
        public void CompressFileAndSendFileReadAFileThatAnotherReaderHoldsOpen()
        {
            string file = _stub.MakeFile("held.xml", new byte[1500]);
            var ft = new FileTransfer(_stub.Url);
            ft.Authenticate(FileTransfer.AuthenticationType.SharedKey, Stub.SharedKey, "VMCOBA", "Acme", "", "", _stub.Log);

            // Holding the file open with FileShare.Read means both calls must open it read-only
            // with sharing that tolerates an existing reader.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ft.CompressFile(file, file + ".gz");
                ft.SendFile(file, FileTransfer.EncodingType.Xml);
            }

            // The stored upload keeps the original 1500 bytes, so SendFile sent the file itself
            // rather than the .gz copy.
            Assert.True(new FileInfo(file + ".gz").Length > 0);
            Assert.Equal(1500, new FileInfo(Path.Combine(_stub.Store, "held.xml")).Length);
        }

        [Fact]
        public void GeneratedClientAnswersAsyncCallsThroughItsCompletedEvent()
        {
            var ws = new VMC.BAU.FTWS.FileTransfer();
            ws.Url = _stub.Url;
            string token = ws.Authenticate(VMC.BAU.FTWS.AuthType.SharedKey, Stub.SharedKey, "VMCOBA", "Acme", "", "");
            int segment = 0;
            var done = new ManualResetEvent(false);
            // The handler runs on another thread, so the event lets the test wait; the stub
            // answers with its configured segment size.
            ws.GetConfigurationCompleted += (s, e) => { segment = e.Result; done.Set(); };

            ws.GetConfigurationAsync(token);

            // A ten-second limit makes a lost callback fail the test instead of hanging it.
            Assert.True(done.WaitOne(10000));
            Assert.Equal(Stub.Segment, segment);
        }
    }
}

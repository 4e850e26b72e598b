/*
 * Runs the built exe as a separate Mono process, as a user would, and checks its exit code, the
 * last line of its log and what the stub stored. RunExe writes the URL into the temporary
 * registry, and the remaining arguments become the file, the compression flag and optional
 * company, job and host values. Each test gets a fresh stub and folder, discarded on dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace VMC.BAU.Tests
{
    /// <summary>The built exe run as a child process under Mono, against the stub.</summary>
    public class CommandLineTests : IDisposable
    {
        readonly Stub _stub = new Stub();

        public void Dispose()
        {
            _stub.Dispose();
        }

        /// <summary>
        /// Seeding Random with the length makes the content identical for a given size on every
        /// run.
        /// </summary>
        static byte[] RandomBytes(int length)
        {
            var data = new byte[length];
            new Random(length).NextBytes(data);
            return data;
        }

        [Fact]
        public void TooFewArgumentsGives1AndIsLogged()
        {
            // Only a file and a flag, with no company, is too few arguments, which exit code 1
            // reports.
            Assert.Equal(1, _stub.RunExe(_stub.Url, "file.xml", "false"));
            Assert.EndsWith(" , Incorrect Parameter Count", _stub.LogLines().Last());
        }

        [Fact]
        public void CompressionFlagOtherThanTrueOrFalseGives2AndIsLogged()
        {
            string file = _stub.MakeFile("in.xml", RandomBytes(10));
            // Any flag other than true or false exits with 2, and the logged message must mention
            // Boolean.
            Assert.Equal(2, _stub.RunExe(_stub.Url, file, "yes", "Acme"));
            Assert.Contains("Boolean", _stub.LogLines().Last());
        }

        [Fact]
        public void UploadsUncompressedInSegmentsWithReferenceIds()
        {
            // With 1000-byte segments this is 3123 bytes: three full segments plus a 123-byte
            // remainder that must also arrive and be appended in order.
            byte[] content = RandomBytes(Stub.Segment * 3 + 123);
            string file = _stub.MakeFile("report.xml", content);

            Assert.Equal(0, _stub.RunExe(_stub.Url, file, "false", "Acme", "job7", "host1"));

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(_stub.Store, "report.xml")));
            Assert.EndsWith(" , FileTransfer success", _stub.LogLines().Last());
            // The stub prints each call it receives, and the company, job and host arguments must
            // appear quoted in the Authenticate line.
            Assert.Contains(_stub.Lines, line => line.StartsWith("Authenticate")
                && line.Contains("'Acme'") && line.Contains("'job7'") && line.Contains("'host1'"));
        }

        [Fact]
        public void UploadsCompressedAndRemovesTheCompressedCopy()
        {
            // Repetitive content compresses well, so the 50000 bytes become a small upload.
            byte[] content = Enumerable.Repeat((byte)'a', 50000).ToArray();
            string file = _stub.MakeFile("big.xml", content);

            Assert.Equal(0, _stub.RunExe(_stub.Url, file, "true", "Acme"));

            // The temporary .gz beside the source is removed after upload, while the stub keeps it
            // under the .gz name.
            Assert.False(File.Exists(file + ".gz"));
            // DeflateStream reading back the original bytes shows the stored data is raw deflate,
            // not gzip-framed.
            using (var stored = new DeflateStream(File.OpenRead(Path.Combine(_stub.Store, "big.xml.gz")), CompressionMode.Decompress))
            using (var inflated = new MemoryStream())
            {
                stored.CopyTo(inflated);
                Assert.Equal(content, inflated.ToArray());
            }
        }

        [Fact]
        public void UploadsAFileOfExactlyWholeSegments()
        {
            // 2000 bytes is exactly two segments, the boundary case with no remainder.
            byte[] content = RandomBytes(Stub.Segment * 2);
            string file = _stub.MakeFile("even.bin", content);

            Assert.Equal(0, _stub.RunExe(_stub.Url, file, "false", "Acme"));

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(_stub.Store, "even.bin")));
        }

        [Fact]
        public void FailuresGiveTheirStatusCodeAndLogLine()
        {
            string missing = Path.Combine(_stub.Dir, "missing.xml");
            // Each failure has its own code: 4 for a missing file, 2 for an empty one, 5 for a
            // rejected key and 10 when nothing listens.
            Assert.Equal(4, _stub.RunExe(_stub.Url, missing, "false", "Acme"));
            Assert.EndsWith(" , File does not exist", _stub.LogLines().Last());

            string empty = _stub.MakeFile("empty.xml", new byte[0]);
            Assert.Equal(2, _stub.RunExe(_stub.Url, empty, "false", "Acme"));
            Assert.EndsWith(" , File is empty.", _stub.LogLines().Last());

            string file = _stub.MakeFile("in.xml", RandomBytes(10));
            // A second stub with another key refuses the key the exe presents; RunExe has already
            // waited for exit before it is disposed.
            using (var refusing = new Stub("another-key"))
            {
                Assert.Equal(5, _stub.RunExe(refusing.Url, file, "false", "Acme"));
            }
            Assert.EndsWith(" , Authentication failed.", _stub.LogLines().Last());

            // A port from FreePort has no listener, so the refused connection is reported as 10
            // and not the SocketException code 9.
            string nowhere = "http://127.0.0.1:" + Stub.FreePort() + "/FileTransfer/FileTransfer.asmx";
            Assert.Equal(10, _stub.RunExe(nowhere, file, "false", "Acme"));
            Assert.Contains("Connection refused", _stub.LogLines().Last());
        }
    }
}

/*
 * Gives each test its own environment: a temporary folder and a Python stub on a free loopback
 * port that stores into that folder. It also provides a registry folder through which the exe
 * under Mono finds the service URL and log path. The constructor blocks until the stub writes its
 * first line, and every later stdout line collects in Lines for tests to search. RunExe rewrites
 * the registry values on every call, so each run can target a different URL. Dispose kills the
 * stub and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace VMC.BAU.Tests
{
    /// <summary>
    /// Runs stubs/ftws_stub.py on a free loopback port with its own store folder, and the built
    /// exe under Mono against it through a temporary registry folder.
    /// </summary>
    public sealed class Stub : IDisposable
    {
        /// <summary>
        /// Passed to the stub as the key it accepts and used by the in-process tests to
        /// authenticate.
        /// </summary>
        public const string SharedKey = "SHARED_KEY_PLACEHOLDER";
        public const int Segment = 1000;

        /// <summary>
        /// A GUID name keeps concurrent or leftover runs from sharing a folder.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "vmcbau-" + Guid.NewGuid().ToString("N"));
        public readonly int Port = FreePort();
        /// <summary>
        /// Filled on the process output thread, so additions lock on the list.
        /// </summary>
        public readonly List<string> Lines = new List<string>();
        readonly Process _process;

        public string Url { get { return "http://127.0.0.1:" + Port + "/FileTransfer/FileTransfer.asmx"; } }
        public string Store { get { return Path.Combine(Dir, "store"); } }
        public string Log { get { return Path.Combine(Dir, "VMC.BAU.log"); } }

        public Stub(string key = SharedKey, string proxyArgs = "")
        {
            Directory.CreateDirectory(Store);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test assembly's folder until a folder contains stubs/ftws_stub.py;
            // at the filesystem root GetDirectoryName returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "stubs", "ftws_stub.py")))
            {
                root = Path.GetDirectoryName(root);
            }
            // proxyArgs is appended unchanged, so the default empty string adds no options.
            var info = new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --key {2} --segment {3} --store \"{4}\" {5}",
                Path.Combine(root, "stubs", "ftws_stub.py"), Port, key, Segment, Store, proxyArgs));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            _process = Process.Start(info);
            var listening = new ManualResetEvent(false);
            // Each nonempty line is kept, and the first also releases the constructor, which
            // treats any output as readiness; null Data marks end of stream.
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) { lock (Lines) { Lines.Add(e.Data); } listening.Set(); } };
            _process.BeginOutputReadLine();
            // Ten seconds without any output is treated as a failed start.
            if (!listening.WaitOne(10000))
            {
                throw new TimeoutException("the stub did not start");
            }
        }

        public static int FreePort()
        {
            // Port 0 asks the system for a free port, which is read back and released for the stub
            // to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public string MakeFile(string name, byte[] content)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>Starts the built exe as a user would, its registry key pointing at url.</summary>
        public int RunExe(string url, params string[] args)
        {
            // Under MONO_REGISTRY_PATH this folder stands for the registry key, and values.xml
            // carries the FTWSUrl and logPath values the exe reads.
            string key = Path.Combine(Dir, "registry", "LocalMachine", "software", "priritix technologies", "v-locity", "ba");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), string.Format(
                "<values>\n<value name=\"FTWSUrl\"\ntype=\"string\">{0}</value>\n<value name=\"logPath\"\ntype=\"string\">{1}</value>\n</values>\n",
                url, Log));
            // Arguments are joined with spaces and not quoted, so each must be free of spaces.
            var info = new ProcessStartInfo("mono", "\"" + typeof(BAUploader).Assembly.Location + "\" " + string.Join(" ", args));
            info.UseShellExecute = false;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Dir, "registry");
            using (Process exe = Process.Start(info))
            {
                // Waiting for exit means the log is complete when the test reads it.
                exe.WaitForExit();
                return exe.ExitCode;
            }
        }

        public string[] LogLines()
        {
            return File.ReadAllLines(Log);
        }

        public void Dispose()
        {
            // The stub is stopped before its store folder is deleted.
            _process.Kill();
            _process.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}

/*
 * Runs the program through bash start.sh on ports 18080 and 19000 and waits until it answers. It
 * gives the tests Get and Post helpers against that server. ProgramCollection makes it a
 * collection fixture, so one process serves every test in the "program" collection, and Dispose
 * stops it after them.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace MvcJqGridTest.Tests
{
    /// <summary>
    /// Starts the program as the README does (start.sh) on its own ports, and stops it afterwards.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        /// <summary>
        /// The port must match the PORT variable passed to start.sh below.
        /// </summary>
        private const string BaseUrl = "http://127.0.0.1:18080";
        private readonly Process process;

        public ProgramFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until start.sh is found. TrimEnd matters
            // because BaseDirectory ends in a slash, and GetDirectoryName would otherwise return
            // the same folder.
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            var start = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root, UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = "18080";
            start.EnvironmentVariables["FASTCGI_PORT"] = "19000";
            process = Process.Start(start);
            // Polls /Customer once a second. After 120 failed tries the filter no longer catches,
            // so the next WebException fails the fixture.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    Get("/Customer");
                    return;
                }
                catch (WebException) when (tries < 120)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        public string Get(string path)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString(BaseUrl + path);
            }
        }

        public string Post(string path, NameValueCollection form)
        {
            using (var client = new WebClient())
            {
                // The response bytes are decoded with the client's own Encoding.
                return client.Encoding.GetString(client.UploadValues(BaseUrl + path, form));
            }
        }

        public void Dispose()
        {
            // Sends SIGTERM through kill, then waits up to ten seconds for the bash process to
            // exit.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}

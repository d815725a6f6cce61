/*
 * The tests run the services against temp files, a local HTTP listener and named pipes, then check
 * the console output the logging writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Text;
using System.Threading;

using Box.Edit.Services.PerUser;
using Xunit;

namespace Box.Edit.Tests
{
    public class ServicesTests
    {
        private readonly StringWriter log = new StringWriter();

        public ServicesTests()
        {
            // On Unix, .NET derives LocalApplicationData from XDG_DATA_HOME, so the settings
            // manager finds the file written below.
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetTempPath());
            var folder = Directory.CreateDirectory(Path.GetTempPath() + "Box/Box Local Com Server").FullName;
            // Newtonsoft accepts the single-quoted JSON, and the boxedit entry supplies the pipe
            // name.
            File.WriteAllText(folder + "/ApplicationSettings.json", "{'boxedit':{'NamedPipe':'TestPipe'}}");
            Console.SetOut(log);
        }

        /// <summary>
        /// Polls for up to ten seconds, because services log from other threads.
        /// </summary>
        private bool Logged(string text) => SpinWait.SpinUntil(() => log.ToString().Contains(text), 10000);

        [Fact]
        public void ProgramStartsAndStopsEveryService()
        {
            // A blank line lets Console.ReadLine return, so Main goes on to stop the services.
            Console.SetIn(new StringReader("\n"));
            Program.Main();

            var metrics = $"Box Edit 1.0.0.0 on {System.Environment.MachineName} to http://localhost:8642/metrics (prod)";
            Assert.True(Logged("UpgradeService.Start") && Logged($"TestPipe{Process.GetCurrentProcess().SessionId} as"));
            Assert.True(Logged("started: " + metrics) && Logged("stopped: " + metrics));
        }

        [Theory]
        [InlineData("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", true)]
        [InlineData("0", false)]
        public void AutoUpgradeStartsOnlyAVerifiedInstaller(string checksum, bool started)
        {
            // Port 8642 answers the upgrade manifest request first and then the download.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:8642/");
            listener.Start();
            new AutoUpgradeService().Start();
            // Version 9.0 is above the assembly's, so a download follows, and the bytes abc become
            // the downloaded file.
            foreach (var body in new[] { "{'version':'9.0','win_download_url':'http://localhost:8642/setup.exe','win_checksum':'" + checksum + "'}", "abc" })
            {
                listener.GetContext().Response.Close(Encoding.UTF8.GetBytes(body), false);
            }
            listener.Close();

            // A matching checksum launches the file, which is not executable and fails with
            // Win32Exception; a wrong checksum logs a mismatch.
            Assert.True(Logged(started ? "Win32Exception" : "Checksum mismatch"));
        }

        [Fact]
        public void LocalComServerLauncherStartsTheServerOnlyWithoutItsMutex()
        {
            // While this mutex is held, the launcher writes nothing.
            using (new Mutex(false, LCSConstants.LCSOneInstanceSystemWideMutexName))
            {
                new LocalComServerLauncher().Start();
            }
            Assert.Empty(log.ToString());

            new LocalComServerLauncher().Start();
            Assert.Contains("Error", log.ToString());
        }

        [Fact]
        public void PipeServerLogsWhatEachClientSends()
        {
            new PipeServerFactory().Create("BoxEditTest", null).Start();
            foreach (var text in new[] { "first", "second" })
            {
                using (var client = new NamedPipeClientStream("BoxEditTest"))
                {
                    client.Connect(5000);
                    // The byte count equals text.Length because the texts are ASCII, and disposing
                    // the client ends the server's ReadToEnd.
                    client.Write(Encoding.UTF8.GetBytes(text), 0, text.Length);
                }
                Assert.True(Logged("Received on BoxEditTest: " + text));
            }
        }
    }
}

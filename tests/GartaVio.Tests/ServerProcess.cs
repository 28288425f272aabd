using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace GartaVio.Tests
{
    // The back-end stand-in (stubs/GalbeliaServer, built through the test project's reference) run as a
    // child process on a free loopback port with its seed data; its console lines are kept, since the
    // verification codes it would mail or text are written there. Usable as a class fixture; a subclass
    // passes a change to the seed (e.g. a newer released build) for its tests alone.
    public class ServerProcess : IDisposable
    {
        readonly Process process;
        readonly List<string> lines = new List<string>();

        public string Url { get; }

        public ServerProcess() : this(null) { }

        protected ServerProcess(Action<Newtonsoft.Json.Linq.JObject> changeSeed)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}";

            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            start.ArgumentList.Add(DeviceProcess.Built("GalbeliaServer"));
            start.ArgumentList.Add("--urls");
            start.ArgumentList.Add(Url);
            if (changeSeed != null)
            {
                var dll = DeviceProcess.Built("GalbeliaServer");
                var seed = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(dll), "seed.json")));
                changeSeed(seed);
                var file = Path.Combine(Directory.CreateTempSubdirectory("gartavio-seed-").FullName, "seed.json");
                File.WriteAllText(file, seed.ToString());
                start.ArgumentList.Add("--seed");
                start.ArgumentList.Add(file);
            }
            process = new Process { StartInfo = start };
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); } };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); } };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            using var http = new HttpClient();
            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    http.GetAsync(Url + "/").GetAwaiter().GetResult();
                    return;
                }
                catch (HttpRequestException) when (DateTime.Now < until && !process.HasExited)
                {
                    Thread.Sleep(100);
                }
                catch (HttpRequestException ex)
                {
                    Dispose();
                    throw new InvalidOperationException("The back-end stand-in did not start:\n" + string.Join("\n", lines), ex);
                }
            }
        }

        // The latest console line that matches, waiting up to ten seconds for one.
        public Match WaitForLine(string pattern)
        {
            var regex = new Regex(pattern);
            var until = DateTime.Now.AddSeconds(10);
            lock (lines)
            {
                while (true)
                {
                    var match = lines.Select(l => regex.Match(l)).LastOrDefault(m => m.Success);
                    if (match != null) return match;
                    var left = until - DateTime.Now;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(lines, left))
                        throw new TimeoutException($"No line matching {pattern} from the back-end stand-in:\n" + string.Join("\n", lines));
                }
            }
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill(entireProcessTree: true);
            process.WaitForExit();
            process.Dispose();
        }
    }
}

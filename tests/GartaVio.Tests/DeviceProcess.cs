using System.Diagnostics;
using System.Reflection;

namespace GartaVio.Tests
{
    // The device console (stubs/Device, built through the test project's reference) run as a child process
    // with a data folder of its own and GALBELIA_SERVER pointing at the given back end: the commands go in
    // as a user types them, and the prints come back, the start's first, then one a command.
    public sealed class DeviceProcess
    {
        public string Data { get; } = Directory.CreateTempSubdirectory("gartavio-device-").FullName;

        // The app's SQLite store in the data folder, opened as YMDatabase opens it (dates as text).
        public SQLite.SQLiteConnection Store() => new SQLite.SQLiteConnection(Path.Combine(Data, "Documents", "gartavio.db3"), false);

        public string[] Run(string server, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
                { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Built("Device"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(Data);
            start.Environment["GALBELIA_SERVER"] = server;
            using var process = Process.Start(start);
            process.StandardInput.Write(string.Join("\n", commands.Append("quit")) + "\n");
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(120_000)) process.Kill(entireProcessTree: true);
            return output.Result.Split("\n> ");
        }

        // stubs/NAME/bin/<configuration>/net10.0/NAME.dll, beside this repository's tests folder.
        public static string Built(string name)
        {
            var configuration = typeof(DeviceProcess).Assembly.GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration ?? "Debug";
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var dll = Path.Combine(dir.FullName, "stubs", name, "bin", configuration, "net10.0", name + ".dll");
                if (File.Exists(dll)) return dll;
            }
            throw new FileNotFoundException(name + ".dll is not built (build tests/GartaVio.Tests, which references it).");
        }
    }
}

// Stands in for the phone the app runs on: `dotnet run --project stubs/Device -- --data DIR` starts the activity
// marked MainLauncher and reads one command a line; after each it prints the screen (see the README).
using System;
using System.IO;
using System.Reflection;
using Android.Host;

/// <summary>
/// Runs one command per input line, split into at most three parts so typed text keeps its spaces,
/// then prints the screen after most commands; a failing command prints its message and the loop
/// goes on, and quit or end of input returns 0.
/// </summary>
static class Program
{
	const string Help = @"screen                 print the screen again
tap ID [N]             click the view with that id name (N: the Nth such view, e.g. in list row N)
type ID TEXT           set an EditText's text (fires TextChanged); in a date/time dialog: type datePicker 2026-12-01, type timePicker 9:30
check ID [N]           toggle a CheckBox, Switch, ToggleButton or RadioButton
pick ID N              select item N (from 0) of a Spinner, click row N of a list, select tab N, drag a SeekBar to N, or click event N of the week view
hold ID [N]            long-click row N / event N (hold ID alone long-clicks the view)
menu ID                choose a toolbar menu item
button TEXT            click the open dialog's button or list item with that text
sign ID                draw a stroke on a signature view
back                   the Back key
offline on|off         network off or on
quit";

	static int Main(string[] args)
	{
		var data = Path.Combine(Path.GetTempPath(), "gartavio-device");
		for (int i = 0; i < args.Length - 1; i++)
			if (args[i] == "--data") data = args[i + 1];
		var device = Device.Start(Assembly.Load("GartaVio"), data);
		Console.Write(device.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string Arg(int i) => parts.Length > i ? parts[i] : throw new DeviceException("missing argument; try help");
			int? Num(int i) => parts.Length > i ? int.Parse(parts[i]) : null;
			try
			{
				switch (parts[0])
				{
					case "quit": return 0;
					case "help": Console.WriteLine(Help); continue;
					case "screen": break;
					case "tap": device.Tap(Arg(1), Num(2) ?? 0); break;
					case "type": device.Type(Arg(1), parts.Length > 2 ? parts[2] : ""); break;
					case "check": device.Check(Arg(1), Num(2) ?? 0); break;
					case "pick": device.Pick(Arg(1), int.Parse(Arg(2))); break;
					case "hold": device.Hold(Arg(1), Num(2)); break;
					case "menu": device.Menu(Arg(1)); break;
					case "button": device.Button(line.Substring(line.IndexOf(' ') + 1).Trim()); break;
					case "sign": device.Sign(Arg(1)); break;
					case "back": device.Back(); break;
					case "offline": device.Offline = Arg(1) == "on"; break;
					default: throw new DeviceException("unknown command " + parts[0] + "; try help");
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Console.Write(device.Screen());
		}
		return 0;
	}
}

// The stand-in device's host program: `dotnet run --project stubs/Device -- [--config FILE] [--data DIR]`
// boots the device (DeviceHost) and answers the commands read from standard input, one a line:
// dump, tap, longtap, drag, swipe, pinch, type, key (chords: ctrl+h), answer, install, uninstall, quit (see the README).
using StandIn;

string config = null, data = null;
for (int i = 0; i < args.Length; i++)
{
    if ((args[i] == "--config" || args[i] == "--data") && i + 1 < args.Length)
    {
        if (args[i] == "--config")
        {
            config = args[++i];
        }
        else
        {
            data = args[++i];
        }
    }
    else
    {
        Console.Error.WriteLine($"error: unknown argument '{args[i]}'; usage: Device [--config FILE] [--data DIR]");
        return 2;
    }
}
var host = new DeviceHost();
try
{
    Console.WriteLine(host.Boot(config, data));
}
catch (Exception e) when (e is IOException or UnauthorizedAccessException or System.Text.Json.JsonException)
{
    Console.WriteLine("error: the device does not boot: " + e.Message);
    return 1;
}
string line;
while (!host.Stopped && (line = Console.ReadLine()) != null)
{
    if (host.Execute(line) is string answer)
    {
        Console.WriteLine(answer);
    }
}
return 0;

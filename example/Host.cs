#:project ../src/TestPlugin/TestPlugin.csproj
// Does iikoFront's part: loads the plug-in by creating its EntryPoint, and unloads it by disposing it
// after Enter or the end of the input. What it prints is the host log.
var plugin = new Plugin.EntryPoint();
// At end of input ReadLine returns null at once, so Dispose follows immediately.
Console.ReadLine();
plugin.Dispose();

// Stand-in for iikoFront's Resto.Front.Api assembly, which only the host ships: the members the plug-in calls.
// PluginContext.Log is iikoFront's plug-in log; here each entry is one console line that starts with its level.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static readonly PluginLog Log = new PluginLog();
    }

    public sealed class PluginLog
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);

        public void Warn(string message) => Console.WriteLine("WARN " + message);

        public void Error(string message) => Console.WriteLine("ERROR " + message);

        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + " " + exception);
    }
}

namespace Resto.Front.Api.Attributes
{
    // iikoFront checks the licence module id itself; this stand-in adds no check.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Attributes.JetBrains
{
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}

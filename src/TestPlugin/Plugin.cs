/*
 * Writes the plug-in's start and stop messages, with its name and version, to PluginContext.Log.
 */
using System;
using System.Collections.Generic;
using Plugin;

namespace TestPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string version)
        {
            // The :l format writes the name and version without quotes. Log stays null until
            // PluginContext.Initialize has run.
            PluginContext.Log.Information("{PluginName:l} started, version {Version:l}", Consts.PluginName, version);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("{PluginName:l} stopping", Consts.PluginName);
        }
    }
}

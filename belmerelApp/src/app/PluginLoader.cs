/*
 * Loads each DLL in a folder, creates every public concrete type with a parameterless constructor
 * that is a logger or extender, and registers it with the matching manager; a bad file or type is
 * skipped without stopping the rest.
 */
using System;
using System.IO;
using System.Reflection;

namespace belmerel.app
{
    class PluginLoader
    {
        /// <summary>
        /// Creates every logger and extender of the DLLs in a folder and hands it to its manager;
        /// one that fails to load or to register is skipped.
        /// </summary>
        internal static void Load(string folder, LoggerManager loggerManager, ExtenderManager extenderManager)
        {
            // A missing folder means no plugins, not an error.
            if (!Directory.Exists(folder)) return;
            foreach (var file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    // Only public types are listed; a file that won't load or list its types is
                    // skipped whole.
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in types)
                {
                    // Interfaces count as abstract, so they are skipped here, as are types needing
                    // constructor arguments.
                    if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) continue;
                    try
                    {
                        if (typeof(IBelmerelLogger).IsAssignableFrom(type))
                        {
                            // A type implementing both interfaces is registered only as a logger,
                            // because the extender check sits in the else branch.
                            loggerManager.AddLogger((IBelmerelLogger)Activator.CreateInstance(type));
                        }
                        else if (typeof(IBelmerelExtender).IsAssignableFrom(type))
                        {
                            extenderManager.AddExtender((IBelmerelExtender)Activator.CreateInstance(type));
                        }
                    }
                    catch (Exception)
                    {
                        //扩展无法加载，跳过
                    }
                }
            }
        }
    }
}

// Stand-in for InstallUtil.exe of the .NET Framework (a host program): it runs the installers
// marked [RunInstaller(true)] in the assemblies named on its command line, giving each the install
// context with "assemblypath" (the assembly's full path), then commits, or rolls back on an error.
// Assemblies the installed one needs are found beside it. (Mono's installutil gives installers no
// context, so an installer that reads Context fails there.)
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

namespace InstallUtil
{
    static class Program
    {
        static int Main(string[] args)
        {
            foreach (string arg in args)
            {
                string path = Path.GetFullPath(arg);
                AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                {
                    string dll = Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(dll) ? Assembly.LoadFrom(dll) : null;
                };
                var context = new InstallContext();
                context.Parameters["assemblypath"] = path;

                var installers = new List<Installer>();
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    var attr = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (type.IsSubclassOf(typeof(Installer)) && attr != null && attr.RunInstaller)
                    {
                        var installer = (Installer)Activator.CreateInstance(type);
                        installer.Context = context;
                        installers.Add(installer);
                    }
                }

                var states = new List<IDictionary>();
                try
                {
                    foreach (Installer installer in installers)
                    {
                        states.Add(new Hashtable());
                        installer.Install(states[states.Count - 1]);
                    }
                }
                catch (Exception exc)
                {
                    Console.Error.WriteLine("Install of {0} failed, rolling back: {1}", path, exc.Message);
                    for (int i = states.Count - 1; i >= 0; i--)
                        installers[i].Rollback(states[i]);
                    return 1;
                }
                for (int i = 0; i < installers.Count; i++)
                    installers[i].Commit(states[i]);
                Console.WriteLine("Installed {0}", path);
            }
            return 0;
        }
    }
}

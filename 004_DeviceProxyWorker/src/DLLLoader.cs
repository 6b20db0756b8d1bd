using System;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Diagnostics;

namespace DeviceProxyWorker
{
    /// <summary>
    /// Loads a C# DLL using the current directory of a loaded DLL.
    /// Automatically finds paths from loaded assemblies from memory or referenced DLL files.
    /// </summary>
    public class DLLLoader : IDisposable
    {
        /// <summary>
        /// Directory of the last loaded DLL; dependencies of every loaded plugin are looked up
        /// there.
        /// </summary>
        private string _loadPath;

        public DLLLoader()
        {
            // Hooks the domain-wide resolve event for the loader's lifetime; Dispose must be
            // called to unhook it.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Loaded assemblies list of assembly references - if it matches, it's already loaded, so we can reference it in memory.
            var ret = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.FullName == args.Name).FirstOrDefault();
            if (ret != null)
            {
                return ret;
            }

            // Otherwise load the requested assembly from the load path.
            AssemblyName assemblyName = new AssemblyName(args.Name);
            string assemblyDLLName = assemblyName.Name + ".dll";
            Trace.WriteLine("Assembly request: " + assemblyDLLName);

            // If the name contains .resources and the .dll of it starts with neutral, that means it falls under a separate class, so leave it alone.
            if (assemblyDLLName.Contains(".resources"))
                if (!args.Name.Contains("Culture=neutral"))
                    return null;
            // Returns null if no DLL has been loaded yet, since the load path is null, or if the file is
            // absent from that directory.
            if (_loadPath == null)
                return null;
            string assemblyPath = Path.Combine(_loadPath, assemblyDLLName);
            if (!File.Exists(assemblyPath))
                return null;
            return Assembly.LoadFile(assemblyPath);
        }

        /// <summary>
        /// Loads an assembly from DLL file.
        /// </summary>
        /// <param name="file">Full path to DLL file.</param>
        /// <returns>Assembly of the file.</returns>
        public Assembly LoadAssembly(string file)
        {
            // Must be set before loading so dependencies requested during the load resolve from
            // the same directory.
            _loadPath = Path.GetDirectoryName(file);
            return Assembly.LoadFile(file);
        }

        /// <summary>
        /// Loads a type from a DLL file
        /// </summary>
        /// <param name="file">Full path to DLL file.</param>
        /// <param name="type">Namespace + class name of the DLL</param>
        /// <returns>Created object of the assembly type</returns>
        public object LoadFromDLL(string file, string type)
        {
            WorkerTrace.Log("Attempting to load: " + file + " " + type + " -[" + Environment.MachineName + "]");

            WorkerTrace.Log("Setting Load Path: " + file + " -[" + Environment.MachineName + "]");
            Assembly assembly = LoadAssembly(file);

            WorkerTrace.Log(String.Format("Loaded Assembly: {0} -[{1}]", assembly.FullName, Environment.MachineName));

            // The type name is matched ignoring case; null is returned if the type is not found.
            return assembly.CreateInstance(type, true);
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }
    }
}

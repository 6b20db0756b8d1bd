/*
 * Loads an assembly from a file and, while subscribed to the app domain's AssemblyResolve event,
 * supplies that assembly's unresolved dependencies first from already loaded assemblies, then from
 * the folder of the file last passed to LoadAssembly. Construct, call LoadAssembly, then Dispose
 * to detach the handler.
 */
using System;
using System.Linq;

using System.Reflection;
using System.IO;

namespace DeviceAPITestHarness
{
    public class DLLLoader : IDisposable
    {
        public DLLLoader()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // An exact FullName match, version and culture included, reuses an assembly already in
            // the domain instead of loading a second copy.
            Assembly ret = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.FullName == args.Name).FirstOrDefault();
            if (ret != null)
            {
                return ret;
            }

            //prepare to load:
            AssemblyName an = new AssemblyName(args.Name);
            string file = an.Name + ".dll";

            //culture specific resource files are requested
            //that we don't have, so we return null
            if (file.Contains(".resources") && !args.Name.Contains("Culture=neutral"))
            {
                return null;
            }

            //...otherwise load from the same folder we did:
            if (_loadPath == null)
                return null;
            string assemblyPath = Path.Combine(_loadPath, file);
            if (!File.Exists(assemblyPath))
                return null;
            return Assembly.LoadFile(assemblyPath);
        }

        private string _loadPath;
        public Assembly LoadAssembly(string file)
        {
            // Set before loading so that dependencies resolved during or after the load are looked
            // for beside this file.
            _loadPath = Path.GetDirectoryName(file);
            return Assembly.LoadFile(file);
        }       

        public Type[] GetTypes(Assembly ass)
        {
            return ass.GetTypes();

        }

        public void Dispose()
        {   
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;            
        }
    }
}

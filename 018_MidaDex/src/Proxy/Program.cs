using System.ServiceProcess;

namespace MidaDex.Proxy
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new RalroRo() 
			};
            // Blocks until the Windows service control manager stops the hosted service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}

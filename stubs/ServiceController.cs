// Stand-in for System.ServiceProcess.ServiceController, the Windows service manager, which Mono
// does not implement. It holds only the members the library calls and lists the services
// installed on this machine: the init scripts in /etc/init.d, each file's name a service's name.
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    internal class ServiceController
    {
        private const string InitDirectory = "/etc/init.d";

        private ServiceController(string serviceName)
        {
            ServiceName = serviceName;
        }

        public string ServiceName { get; }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(InitDirectory))
                return new ServiceController[0];

            return Directory.GetFiles(InitDirectory)
                .Select(f => new ServiceController(Path.GetFileName(f)))
                .ToArray();
        }
    }
}

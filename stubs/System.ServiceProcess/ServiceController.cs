/*
 * Stand-in for the Windows service manager (System.ServiceProcess), which Mono does not have.
 * GetServices reads the service list from a text file, one service a line: its name, then its
 * status (a ServiceControllerStatus name), e.g. "MSSQL$SQLEXPRESS Running". The file is the one
 * named by the CREA_SERVICES_FILE environment variable, else services.txt beside this assembly.
 */
using System;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            string path = Environment.GetEnvironmentVariable("CREA_SERVICES_FILE")
                ?? Path.Combine(Path.GetDirectoryName(typeof(ServiceController).Assembly.Location), "services.txt");
            return File.ReadAllLines(path)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(parts => parts.Length > 0)
                .Select(parts => new ServiceController
                {
                    ServiceName = parts[0],
                    Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), parts[1])
                })
                .ToArray();
        }
    }
}

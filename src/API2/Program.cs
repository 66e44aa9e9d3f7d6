using System;
using System.ServiceModel.Web;
using System.Threading;

namespace AuditTrailServiceAPI
{
    class Program
    {
        private const string address = "http://localhost:8080/";

        static void Main(string[] args)
        {
            Start();
            Console.WriteLine("AuditTrail service listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }

        // Carrega as credenciais salvas e abre o serviço REST
        internal static WebServiceHost Start()
        {
            string[] credentials = SecureStorage.Load();
            if (credentials != null)
            {
                AuditTrailAPI.RestService.databaseUser = credentials[0];
                AuditTrailAPI.RestService.databasePassword = credentials[1];
            }
            WebServiceHost host = new WebServiceHost(typeof(AuditTrailAPI.RestService), new Uri(address));
            host.Open();
            return host;
        }
    }
}

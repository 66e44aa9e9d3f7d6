using System;
using System.IO;
using System.ServiceModel.Web;
using System.Threading;
using Newtonsoft.Json;

namespace AuditTrailServiceAPI
{
    class Program
    {
        private const string address = "http://localhost:8080/";

        private static Timer autoBackupTimer;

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
            autoBackupTimer = new Timer(state => RunAutoBackup(), null, TimeSpan.Zero, TimeSpan.FromHours(1));
            return host;
        }

        // Faz o backup configurado por ConfigureAutoBackup quando o intervalo de dias já passou
        internal static void RunAutoBackup()
        {
            try
            {
                string statePath = @"C:\ProgramData\CALSAVEX_AuditTrail\autobackup.json";
                if (!File.Exists(statePath))
                {
                    return;
                }
                AutoBackupState autoBackupState = JsonConvert.DeserializeObject<AutoBackupState>(File.ReadAllText(statePath));
                long timestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
                if (!autoBackupState.Enabled || timestamp - autoBackupState.LastBackupTimestamp < autoBackupState.DaysInterval * 86400L)
                {
                    return;
                }
                AuditTrailAPI.FilePath backupPath = new AuditTrailAPI.FilePath { path = Path.Combine(autoBackupState.Path, $"backup_{timestamp}.sql") };
                if (new AuditTrailAPI.RestService().ExportDatabase(backupPath))
                {
                    autoBackupState.LastBackupTimestamp = timestamp;
                    File.WriteAllText(statePath, JsonConvert.SerializeObject(autoBackupState));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Automatic backup failed: " + ex.Message);
            }
        }
    }
}

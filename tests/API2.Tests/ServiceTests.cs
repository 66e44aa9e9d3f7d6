using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel.Web;
using System.Text;
using AuditTrailServiceAPI;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace API2.Tests
{
    // Starts the service as Program does, once for all the tests, against the MariaDB of scripts/mariadb.sh
    public class Service : IDisposable
    {
        // "audit" encrypted as the README shows: AES-256-CBC with the service's all-zero key and IV
        public const string EncryptedAudit = "C79YZCwjgBsj9qRyMIJJYA==";
        public static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://localhost:8080/") };
        public const string AutoBackupStatePath = @"C:\ProgramData\CALSAVEX_AuditTrail\autobackup.json";
        public WebServiceHost Host;

        public Service()
        {
            // No automatic backup left from an earlier run: the one at start would race with the tests
            File.Delete(AutoBackupStatePath);
            Host = Program.Start();
            ServiceTests.Post("InitDatabase", new { user = EncryptedAudit, password = EncryptedAudit });
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    public class ServiceTests : IClassFixture<Service>
    {
        private readonly Service service;

        public ServiceTests(Service service)
        {
            this.service = service;
            Sql("127.0.0.1", "DELETE FROM AuditTrail.Logs; UPDATE AuditTrail.EnabledLogs SET monitoringStart = 1;");
        }

        public static HttpResponseMessage Post(string operation, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return Service.Client.PostAsync(operation, content).Result;
        }

        private static HttpResponseMessage Get(string query)
        {
            return Service.Client.GetAsync(query).Result;
        }

        private static JToken Read(HttpResponseMessage response)
        {
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }

        private static HttpResponseMessage Insert(int timestamp, int userID, int eventCode, string description)
        {
            return Post("InsertLog", new { timestamp, userID, loginName = "operator", windowsName = "WIN-01", system = "SCADA", eventCode, result = true, description });
        }

        private static string[] Descriptions(string query)
        {
            HttpResponseMessage response = Get("GetLogs?" + query);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Read(response).Select(log => (string)log["description"]).ToArray();
        }

        private static object Sql(string server, string text)
        {
            using (var conn = new MySqlConnection("server=" + server + ";user=audit;port=3309;password=audit;"))
            {
                conn.Open();
                using (var cmd = new MySqlCommand(text, conn))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        private static AutoBackupState ReadAutoBackupState()
        {
            return JsonConvert.DeserializeObject<AutoBackupState>(File.ReadAllText(Service.AutoBackupStatePath));
        }

        private static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), "audittrail-test-" + name);
        }

        [Fact]
        public void InitDatabase_CreatesTables_AndTheCredentialsOutliveARestart()
        {
            Sql("127.0.0.1", "DROP DATABASE AuditTrail;");

            HttpResponseMessage response = Post("InitDatabase", new { user = Service.EncryptedAudit, password = Service.EncryptedAudit });

            Assert.Equal("Database created!", (string)Read(response));
            Assert.Equal(2L, Convert.ToInt64(Sql("127.0.0.1", "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = 'AuditTrail' AND table_name IN ('Logs', 'EnabledLogs');")));
            Assert.Equal(7L, Convert.ToInt64(Sql("127.0.0.1", "SELECT monitoringStart + monitoringEnd + eventActivation + eventDeactivation + eventACK + communicationErrors + writingVariables FROM AuditTrail.EnabledLogs;")));

            service.Host.Close();
            AuditTrailAPI.RestService.databaseUser = "";
            AuditTrailAPI.RestService.databasePassword = "";
            service.Host = Program.Start();
            Assert.Equal(HttpStatusCode.OK, Insert(10, 1, 9, "after restart").StatusCode);
            Assert.Equal(new[] { "after restart" }, Descriptions(""));
        }

        [Fact]
        public void InsertLog_ThenGetLogs_FiltersByUserEventAndTime()
        {
            Assert.Equal("a", (string)Read(Insert(1000, 11, 20, "a"))["description"]);
            Insert(2000, 12, 21, "b");
            Insert(3000, 11, 21, "c");

            Assert.Equal(new[] { "c", "b", "a" }, Descriptions(""));
            Assert.Equal(new[] { "c" }, Descriptions("numLogs=1"));
            Assert.Equal(new[] { "c", "a" }, Descriptions("userID=11"));
            Assert.Equal(new[] { "c", "b" }, Descriptions("eventCode=21"));
            Assert.Equal(new[] { "c" }, Descriptions("userID=11&eventCode=21"));
            Assert.Equal(new[] { "b" }, Descriptions("startTime=1000&endTime=3000"));
            Assert.Equal(new[] { "c" }, Descriptions("startTime=1500&endTime=3500&userID=11"));
            Assert.Equal(new[] { "b" }, Descriptions("startTime=1500&endTime=3500&eventCode=21&userID=12"));

            HttpResponseMessage reversed = Get("GetLogs?startTime=3000&endTime=1000");
            Assert.Equal(HttpStatusCode.InternalServerError, reversed.StatusCode);
            Assert.Equal("Error Code 0x02", reversed.ReasonPhrase);
            Assert.Equal("Error Code 0x01", Get("GetLogs?startTime=-1&endTime=1000").ReasonPhrase);
        }

        [Fact]
        public void SetEnabledLogs_ThenGetEnabledLogs_AndInsertLogSkipsTheDisabledEvent()
        {
            var enabled = new { monitoringStart = false, monitoringEnd = true, eventActivation = true, eventDeactivation = true, eventACK = true, communicationErrors = true, writingVariables = true };
            Assert.Equal(HttpStatusCode.OK, Post("SetEnabledLogs", enabled).StatusCode);

            JToken read = Read(Get("GetEnabledLogs"));
            Assert.True(JToken.DeepEquals(JObject.FromObject(enabled), read));

            Assert.Equal(JTokenType.Null, Read(Insert(100, 1, 1, "monitoring start")).Type);
            Insert(200, 1, 2, "monitoring end");
            Assert.Equal(new[] { "monitoring end" }, Descriptions(""));
        }

        [Fact]
        public void CheckLog_MapsEventCodesOneToSevenToTheirFlags_AndRecordsTheRest()
        {
            string[] flags = { "monitoringStart", "monitoringEnd", "eventActivation", "eventDeactivation", "eventACK", "communicationErrors", "writingVariables" };
            for (int off = 0; off < flags.Length; off++)
            {
                var enabledLogs = new AuditTrailAPI.EnabledLogs();
                foreach (string flag in flags.Where((flag, i) => i != off))
                {
                    typeof(AuditTrailAPI.EnabledLogs).GetProperty(flag).SetValue(enabledLogs, true);
                }
                for (int eventCode = 0; eventCode <= 8; eventCode++)
                {
                    Assert.Equal(eventCode != off + 1, CheckLogPermission.CheckLog(eventCode, enabledLogs));
                }
            }
        }

        [Fact]
        public void ExportDatabase_WritesADumpWithTheLogs()
        {
            string dump = TempFile("export.sql");
            Insert(100, 1, 9, "exported row");

            Assert.True((bool)Read(Post("ExportDatabase", new { path = dump })));
            Assert.Contains("exported row", File.ReadAllText(dump));
        }

        [Fact]
        public void ImportDatabase_RestoresAGoodDump_AndRefusesOneWithoutTheTables()
        {
            string dump = TempFile("import.sql");
            Insert(100, 1, 9, "in the dump");
            Post("ExportDatabase", new { path = dump });
            Insert(200, 1, 9, "after the dump");

            Assert.True((bool)Read(Post("ImportDatabase", new { path = dump })));
            Assert.Equal(new[] { "in the dump" }, Descriptions(""));

            string invalid = TempFile("invalid.sql");
            File.WriteAllText(invalid, "CREATE TABLE `Other` (`id` INT);");
            HttpResponseMessage response = Post("ImportDatabase", new { path = invalid });
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("Invalid backup", response.ReasonPhrase);
            Assert.Equal(new[] { "in the dump" }, Descriptions(""));
        }

        [Fact]
        public void CopyDatabase_CopiesTheLogsToTheOtherServer()
        {
            // The other server's AuditTrail database, as its own service would have made it
            Sql("127.0.0.2", "CREATE DATABASE IF NOT EXISTS AuditTrail;");
            Insert(100, 1, 9, "copied row");

            Assert.Equal("Database copied successfully!", (string)Read(Post("CopyDatabase", new { ip = "127.0.0.2" })));
            Assert.Equal("copied row", Sql("127.0.0.2", "SELECT description FROM AuditTrail.Logs;"));
        }

        [Fact]
        public void ConfigureAutoBackup_WritesTheBackupState_ThatTheAutomaticBackupRunsOncePerInterval()
        {
            string folder = TempFile("autobackup");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            Insert(100, 1, 9, "backed up row");

            Assert.True((bool)Read(Post("ConfigureAutoBackup", new { days = 2, path = folder, enabled = true })));
            AutoBackupState state = ReadAutoBackupState();
            Assert.Equal(2, state.DaysInterval);
            Assert.Equal(folder, state.Path);
            Assert.Equal(0, state.LastBackupTimestamp);
            Assert.True(state.Enabled);

            Program.RunAutoBackup();
            string dump = Assert.Single(Directory.GetFiles(folder, "backup_*.sql"));
            Assert.Contains("backed up row", File.ReadAllText(dump));
            Assert.Equal("backup_" + ReadAutoBackupState().LastBackupTimestamp + ".sql", Path.GetFileName(dump));

            Insert(200, 1, 9, "row after the backup");
            Program.RunAutoBackup();
            Assert.DoesNotContain("row after the backup", File.ReadAllText(Assert.Single(Directory.GetFiles(folder))));
        }

        [Fact]
        public void AutomaticBackup_SkipsWhenDisabled_AndTriesAgainAfterAFailedExport()
        {
            string folder = TempFile("autobackup-disabled");
            Post("ConfigureAutoBackup", new { days = 0, path = folder, enabled = false });
            Program.RunAutoBackup();
            Assert.False(Directory.Exists(folder));

            // A folder inside a file: the export fails, the service goes on and the state stays to be tried again
            string file = TempFile("not-a-folder");
            File.WriteAllText(file, "");
            Post("ConfigureAutoBackup", new { days = 0, path = Path.Combine(file, "backups"), enabled = true });
            Program.RunAutoBackup();
            Assert.Equal(0, ReadAutoBackupState().LastBackupTimestamp);
            Assert.Equal(HttpStatusCode.OK, Get("GetEnabledLogs").StatusCode);
        }
    }
}

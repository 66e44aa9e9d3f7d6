using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net;
using System.Data;
using System.Security;
using System.IO;
using Newtonsoft.Json;

namespace AuditTrailServiceAPI
{
    public class AuditTrailAPI
    {
        public AuditTrailAPI()
        {
        }

        private static byte[] key = new byte[32];

        private static byte[] iv = new byte[16];

        
        [DataContract]
        public class DatabaseConfig
        {
            [DataMember]
            public string user { get; set; }
            [DataMember]
            public string password { get; set; }
        }
        [DataContract]
        public class FilePath
        {
            [DataMember]
            public string path { get; set; }
        }

        [DataContract]
        public class AutoBackupConfig
        {
            [DataMember]
            public int days {  get; set; }
            [DataMember]
            public string path { get; set; }
            [DataMember]
            public bool enabled { get; set; }
        }

        [DataContract]
        public class ServerParameters
        {
            [DataMember]
            public string ip { get; set; }
        }

        [DataContract]
        public class LogInfo
        {
            // Configuração das colunas
            [DataMember]
            public int timestamp { get; set; }
            [DataMember]
            public int userID { get; set; }
            [DataMember]
            public string loginName { get; set; }
            [DataMember]
            public string windowsName { get; set; }
            [DataMember]
            public string system { get; set; }
            [DataMember]
            public int eventCode { get; set; }
            [DataMember]
            public bool result { get; set; }
            [DataMember]
            public string description { get; set; }
        }

        [DataContract]
        public class EnabledLogs
        {
            [DataMember]
            public bool monitoringStart { get; set; }
            [DataMember]
            public bool monitoringEnd { get; set; }
            [DataMember]
            public bool eventActivation { get; set; }
            [DataMember]
            public bool eventDeactivation { get; set; }
            [DataMember]
            public bool eventACK { get; set; }
            [DataMember]
            public bool communicationErrors { get; set; }
            [DataMember]
            public bool writingVariables { get; set; }
        }

        public class RestService : LogsContract
        {
            internal static string databaseUser = "";
            internal static string databasePassword = "";

            private List<string> columnNames = new List<string>
                                    {
                                        "timestamp", "userID", "loginName", "windowsName", "eventCode", "result", "system", "description"
                                    };

            private List<string> columnConfigs = new List<string>
                                    {
                                        "INT(10) unsigned NOT NULL",
                                        "INT(5) unsigned NOT NULL",
                                        "VARCHAR(32) NOT NULL",
                                        "VARCHAR(32) NOT NULL",
                                        "SMALLINT(5) unsigned NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "VARCHAR(15) NOT NULL",
                                        "VARCHAR(5000) NOT NULL"
                                    };

            private List<string> columnNamesLogs = new List<string>
                                    {
                                        "monitoringStart", "monitoringEnd", "eventActivation", "eventDeactivation", "eventACK", "communicationErrors", "writingVariables"
                                    };

            private List<string> columnConfigsLogs = new List<string>
                                    {
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL",
                                        "BOOLEAN NOT NULL"
                                    };

            private bool HasRequiredTables(MySqlConnection conn)
            {
                string[] requiredTables = { "Logs", "EnabledLogs" };

                foreach (var table in requiredTables)
                {
                    using (MySqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            @"SELECT COUNT(*)
                            FROM information_schema.tables
                            WHERE table_schema = DATABASE()
                            AND table_name = @table;";
                        cmd.Parameters.AddWithValue("@table", table);

                        var result = Convert.ToInt32(cmd.ExecuteScalar());
                        if (result == 0)
                            return false;
                    }
                }
                return true;
            }

            public List<LogInfo> GetLogs(int userID, int startTime, int endTime, int eventCode, int numLogs)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";
                List<LogInfo> logs = new List<LogInfo>();

                // Solicita no máximo 1000 logs por requisição
                if (numLogs <= 0 || numLogs > 1000)
                {
                    numLogs = 1000;
                }

                // Verifica se existem erros nos parâmetros passados
                if (startTime < 0 || endTime < 0)
                {
                    string errorMessageStatusDescription = "Error Code 0x01";

                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = errorMessageStatusDescription;
                }
                else if (startTime > endTime)
                {
                    string errorMessageStatusDescription = "Error Code 0x02";

                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = errorMessageStatusDescription;
                }
                else
                {
                    try
                    {
                        using (MySqlConnection conn = new MySqlConnection(connStr))
                        {
                            using (MySqlCommand cmd = conn.CreateCommand())
                            {
                                conn.Open();
                                // Verifica os valores passados e procura os registros no bando de dados
                                if (userID == 0 && startTime == 0 && endTime == 0 && eventCode == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` ORDER BY timestamp DESC LIMIT 0, {0};", numLogs);
                                }
                                else if (startTime == 0 && endTime == 0 && eventCode == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` = '{1}' ORDER BY timestamp DESC LIMIT 0, {2};", columnNames[1], userID, numLogs);
                                }
                                else if (userID == 0 && startTime == 0 && endTime == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` = '{1}' ORDER BY timestamp DESC LIMIT 0, {2};", columnNames[4], eventCode, numLogs);
                                }
                                else if (startTime == 0 && endTime == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` = '{1}' AND `{2}` = '{3}' ORDER BY timestamp DESC LIMIT 0, {4};",
                                                                    columnNames[1], userID,
                                                                    columnNames[4], eventCode, numLogs);
                                }
                                else if (userID == 0 && eventCode == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` > '{1}' AND `{2}` < '{3}' ORDER BY timestamp DESC LIMIT 0, {4};",
                                                                    columnNames[0], startTime, columnNames[0], endTime, numLogs);
                                }
                                else if (eventCode == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` > '{1}' AND `{2}` < '{3}' AND `{4}` = '{5}' ORDER BY timestamp DESC LIMIT 0, {6};",
                                                                    columnNames[0], startTime, columnNames[0], endTime, columnNames[1], userID, numLogs);
                                }
                                else if (userID == 0)
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` > '{1}' AND `{2}` < '{3}' AND `{4}` = '{5}' ORDER BY timestamp DESC LIMIT 0, {6};",
                                                                    columnNames[0], startTime, columnNames[0], endTime, columnNames[4], eventCode, numLogs);
                                }
                                else
                                {
                                    cmd.CommandText = string.Format("SELECT * FROM `Logs` WHERE `{0}` > '{1}' AND `{2}` < '{3}' AND `{4}` = '{5}' AND `{6}` = '{7}' ORDER BY timestamp DESC LIMIT 0, {8};",
                                                                    columnNames[0], startTime, columnNames[0], endTime, columnNames[1], userID, columnNames[4], eventCode, numLogs);
                                }
                                

                                
                                MySqlDataReader rdr = cmd.ExecuteReader();

                                // Itera pelas linhas da pesquisa e retorna
                                while (rdr.Read())
                                {
                                    LogInfo log = new LogInfo();

                                    log.timestamp = rdr.GetInt32(0);
                                    log.userID = rdr.GetInt32(1);
                                    log.loginName = rdr.GetString(2);
                                    log.windowsName = rdr.GetString(3);
                                    log.eventCode = rdr.GetInt32(4);
                                    log.result = rdr.GetBoolean(5);
                                    log.system = rdr.GetString(6);
                                    log.description = rdr.GetString(7);

                                    logs.Add(log);
                                }
                            }
                            conn.Close();
                        }
                    }
                    catch (MySqlException ex)
                    {
                        OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                        ctx.StatusCode = HttpStatusCode.InternalServerError;
                        ctx.StatusDescription = ex.Message;
                    }
                }
                return logs;
            }

            public EnabledLogs GetEnabledLogs()
            {
                EnabledLogs enabledLogs = new EnabledLogs();
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";

                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {
                            conn.Open();
                            cmd.CommandText = "SELECT * FROM `EnabledLogs` LIMIT 1;";

                            MySqlDataReader rdr = cmd.ExecuteReader();
                            while (rdr.Read())
                            {
                                enabledLogs.monitoringStart = rdr.GetBoolean(0);
                                enabledLogs.monitoringEnd = rdr.GetBoolean(1);
                                enabledLogs.eventActivation = rdr.GetBoolean(2);
                                enabledLogs.eventDeactivation = rdr.GetBoolean(3);
                                enabledLogs.eventACK = rdr.GetBoolean(4);
                                enabledLogs.communicationErrors = rdr.GetBoolean(5);
                                enabledLogs.writingVariables = rdr.GetBoolean(6);
                            }
                        }
                        conn.Close();
                    }
                }
                catch (MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                }
                return enabledLogs;
            }

            public LogInfo InsertLog(LogInfo logInfo)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";
                LogInfo logInfoReturn = null;

                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {
                            conn.Open();

                            EnabledLogs enabledLogs = new EnabledLogs();

                            cmd.CommandText = "SELECT * FROM `EnabledLogs` LIMIT 1;";

                            MySqlDataReader readLog = cmd.ExecuteReader();
                            while (readLog.Read())
                            {
                                enabledLogs.monitoringStart = readLog.GetBoolean(0);
                                enabledLogs.monitoringEnd = readLog.GetBoolean(1);
                                enabledLogs.eventActivation = readLog.GetBoolean(2);
                                enabledLogs.eventDeactivation = readLog.GetBoolean(3);
                                enabledLogs.eventACK = readLog.GetBoolean(4);
                                enabledLogs.communicationErrors = readLog.GetBoolean(5);
                                enabledLogs.writingVariables = readLog.GetBoolean(6);
                            }
                            readLog.Close();

                            if (CheckLogPermission.CheckLog(logInfo.eventCode, enabledLogs))
                            {
                                cmd.CommandText = "INSERT INTO Logs VALUES(@timestamp, @userID, @loginName, @windowsName, @eventCode, @result, @system, @description)";
                                cmd.Parameters.AddWithValue("@timestamp", logInfo.timestamp);
                                cmd.Parameters.AddWithValue("@userID", logInfo.userID);
                                cmd.Parameters.AddWithValue("@loginName", logInfo.loginName ?? "");
                                cmd.Parameters.AddWithValue("@windowsName", logInfo.windowsName ?? "");
                                cmd.Parameters.AddWithValue("@eventCode", logInfo.eventCode);
                                cmd.Parameters.AddWithValue("@result", logInfo.result ? 1 : 0);
                                cmd.Parameters.AddWithValue("@system", logInfo.system ?? "");
                                cmd.Parameters.AddWithValue("@description", logInfo.description ?? "");

                                cmd.ExecuteNonQuery();
                                logInfoReturn = logInfo;
                            }
                        }
                        conn.Close();
                    }
                }
                catch (MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                }

                return logInfoReturn;
            }

            public EnabledLogs SetEnabledLogs(EnabledLogs enabledLogs)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";
                EnabledLogs enabledLogsResponse = null;

                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {
                            conn.Open();

                            cmd.CommandText = string.Format("UPDATE EnabledLogs SET\r\n                                                   `{0}` = '{1}',\r\n                                                   `{2}` = '{3}',\r\n                                                   `{4}` = '{5}',\r\n                                                   `{6}` = '{7}',\r\n                                                   `{8}` = '{9}',\r\n                                                   `{10}` = '{11}',\r\n                                                   `{12}` = '{13}'\r\n                                                   ",
                                                            columnNamesLogs[0], enabledLogs.monitoringStart ? 1 : 0,
                                                            columnNamesLogs[1], enabledLogs.monitoringEnd ? 1 : 0,
                                                            columnNamesLogs[2], enabledLogs.eventActivation ? 1 : 0,
                                                            columnNamesLogs[3], enabledLogs.eventDeactivation ? 1 : 0,
                                                            columnNamesLogs[4], enabledLogs.eventACK ? 1 : 0,
                                                            columnNamesLogs[5], enabledLogs.communicationErrors ? 1 : 0,
                                                            columnNamesLogs[6], enabledLogs.writingVariables ? 1 : 0);

                            cmd.ExecuteNonQuery();
                            enabledLogsResponse = enabledLogs;
                        }
                        conn.Close();
                    }
                }
                catch (MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                }

                return enabledLogsResponse;
            }

            public string CopyDatabase(ServerParameters serverParameters)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";
                
                var currentTime = DateTimeOffset.Now;
                var timestamp = currentTime.ToUnixTimeSeconds();

                string path = AppDomain.CurrentDomain.BaseDirectory;

                string backupFilePath = path + @"\backup.sql";
                string exportFilePath = $@"{path}\backup_{timestamp}.sql";

                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = new MySqlCommand())
                        {
                            using (MySqlBackup mb = new MySqlBackup(cmd))
                            {
                                cmd.Connection = conn;
                                conn.Open();
                                mb.ExportToFile(backupFilePath);
                                conn.Close();
                            }
                        }
                    }
                    using (MySqlConnection conn = new MySqlConnection("server=" + serverParameters.ip + ";user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;"))
                    {
                        using (MySqlCommand cmd = new MySqlCommand())
                        {
                            using (MySqlBackup mb = new MySqlBackup(cmd))
                            {
                                cmd.Connection = conn;
                                conn.Open();
                                mb.ExportToFile(exportFilePath);
                                mb.ImportFromFile(backupFilePath);
                                conn.Close();
                            }
                        }
                    }
                }
                catch (MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                    return ex.Message;
                }
                return "Database copied successfully!";
            }

            public bool ExportDatabase(FilePath path)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";

                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = new MySqlCommand())
                        {
                            using (MySqlBackup mb = new MySqlBackup(cmd))
                            {
                                cmd.Connection = conn;
                                conn.Open();
                                mb.ExportToFile(path.path);
                                conn.Close();
                            }
                        }
                    }
                }
                catch(MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                    return false;
                }
                return true;
            }

            public bool ImportDatabase(FilePath path)
            {
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";database=AuditTrail;";

                var currentTime = DateTimeOffset.Now;
                var timestamp = currentTime.ToUnixTimeSeconds();

                string dir = AppDomain.CurrentDomain.BaseDirectory;
                string backupFilePath = $@"{dir}\backup_{timestamp}.sql";
                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        using (MySqlCommand cmd = new MySqlCommand())
                        {
                            using (MySqlBackup mb = new MySqlBackup(cmd))
                            {
                                cmd.Connection = conn;

                                conn.Open();

                                mb.ExportToFile(backupFilePath);

                                cmd.CommandText = "DROP DATABASE IF EXISTS `AuditTrail`;";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "CREATE DATABASE `AuditTrail`;";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "USE `AuditTrail`;";
                                cmd.ExecuteNonQuery();

                                mb.ImportFromFile(path.path);
                                if (!HasRequiredTables(conn))
                                {
                                    // O banco importado é inválido: restaura o backup anterior
                                    cmd.CommandText = "DROP DATABASE `AuditTrail`;";
                                    cmd.ExecuteNonQuery();

                                    cmd.CommandText = "CREATE DATABASE `AuditTrail`;";
                                    cmd.ExecuteNonQuery();

                                    cmd.CommandText = "USE `AuditTrail`;";
                                    cmd.ExecuteNonQuery();

                                    mb.ImportFromFile(backupFilePath);

                                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                                    ctx.StatusCode = HttpStatusCode.BadRequest;
                                    ctx.StatusDescription = "Invalid backup";
                                    return false;
                                }

                                conn.Close();
                            }
                        }
                    }
                }
                catch (MySqlException ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                    return false;
                }
                return true;
            }

            public bool ConfigureAutoBackup(AutoBackupConfig backupConfig)
            {
                try
                {
                    AutoBackupState autoBackupState = new AutoBackupState
                    {
                        DaysInterval = backupConfig.days,
                        Path = backupConfig.path,
                        LastBackupTimestamp = 0,
                        Enabled = backupConfig.enabled

                    };
                    Directory.CreateDirectory(@"C:\ProgramData\CALSAVEX_AuditTrail");

                    File.WriteAllText(@"C:\ProgramData\CALSAVEX_AuditTrail\autobackup.json", JsonConvert.SerializeObject(autoBackupState));
                    
                    return true;
                }
                catch (Exception ex)
                {
                    OutgoingWebResponseContext ctx = WebOperationContext.Current.OutgoingResponse;
                    ctx.StatusCode = HttpStatusCode.InternalServerError;
                    ctx.StatusDescription = ex.Message;
                    return false;
                }

            }   

            public string InitDatabase(DatabaseConfig databaseConfig)
            {
                databaseUser = AesEncryption.Decrypt(Convert.FromBase64String(databaseConfig.user), key, iv);
                databasePassword = AesEncryption.Decrypt(Convert.FromBase64String(databaseConfig.password), key, iv);
                SecureStorage.Save(databaseUser, databasePassword);
                string connStr = "server=localhost;user=" + databaseUser + ";port=3309;password=" + databasePassword + ";";
                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        conn.Open();
                        // Cria um novo banco de dados "AuditTrail" caso ele não exista
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "CREATE DATABASE IF NOT EXISTS `AuditTrail`;";
                            cmd.ExecuteNonQuery();
                        }
                        // Seleciona o banco de dados "AuditTrail"
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = "use `AuditTrail`";
                            cmd.ExecuteNonQuery();
                        }
                        // Cria uma nova tabela de logs "Logs" caso ela não exista
                        using (MySqlCommand cmd = conn.CreateCommand())
                        {

                            cmd.CommandText = "CREATE TABLE IF NOT EXISTS `Logs` (\r\n" +
                                        $"`{columnNames[0]}` {columnConfigs[0]},\r\n" +
                                        $"`{columnNames[1]}` {columnConfigs[1]},\r\n" +
                                        $"`{columnNames[2]}` {columnConfigs[2]},\r\n" +
                                        $"`{columnNames[3]}` {columnConfigs[3]},\r\n" +
                                        $"`{columnNames[4]}` {columnConfigs[4]},\r\n" +
                                        $"`{columnNames[5]}` {columnConfigs[5]},\r\n" +
                                        $"`{columnNames[6]}` {columnConfigs[6]},\r\n" +
                                        $"`{columnNames[7]}` {columnConfigs[7]}\r\n" +
                                        ")";

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = @"SELECT CHARACTER_MAXIMUM_LENGTH
							FROM information_schema.columns 
							WHERE table_schema = DATABASE() 
							AND table_name = 'Logs' 
							AND column_name = 'loginName' 
							LIMIT 1;";
                            var currentLengthObj = cmd.ExecuteScalar();
                            if (currentLengthObj != null && currentLengthObj != DBNull.Value && Convert.ToInt64(currentLengthObj) < 32)
                            {
                                cmd.CommandText = "ALTER TABLE `Logs` MODIFY COLUMN `loginName` VARCHAR(32) NOT NULL;";
                                cmd.ExecuteNonQuery();
                            }

                            cmd.CommandText = "CREATE TABLE IF NOT EXISTS `EnabledLogs` (\r\n" +
                                        $"`{columnNamesLogs[0]}` {columnConfigsLogs[0]},\r\n" +
                                        $"`{columnNamesLogs[1]}` {columnConfigsLogs[1]},\r\n" +
                                        $"`{columnNamesLogs[2]}` {columnConfigsLogs[2]},\r\n" +
                                        $"`{columnNamesLogs[3]}` {columnConfigsLogs[3]},\r\n" +
                                        $"`{columnNamesLogs[4]}` {columnConfigsLogs[4]},\r\n" +
                                        $"`{columnNamesLogs[5]}` {columnConfigsLogs[5]},\r\n" +
                                        $"`{columnNamesLogs[6]}` {columnConfigsLogs[6]}\r\n" +
                                        ")";

                            cmd.ExecuteNonQuery();

                            cmd.CommandText = $"INSERT INTO EnabledLogs(\r\n" +
                                        $"                                        {columnNamesLogs[0]}, \r\n" +
                                        $"                                        {columnNamesLogs[1]}, \r\n" +
                                        $"                                        {columnNamesLogs[2]},\r\n" +
                                        $"                                        {columnNamesLogs[3]}, \r\n" +
                                        $"                                        {columnNamesLogs[4]}, \r\n" +
                                        $"                                        {columnNamesLogs[5]},\r\n" +
                                        $"                                        {columnNamesLogs[6]}\r\n" +
                                        $"                                    )\r\n" +
                                        $"                                    SELECT 1,1,1,1,1,1,1\r\n" +
                                        $"                                    WHERE NOT EXISTS (SELECT 1 FROM EnabledLogs);\r\n" +
                                        $"                            ";

                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                        return "Database created!";
                    }
                }
                catch (MySqlException ex)
                {
                    return ex.Message;
                }
            }
        }

        [ServiceContract]
        public interface LogsContract
        {
            [OperationContract]
            [WebGet(ResponseFormat = WebMessageFormat.Json)]
            List<LogInfo> GetLogs(int userID, int startTime, int endTime, int eventCode, int numLogs);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            LogInfo InsertLog(LogInfo logInfo);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            string CopyDatabase(ServerParameters serverParameters);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            string InitDatabase(DatabaseConfig databaseConfig);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            EnabledLogs SetEnabledLogs(EnabledLogs enabledLogs);

            [OperationContract]
            [WebGet(ResponseFormat = WebMessageFormat.Json)]
            EnabledLogs GetEnabledLogs();

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            bool ExportDatabase(FilePath path);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            bool ImportDatabase(FilePath path);

            [OperationContract]
            [WebInvoke(Method = "POST",
                    ResponseFormat = WebMessageFormat.Json,
                    RequestFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare)]
            bool ConfigureAutoBackup(AutoBackupConfig backupConfig);
        }
    }
}

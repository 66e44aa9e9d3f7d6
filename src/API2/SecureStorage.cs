using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace AuditTrailServiceAPI
{
    public static class SecureStorage
    {
        private const string credentialsPath = @"C:\ProgramData\CALSAVEX_AuditTrail\credentials.dat";

        // Guarda o usuário e a senha do banco de dados protegidos pela máquina
        public static void Save(string user, string password)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new[] { user, password }));
            Directory.CreateDirectory(@"C:\ProgramData\CALSAVEX_AuditTrail");
            File.WriteAllBytes(credentialsPath, ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine));
        }

        // Retorna { usuário, senha } salvos, ou null caso ainda não existam
        public static string[] Load()
        {
            if (!File.Exists(credentialsPath))
            {
                return null;
            }
            byte[] data = ProtectedData.Unprotect(File.ReadAllBytes(credentialsPath), null, DataProtectionScope.LocalMachine);
            return JsonConvert.DeserializeObject<string[]>(Encoding.UTF8.GetString(data));
        }
    }
}

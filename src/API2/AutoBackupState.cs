namespace AuditTrailServiceAPI
{
    public class AutoBackupState
    {
        public int DaysInterval { get; set; }
        public string Path { get; set; }
        public long LastBackupTimestamp { get; set; }
        public bool Enabled { get; set; }
    }
}

namespace AuditTrailServiceAPI
{
    public static class CheckLogPermission
    {
        // Os códigos de evento 1 a 7 seguem as colunas de EnabledLogs; os demais são sempre registrados
        public static bool CheckLog(int eventCode, AuditTrailAPI.EnabledLogs enabledLogs)
        {
            switch (eventCode)
            {
                case 1: return enabledLogs.monitoringStart;
                case 2: return enabledLogs.monitoringEnd;
                case 3: return enabledLogs.eventActivation;
                case 4: return enabledLogs.eventDeactivation;
                case 5: return enabledLogs.eventACK;
                case 6: return enabledLogs.communicationErrors;
                case 7: return enabledLogs.writingVariables;
                default: return true;
            }
        }
    }
}

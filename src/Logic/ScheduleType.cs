/*
 * Repeat kinds that AlarmRepository maps to daily, weekly and logon task triggers; Daily is the
 * default.
 */
namespace TelmeRel.Logic
{
    public enum ScheduleType
    {
        Daily,
        Weekly,
        Login
    }
}

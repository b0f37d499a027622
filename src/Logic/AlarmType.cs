/*
 * Two alarm kinds; Alarm is value 0 and so the default of an unset field.
 */
namespace TelmeRel.Logic
{
    public enum AlarmType
    {
        Alarm,
        Countdown
    }
}

namespace OccupationMonitorLib.Enums
{
    /// <summary>
    /// How GetStatsImg groups the occupation: by hour of day, day of week or month.
    /// </summary>
    public enum StatFormat
    {
        HoursDay,
        WeekDays,
        Months
    }
}

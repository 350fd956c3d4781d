namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    #region Enum

    public enum DateIntervalEnum
    {
        /// <summary>
        /// Values follow declaration order, not unit size, so comparing members does not rank
        /// intervals.
        /// </summary>
        Years, Days, Hours,
        Minutes, Months, Seconds, Weeks,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Day = Days,
        Hour = Hours,
        Minute = Minutes,
        Minutos = Minutes,
        Month = Months,
        Second = Seconds,
        Week = Weeks,
        Year = Years,
        minutes = Minutes,
        seconds = Seconds,
    }

    #endregion
}

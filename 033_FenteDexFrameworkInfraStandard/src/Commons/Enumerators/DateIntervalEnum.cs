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
    }

    #endregion
}

namespace FenteDex.Admin.FrameworkAdmin.UI
{
    /// <summary>
    /// The button of the edit bar that raised an EditBarEventArgs. No caller names a member yet.
    /// </summary>
    public enum TsEditBarButtons
    {
    }
}

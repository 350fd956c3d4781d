using System;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.FrameworkAdmin.Library.ErrorManager
{
    /// <summary>
    /// Shows an exception to the user in the information dialog (the message of the exception and of
    /// each inner one, then the stack trace).
    /// </summary>
    public class ErrorManager : IDisposable
    {
        private readonly Exception _exception;

        public ErrorManager(Exception exception) => _exception = exception;

        public static string GetFullErrorMessage(Exception exception) => exception.FullMessage();

        public void ShowError()
        {
            using (var dialog = new InformationManager(_exception.FullMessage(true)))
                dialog.ShowError();
        }

        public void Dispose() { }
    }
}

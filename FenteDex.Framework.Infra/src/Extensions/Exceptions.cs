/*
 * Formats exceptions as text for diagnostics: FullMessage walks the InnerException chain,
 * FullError prefixes that with the method, line and column of the top stack frame, and
 * FullMessageEfValidate appends Entity Framework validation errors in Portuguese.
 */
using System;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Text;

namespace FenteDex.Framework.Infra.Extensions
{
  public static class Exceptions
  {
    public static String FullError(this Exception value)
    {
      StackTrace st = new StackTrace(value, true);

      // Frame 0 is the method the exception was thrown from; line and column read 0 when no debug
      // symbols are loaded.
      StackFrame sf = st.GetFrame(0);

      return $"Class: {sf.GetMethod().ReflectedType.FullName} [{sf.GetMethod().Name}] (L: {sf.GetFileLineNumber()} C:{sf.GetFileColumnNumber()}):\n{FullMessage(value)}";
    }

    /// <summary>
    /// Full text of an exception for a log: FullError (where it was thrown, then every message).
    /// </summary>
    public static String FullTextException(this Exception value) => FullError(value);

    public static String FullMessage(this Exception value)
    {
      Exception e = value;
      StringBuilder SB = new StringBuilder();

      SB.AppendLine(e.Message);
      // Messages run outermost first, one per line, down to the innermost exception.
      while (e.InnerException != null)
      {
        e = e.InnerException;
        SB.AppendLine(e.Message);
      }

      return SB.ToString();
    }

    public static String FullMessageEfValidate(this DbEntityValidationException value)
    {
      StringBuilder validationMessages = new StringBuilder();

      foreach (var result in value.EntityValidationErrors)
      {
        validationMessages.AppendFormat(@"A entidade do tipo ""{0}"" status ""{1}"" possui os seguintes erros de validação:", result.Entry.Entity.GetType().Name, result.Entry.State);
        foreach (var error in result.ValidationErrors)
        {
          // AppendFormat adds no line break, so each entity's header and its property errors run
          // together on one line.
          validationMessages.AppendFormat(@"- Propriedade: ""{0}"", Campo: ""{1}""", error.PropertyName, error.ErrorMessage);
        }
      }

      return $"{value.FullMessage()}\n{validationMessages}";
    }
  }
}

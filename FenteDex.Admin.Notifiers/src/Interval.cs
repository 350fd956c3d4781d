/*
 * Holds a named time span with start and end moments.
 */
using System;

namespace FenteDex.Admin.Notifiers
{
   public class Interval
   {
      public DateTime Start { get; set; }
      public DateTime End { get; set; }
      public string Name { get; set; }
   }
}

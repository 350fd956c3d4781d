/*
 * Plain data holder for a named span between a start and end time.
 */
using System;

namespace FenteDex.Admin.Services
{
    public class Interval
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Extension methods that turn any value into JSON text and back through Newtonsoft.Json. When that
 * fails they return an empty string or a default value instead of throwing.
 */
using Newtonsoft.Json;
using System;

namespace FenteDex.Framework.InfraStandard.Commons.Converters
{
    public static class Json
    {
        public static string SerializeJson<T>(this T values, bool IsDateInTimeSpan = true, bool idented = false)
        {
            try
            {
                // With IsDateInTimeSpan true, dates come out as "\/Date(ms)\/", otherwise as ISO
                // 8601. Local converts DateTime values to local time, and looped references are
                // skipped rather than failing.
                JsonSerializerSettings jsetting = new JsonSerializerSettings
                {
                    DateFormatHandling = IsDateInTimeSpan == true ? DateFormatHandling.MicrosoftDateFormat : DateFormatHandling.IsoDateFormat,
                    DateTimeZoneHandling = DateTimeZoneHandling.Local,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    Formatting = idented == true ? Formatting.Indented : Formatting.None
                };

                return JsonConvert.SerializeObject(values, jsetting);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static T Deserializejson<T>(this string values)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(values);
            }
            catch (Exception)
            {
                // A parse failure gives default(T); for reference types this is the same null that
                // the JSON text null gives.
                return default(T);
            }
        }
    }
}

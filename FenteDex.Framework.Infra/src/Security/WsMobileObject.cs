/*
 * An ID and description pair that WsMobileToken builds from enum members to look up message
 * descriptions.
 */
namespace FenteDex.Framework.Infra.Security
{
    public class WsMobileObject
    {
        public int ID { get; set; }
        public string Description { get; set; }
    }
}

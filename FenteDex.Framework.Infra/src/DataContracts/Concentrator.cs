/*
 * Plain record with no [DataContract] attribute; the automation settings are raw ints, so any
 * value is accepted, including undefined codes.
 */
namespace FenteDex.Framework.Infra.DataContracts
{
    public class Concentrator
    {
        public string ClientCnpj { get; set; }
        public int AutomationType { get; set; }
        public int AutomationModel { get; set; }
        public int AutomationCommunicationType { get; set; }
        public bool IsDesativado { get; set; }
        public string AutomationFirmwareVersion { get; set; }
    }
}

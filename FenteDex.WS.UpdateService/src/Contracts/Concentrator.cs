/*
 * Plain record with no DataContract attribute, so every public property is serialized; a list of
 * these forms the concentrator-update request body.
 */
namespace FenteDex.WS.UpdateService.Contracts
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

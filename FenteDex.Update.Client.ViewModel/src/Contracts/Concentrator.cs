/*
 * Plain data holder for a concentrator's automation settings, firmware version and IsDesativado
 * flag.
 */
namespace FenteDex.Update.Client.ViewModel.Contracts {
    public class Concentrator {
        public string ClientCnpj { get; set; }
        /// <summary>
        /// No validation is done: these integer codes accept any value, and the strings may be
        /// null.
        /// </summary>
        public int AutomationType { get; set; }
        public int AutomationModel { get; set; }
        public int AutomationCommunicationType { get; set; }
        public bool IsDesativado { get; set; }
        public string AutomationFirmwareVersion { get; set; }
    }
}

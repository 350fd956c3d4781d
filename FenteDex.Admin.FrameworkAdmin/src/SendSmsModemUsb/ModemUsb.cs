/*
 * Sends one text message through the modem on a fixed port. It checks that the modem answers AT,
 * selects message format 1, sends the number and then the text, and closes the port in a finally
 * block.
 */
namespace FenteDex.Admin.FrameworkAdmin.SendSmsModemUsb
{
    public class ModemUsb:BaseModemUsb
    {
        private const string At = "AT";
        private const string SendMess = "AT+CMGS=";
        private const string MessageFormat = "AT+CMGF=";
        private const string RequestManufacturerIdentification = "AT+CGMI";
        private const string NemMessageTerminal = "AT+CNMI=";
        private const string End = "\r";
        private const string EndMessage = "\x1a";

        public void SendMessage(string msg, string number)
        {
            Open("COM7");
            try
            {
            ExecCommand(At+End);
            ExecCommand(MessageFormat + "\"" + 1 + "\"" + End);
            ExecCommand(SendMess + "\"" + number + "\"" + End);
            // Ctrl-Z ends the message body and tells the modem to send it.
            ExecCommand(msg + EndMessage);
            }
            finally
            {
                Close();
            }
        }
    }
}

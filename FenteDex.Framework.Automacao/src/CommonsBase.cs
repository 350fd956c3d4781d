/*
 * Opens and checks a link to a fuel-station controller over a serial COM port or a TCP socket,
 * sends it commands and returns the replies as strings. The connection is created lazily. Only
 * SendCommandTest calls OpenConnection, so it has to run before SendCommand, which expects the
 * port field for the chosen medium to already hold an open port. SendCommand uses a text exchange,
 * or, for models listed in EnumsAutomation.AutomacaoHiro, a byte exchange whose reply
 * TranslationHiro rewrites into a fixed-width string. IsBroked is shared state that makes loss and
 * reconnection messages get logged once per outage rather than on every check.
 */
namespace FenteDex.Framework.Automacao;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;

public class CommonsBase : Base
{
    #region Constantes

    private const string ConstMsgAutomacaoInfo = "A comunicação com a automação foi alterada de {0} para {1}!\n{2}";

    /// <summary>
    /// In the three message formats used below, {0} receives the model's enum description and {1}
    /// either "Endereço IP host:port" or "Porta Serial COMn", built the same way in SendCommandTest
    /// and SendCommand.
    /// </summary>
    private const string ConstMsgAutomacaoSuccesso = "Conexão com o concentrador {0} com sucesso: {1}";

    private const string ConstMsgAutomacaoErro = "A conexão com o concentrador {0} foi perdida, contate o suporte!\n{1}";

    private const string ConstMsgAutomacaoReconexao = "A conexão com o concentrador {0} foi restabelecida!\n{1}";

    #endregion Constantes

    /// <summary>
    /// Porta atual
    /// </summary>
    private int _Port;

    /// <summary>
    /// Endereço do hostname
    /// </summary>
    private string _HostAdress;

    /// <summary>
    /// Controle de envio de email no caso de perda de conexão
    /// </summary>
    public bool IsBroked { get; private set; }

    /// <summary>
    /// Socket SerialPort
    /// </summary>
    private SerialPort PortSerial { get; set; }

    /// <summary>
    /// Socket EthernetSocket
    /// </summary>
    private System.Net.Sockets.Socket PortEthernet { get; set; }

    /// <summary>
    /// Tipo da automação atual
    /// </summary>
    public enum_Automacao_SmModelo TypeAutomation { get; private set; }

    /// <summary>
    /// Tipo da comunicação
    /// </summary>
    public enum_Automacao_Comunicacao TypeCommunication { get; private set; }

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="typeCnn"></param>
    /// <param name="modelo"></param>
    /// <param name="EthernetPort"></param>
    /// <param name="EthernetHostAdress"></param>
    public CommonsBase(enum_Automacao_Comunicacao typeCnn, enum_Automacao_SmModelo modelo, int EthernetPort, string EthernetHostAdress = "")
    {
        // The one port number serves both media: a TCP port for Ethernet and the COM number for
        // serial, so 3 opens "COM3". Nothing is opened here; the first SendCommandTest does that.
        _Port = EthernetPort;
        _HostAdress = EthernetHostAdress;
        TypeCommunication = typeCnn;
        TypeAutomation = modelo;
    }

    /// <summary>
    /// Realiza abertura da conexão
    /// </summary>
    private void OpenConnection()
    {
        try
        {
            // Any existing port for the chosen medium is disposed and replaced, so each call
            // builds a fresh connection. A TypeCommunication that is neither Serial nor Ethernet
            // leaves both ports untouched.
            if (TypeCommunication == enum_Automacao_Comunicacao.Serial)
            {
                if (PortSerial != null)
                {
                    PortSerial.Dispose();
                }

                // Models in AutomacaoHiro (values 10 and 11) run at 115200 baud and all others at
                // 9600. The frame is 8 data bits, no parity and one stop bit, with DTR raised and
                // RTS lowered.
                PortSerial = new SerialPort
                {
                    BaudRate = EnumsAutomation.AutomacaoHiro.Contains((int)TypeAutomation) ? 115200 : 9600,
                    Parity = Parity.None,
                    StopBits = StopBits.One,
                    DataBits = 8,
                    DtrEnable = true,
                    RtsEnable = false,
                    PortName = string.Format("COM{0}", _Port)
                };

                // The new port is assigned before Open, so if Open throws the field is already
                // non-null and the next SendCommandTest treats it as an existing connection rather
                // than a first one.
                PortSerial.Open();
            }
            else if (TypeCommunication == enum_Automacao_Comunicacao.Ethernet)
            {
                if (PortEthernet != null)
                {
                    PortEthernet.Dispose();
                }

                // Hiro models get a plain TCP socket with default buffers; other models get
                // 1024-byte receive and 512-byte send buffers.
                if (EnumsAutomation.AutomacaoHiro.Contains((int)TypeAutomation))
                {
                    PortEthernet = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    PortEthernet = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP)
                    {
                        ReceiveBufferSize = 1024,
                        SendBufferSize = 512
                    };
                }

                if (_HostAdress == "0.0.0.0" && EnumsAutomation.AutomacaoHiro.Contains((int)TypeAutomation))
                {
                    PortEthernet.Connect("HIRO", _Port);
                }
                else
                {
                    PortEthernet.Connect(_HostAdress, _Port);
                }

                if (EnumsAutomation.AutomacaoHiro.Contains((int)TypeAutomation))
                {
                    // After a Hiro connect the host field is replaced by the remote IP. This way
                    // the RemoteEndPoint check in SendCommandTest compares against an address
                    // string rather than the name used to connect.
                    _HostAdress = ((System.Net.IPEndPoint)PortEthernet.RemoteEndPoint).Address.ToString();
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure, from opening the COM port to resolving or reaching the host, surfaces
            // as ExcecaoAutomacao with the underlying message appended.
            throw new ExcecaoAutomacao("Comunicação com Concentrador: " + ex.Message);
        }
    }

    /// <summary>
    /// Verifica se porta está aberta e chama comando de abertura caso porta fechada
    /// </summary>
    /// <returns>True, se porta estiver aberta</returns>
    public bool SendCommandTest(string command, int timeout)
    {

        // Flag necessária para o envio do email nos casos da conexão estar sendo inicializada, impedindo assim
        // um envio desnecessário.
        var valorCnnNull = PortEthernet == null && PortSerial == null;

        // Logs a critical loss message naming the model and endpoint and sets IsBroked. That flag
        // keeps later failed checks from logging again until a successful check clears it.
        void LogLoss()
        {
            Utility_Events.SavePathLogs(string.Format(
                            ConstMsgAutomacaoErro,
                            TypeAutomation.GetEnumDescription(),
                            TypeCommunication == enum_Automacao_Comunicacao.Ethernet ? "Endereço IP " + _HostAdress + ":" + _Port.ToString() : "Porta Serial COM" + _Port.ToString()),
                            "",
                            enum_ServiceOrApp.Service,
                            enum_Notification.Critical,
                            "SendCommandTest");

            IsBroked = true;
        }

        try
        {
            bool isConnected = false;

            // An empty command sets true here, but the switch below always overwrites isConnected.
            if (string.IsNullOrEmpty(command))
            {
                isConnected = true;
            }

            switch (TypeCommunication)
            {
                case enum_Automacao_Comunicacao.Serial:
                    // On the first call the port is opened. isConnected stays false until the checks
                    // below set it.
                    if (PortSerial == null)
                    {
                        OpenConnection();
                        isConnected = false;
                    }
                    else
                    {
                        // An existing serial port that was closed is reopened as a new SerialPort;
                        // one that is still open is reused as is.
                        if (!PortSerial.IsOpen)
                        {
                            OpenConnection();
                        }
                    }

                    // Compares the open port's name with the one built from _Port and rebuilds the
                    // connection when they differ.
                    if (string.Format("COM{0}", _Port) != PortSerial.PortName)   // Alterou porta j ta porta atual
                    {
                        OpenConnection();
                    }

                    // For models in AutomacaoFusion (8 and 9) an open serial port counts as
                    // connected without any exchange. Other models send the test command and count
                    // as connected only if SendCommand returns a non-empty reply, so a device that
                    // stays silent reads as disconnected.
                    if (EnumsAutomation.AutomacaoFusion.Contains((int)TypeAutomation))
                    {
                        isConnected = true;
                    }
                    else
                    {
                        isConnected = !string.IsNullOrEmpty(SendCommand(command, timeout));
                    }
                    break;
                case enum_Automacao_Comunicacao.Ethernet:

                    if (PortEthernet == null)
                    {
                        OpenConnection();
                        isConnected = false;
                    }
                    else
                    {
                        // A socket whose last operation failed reports Connected as false, which
                        // triggers a full reconnect through OpenConnection.
                        if (!PortEthernet.Connected)
                        {
                            OpenConnection();
                        }
                    }

                    if (!PortEthernet.RemoteEndPoint.ToString().Contains(_HostAdress))    // Alterou porta j ta porta atual
                    {
                        OpenConnection();
                    }

                    // Connected only reflects the state after the last I/O, so a 1 µs poll with
                    // no data available is read as a closed link.
                    isConnected = PortEthernet.Connected && !(PortEthernet.Poll(1, SelectMode.SelectRead) && PortEthernet.Available == 0);
                    break;
            }

            // These branches act on three values: whether the check succeeded, whether a port
            // existed on entry, and IsBroked. A first successful open logs success. Success after
            // an outage logs reconnection and clears IsBroked. The first failure on an established
            // link calls LogLoss. Every other combination logs nothing, for example repeated
            // failures while IsBroked is already true.
            if (isConnected == true && valorCnnNull && IsBroked == false)
            {
                Utility_Events.SavePathLogs(string.Format(
                                ConstMsgAutomacaoSuccesso,
                                TypeAutomation.GetEnumDescription(),
                                TypeCommunication == enum_Automacao_Comunicacao.Ethernet ? "Endereço IP " + _HostAdress + ":" + _Port.ToString() : "Porta Serial COM" + _Port.ToString()),
                                "",
                                enum_ServiceOrApp.Service,
                                enum_Notification.Info,
                                "SendCommandTest");
            }
            else if (isConnected == true && !valorCnnNull && IsBroked == true)
            {
                Utility_Events.SavePathLogs(string.Format(
                               ConstMsgAutomacaoReconexao,
                               TypeAutomation.GetEnumDescription(),
                               TypeCommunication == enum_Automacao_Comunicacao.Ethernet ? "Endereço IP " + _HostAdress + ":" + _Port.ToString() : "Porta Serial COM" + _Port.ToString()),
                               "",
                               enum_ServiceOrApp.Service,
                               enum_Notification.Info,
                               "SendCommandTest");

                IsBroked = false;
            }
            else if (isConnected == false && !valorCnnNull && IsBroked == false)
            {
                LogLoss();
            }

            return isConnected;
        }
        catch (Exception)
        {
            // Exceptions from OpenConnection or SendCommand land here. A failure on the very first
            // call is not logged. Trace: on the first call the open fails and the port is already
            // assigned, so it returns false silently. On the second call the port exists and the
            // reopen fails again, so LogLoss runs and IsBroked becomes true.
            if (IsBroked == false && !valorCnnNull)
                LogLoss();

            return false;
        }
    }

    /// <summary>
    /// Envia comando e retorna resposta desse comando para a bomba
    /// </summary>
    /// <param name="command">Comando</param>
    /// <param name="timeout">Timeout</param>
    /// <param name="sCmdAditional">Informa se os comandos serão enviados para o encerrante ate o 31 ou pra todos</param>
    /// <returns>Retorno</returns>
    public string SendCommand(string command, int timeout, string sCmdAditional = "")
    {
        try
        {
            string retorno = string.Empty;

            // sCmdAditional is used only on the Hiro path; SendCommandDefault ignores it.
            if (EnumsAutomation.AutomacaoHiro.Contains((int)TypeAutomation))
            {
                retorno = SendCommandHiro(command, timeout, sCmdAditional);
            }
            else
            {
                retorno = SendCommandDefault(command, timeout);
            }

            // Each exchange that finishes without throwing is passed to WriteLogTxt together with
            // its reply, empty replies included.
            WriteLogTxt(command, retorno);
            return retorno;
        }
        catch (Exception exp)
        {
            // Any failure is logged as a critical loss, sets IsBroked and is rethrown as
            // ExcecaoAutomacao. This includes a null port when SendCommandTest has not opened one
            // yet. The log is written even if IsBroked was already true.
            Utility_Events.SavePathLogs(string.Format(
                                ConstMsgAutomacaoErro,
                                TypeAutomation.GetEnumDescription(),
                                TypeCommunication == enum_Automacao_Comunicacao.Ethernet ? "Endereço IP " + _HostAdress + ":" + _Port.ToString() : "Porta Serial COM" + _Port.ToString()),
                                "",
                                enum_ServiceOrApp.Service,
                                enum_Notification.Critical,
                                "SendCommand");
            IsBroked = true;

            throw new ExcecaoAutomacao("Comunicação com Concentrador: " + exp.Message);
        }
    }

    /// <summary>
    /// Converte uma string em um array de bytes
    /// </summary>
    /// <param name="str">String convertida</param>
    /// <returns>String em um array de bytes</returns>
    public byte[] GetByteArray(string str)
    {
        // The command is a list of decimal byte values separated by single spaces, so "2 65 KK 3"
        // becomes {2, 65, 0, 3}: a "KK" token keeps the array's default zero. Values outside 0 to
        // 255, or empty tokens from doubled spaces or an empty command, make Convert.ToByte throw.
        string[] ByteStr = str.Split(' ');
        byte[] bytes = new byte[ByteStr.Length];

        for (int i = 0; i < ByteStr.Length; i++)
        {
            if (!ByteStr[i].Equals("KK"))
            {
                bytes[i] = Convert.ToByte(ByteStr[i]);
            }
        }

        return bytes;
    }

    private string SendCommandDefault(string command, int timeout, long bufferBytes = 1024)
    {
        string returnBuffer = string.Empty;

        // timeout is a fixed wait in milliseconds before a single read, not a read timeout. Each
        // call therefore takes at least that long, and bytes arriving after the wait are not part
        // of this reply.
        if (TypeCommunication == enum_Automacao_Comunicacao.Ethernet)
        {
            PortEthernet.Send(Encoding.ASCII.GetBytes(command));
            Thread.Sleep(timeout);

            // Only one Receive is made, reading at most bufferBytes bytes. If nothing has arrived
            // by then, the reply is an empty string.
            if (PortEthernet.Available > 0)
            {
                var recebeBytes = new byte[bufferBytes];
                var bytesRecebidos = PortEthernet.Receive(recebeBytes);
                returnBuffer = Encoding.ASCII.GetString(recebeBytes, 0, bytesRecebidos);
            }
        }
        else if (TypeCommunication == enum_Automacao_Comunicacao.Serial)
        {
            // Pending output is discarded before the write and leftover input after ReadExisting.
            // Bytes arriving late are dropped instead of being read as the start of the next
            // command's reply.
            PortSerial.DiscardOutBuffer();
            PortSerial.Write(command);
            Thread.Sleep(timeout);

            returnBuffer = PortSerial.ReadExisting();
            PortSerial.DiscardInBuffer();
        }

        return returnBuffer;
    }

    private string SendCommandHiro(string command, int timeout, string sCmdAditional)
    {
        List<byte> buffer = new List<byte>();
        byte[] cmdParaEnviar = GetByteArray(command);
        int Total;

        if (TypeCommunication == enum_Automacao_Comunicacao.Ethernet)
        {
            PortEthernet.Send(cmdParaEnviar);
            Thread.Sleep(timeout);

            if (PortEthernet.Available > 0)
            {
                // A single Receive into a 64 KiB buffer; only the Total bytes actually received
                // are copied into the list.
                byte[] bufferEth = new byte[65536];
                Total = PortEthernet.Receive(bufferEth);

                for (int i = 0; i < Total; i++)
                {
                    buffer.Add(bufferEth[i]);
                }
            }
        }
        else if (TypeCommunication == enum_Automacao_Comunicacao.Serial)
        {
            PortSerial.DiscardOutBuffer();
            PortSerial.Write(cmdParaEnviar, 0, cmdParaEnviar.Length);
            Thread.Sleep(timeout);

            // Reads exactly the number of bytes queued once the wait ends, one ReadByte at a time,
            // then drops anything that arrived meanwhile.
            Total = PortSerial.BytesToRead;

            for (int i = 0; i < Total; i++)
            {
                buffer.Add(Convert.ToByte(PortSerial.ReadByte()));
            }

            PortSerial.DiscardInBuffer();
        }

        return TranslationHiro(buffer.ToArray(), sCmdAditional);
    }

    /// <summary>
    /// Realiza tratamento da resposta(array de bytes) para protocolo Hiro
    /// </summary>
    /// <param name="buffer">Resposta que vem da bomba</param>
    /// <param name="sCmdAditional">Informa se o usuario ja existe no servidor</param>
    /// <returns>Retorna resposta da bomba pronta pra ser lida pelo protocolo Hiro.</returns>
    private string TranslationHiro(byte[] buffer, string sCmdAditional)
    {
        StringBuilder reply = new StringBuilder();

        // Replies of eight bytes or fewer give an empty result. Bytes 3 and 4, read as characters,
        // form a two-letter code. It selects the case and, except for LB, stays at the front of
        // the result, so an unrecognised code returns just those two letters.
        if (buffer != null && buffer.Length > 8)
        {
            reply.Append(Convert.ToChar(buffer[3]).ToString() + Convert.ToChar(buffer[4]));

            switch (reply.ToString())
            {
                case "LB":
                    // LB drops the code letters. A reply of 15 bytes or fewer leaves the result
                    // empty, and so does the "A" variant when byte 20 is not 'O'.
                    reply.Clear();

                    if (buffer.Length > 15)
                    {
                        if (sCmdAditional == "A")
                        {
                            if (Strings.ToChar(buffer[20]) == "O")
                            {
                                reply.Append(Strings.ToByte_ForInt(buffer[6]).PadLeft(2));
                            }
                        }
                        else
                        {
                            // Without "A", byte 6 is padded with spaces to two characters and
                            // followed by "F" when byte 20 is 'D', otherwise by "D".
                            reply.Append(Strings.ToByte_ForInt(buffer[6]).PadLeft(2));

                            if (Strings.ToChar(buffer[20]) == "D")
                            {
                                reply.Append("F");
                            }
                            else
                            {
                                reply.Append("D");
                            }
                        }
                    }
                    break;
                case "LA":
                case "LN":
                    // LA and LN read indices up to 55, so a shorter reply throws
                    // IndexOutOfRangeException, which SendCommand turns into ExcecaoAutomacao.
                    // After the code letters, fields are appended in fixed widths: 5 from bytes 6
                    // to 9, 2, five of 2, 11, 8 hex digits, 8 zeros, byte 41, then three of 8,
                    // then "0000".
                    string hexaEncerrante = Convert.ToChar(buffer[6]).ToString() + Convert.ToChar(buffer[7]) + Convert.ToChar(buffer[8]) + Convert.ToChar(buffer[9]);
                    reply.Append(Strings.ToByte4Hexa_ForString(hexaEncerrante).PadLeft(5, '0'));
                    // PadLeft without a character pads with spaces, unlike the zero-padded fields
                    // around it.
                    reply.Append(Strings.ToByte_ForInt(buffer[22]).ToString().PadLeft(2));
                    reply.Append(Strings.ToString_ForBCD(buffer[23], 1).ToString().PadLeft(2, '0'));
                    reply.Append(Strings.ToString_ForBCD(buffer[24], 1).ToString().PadLeft(2, '0'));
                    reply.Append(Strings.ToString_ForBCD(buffer[25], 1).ToString().PadLeft(2, '0'));
                    reply.Append(Strings.ToString_ForBCD(buffer[26], 1).ToString().PadLeft(2, '0'));
                    reply.Append(Strings.ToString_ForBCD(buffer[27], 1).ToString().PadLeft(2, '0'));
                    reply.Append((Strings.ToString_ForBCD(buffer[42], 2) + Strings.ToString_ForBCD(buffer[43], 2) + Strings.ToString_ForBCD(buffer[44], 2) + Strings.ToString_ForBCD(buffer[45], 2) + Strings.ToString_ForBCD(buffer[46], 2)).ToString().PadLeft(11, '0'));
                    hexaEncerrante = Convert.ToChar(buffer[52]).ToString() + Convert.ToChar(buffer[53]) + Convert.ToChar(buffer[54]) + Convert.ToChar(buffer[55]);
                    // Each of the four characters becomes two uppercase hex digits of its
                    // character code; a code of 10 formats as "A" and is padded to "0A".
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[0])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[1])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[2])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[3])).PadLeft(2, '0'));
                    reply.Append("0".PadLeft(8, '0'));
                    reply.Append(Strings.ToByte_ForInt(buffer[41]));
                    reply.Append((Strings.ToString_ForBCD(buffer[37], 2) + Strings.ToString_ForBCD(buffer[38], 2) + Strings.ToString_ForBCD(buffer[39], 2) + Strings.ToString_ForBCD(buffer[40], 2)).ToString().PadLeft(8, '0'));
                    reply.Append((Strings.ToString_ForBCD(buffer[29], 2) + Strings.ToString_ForBCD(buffer[30], 2) + Strings.ToString_ForBCD(buffer[31], 2) + Strings.ToString_ForBCD(buffer[32], 2)).ToString().PadLeft(8, '0'));
                    reply.Append((Strings.ToString_ForBCD(buffer[33], 2) + Strings.ToString_ForBCD(buffer[34], 2) + Strings.ToString_ForBCD(buffer[35], 2) + Strings.ToString_ForBCD(buffer[36], 2)).ToString().PadLeft(8, '0'));
                    reply.Append("0000");
                    break;
                case "LE":
                    // LE: code letters, byte 6 padded to two characters, a literal "2", then bytes
                    // 7 to 11 joined and zero-padded to 11 digits.
                    reply.Append(Strings.ToByte_ForInt(buffer[6]).PadLeft(2));
                    reply.Append("2");
                    reply.Append((Strings.ToString_ForBCD(buffer[7], 2) + Strings.ToString_ForBCD(buffer[8], 2) + Strings.ToString_ForBCD(buffer[9], 2) + Strings.ToString_ForBCD(buffer[10], 2) + Strings.ToString_ForBCD(buffer[11], 2)).ToString().PadLeft(11, '0'));
                    break;
                case "LP":
                    // LP: code letters, byte 6 padded to two characters, byte 11, then bytes 7 to
                    // 10 joined and zero-padded to 8 digits.
                    reply.Append(Strings.ToByte_ForInt(buffer[6]).PadLeft(2));
                    reply.Append(Strings.ToByte_ForInt(buffer[11]));
                    reply.Append((Strings.ToString_ForBCD(buffer[7], 2) + Strings.ToString_ForBCD(buffer[8], 2) + Strings.ToString_ForBCD(buffer[9], 2) + Strings.ToString_ForBCD(buffer[10], 2)).ToString().PadLeft(8, '0'));
                    break;
                case "CA":
                case "CN":
                    // CA and CN: code letters, bytes 6 to 9 converted to a zero-padded
                    // five-character field, then byte 10 through Strings.ToChar.
                    hexaEncerrante = Convert.ToChar(buffer[6]).ToString() + Convert.ToChar(buffer[7]) + Convert.ToChar(buffer[8]) + Convert.ToChar(buffer[9]);
                    reply.Append(Strings.ToByte4Hexa_ForString(hexaEncerrante).PadLeft(5, '0'));
                    reply.Append(Strings.ToChar(buffer[10]));
                    break;
                case "LT":
                    // LT starts one byte later than LA, at index 7, and yields the code letters
                    // followed by 8 hex digits.
                    hexaEncerrante = Convert.ToChar(buffer[7]).ToString() + Convert.ToChar(buffer[8]) + Convert.ToChar(buffer[9]) + Convert.ToChar(buffer[10]);
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[0])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[1])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[2])).PadLeft(2, '0'));
                    reply.Append(string.Format("{0:X}", Convert.ToInt32(hexaEncerrante[3])).PadLeft(2, '0'));
                    break;
                case "FC":
                    // FC: code letters plus bytes 7 and 8 converted and zero-padded to four
                    // characters.
                    hexaEncerrante = Convert.ToChar(buffer[7]).ToString() + Convert.ToChar(buffer[8]);
                    reply.Append(Strings.ToByte2Hexa_ForString(hexaEncerrante).PadLeft(4, '0'));
                    break;
                case "CC":
                case "DC":
                case "SC":
                case "ER":
                case "CD":
                case "DV":
                case "DQ":
                case "EP":
                case "DA":
                case "DB":
                    hexaEncerrante = Convert.ToChar(buffer[6]).ToString() + Convert.ToChar(buffer[7]);
                    // For each of these ten codes the result is the code letters followed by byte
                    // 8 through Strings.ToChar.
                    reply.Append(Strings.ToChar(buffer[8]));
                    break;
            }
        }

        // Results shorter than two characters become string.Empty. This catches short buffers and
        // LB replies that appended nothing. Every other case keeps its two code letters and
        // passes.
        if (reply.ToString().Length < 2)
        {
            return string.Empty;
        }

        return reply.ToString();
    }
}

/*
 * Implements a text protocol for a pump controller reached over a serial port or a TCP socket.
 * Each command property returns a new template with command text, a wait in milliseconds and a
 * response layout; callers fill the placeholders with string.Format. SendCommand writes to the
 * port chosen by TypeCommunication, which OpenPorts does not set, so both must be set to the same
 * link type. Replies are then checked by TrataRetorno and ValidaRetorno and split by the parsing
 * helpers below, which rely on the fixed positions shown in the Retorno layouts.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace FenteDex.SuperManager.Automacao
{
    public class Protocolo_CBC_IdentFID : IProtocolo
    {

        #region Propriedades
        /// <summary>
        /// Created, and any previous instance disposed, by OpenPorts when Serial is chosen;
        /// SendCommand uses it only when TypeCommunication is Serial.
        /// </summary>
        public SerialPort PortSerial { get; set; }
        /// <summary>
        /// Created, and any previous instance disposed, by OpenPorts when ETHERNET is chosen;
        /// SendCommand uses it only when TypeCommunication is ETHERNET.
        /// </summary>
        public Socket PortEthernet { get; set; }
        /// <summary>
        /// Selects which port SendCommand talks to. It is independent of the argument given to
        /// OpenPorts.
        /// </summary>
        public TipoComunicacao_Enum TypeCommunication { get; set; }

        /// <summary>
        /// RetornaStringStatus compares each status character with this value.
        /// </summary>
        public string CaracterErro { get { return "F"; } }
        public string Delimitador { get { return "({0})"; } }
        public char NuloOuVazioChar { get { return '0'; } }
        public bool ModoEcho { get { return false; } }
        public string TypeCmd { get; set; }

        /// <summary>
        /// Same command and layout as StatusPista. The Retorno layout's length is what
        /// ValidaRetorno compares a reply against.
        /// </summary>
        public Comando TestConnection { get { return new Comando { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" }; } }
        public Comando StatusAutomacao { get { return new Comando { Cmd = "&T99N3A", Timeout = 1000, Retorno = string.Empty }; } }
        public Comando StatusPista { get { return new Comando { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" }; } }
        /// <summary>
        /// The Indice_* strings are runs of letters inside Retorno, so a field's position is where
        /// that run occurs in the layout. In the Cmd text, KK marks the position of the two
        /// checksum characters.
        /// </summary>
        public ComandoAbs LerAbastecimentos
        {
            get
            {
                return new ComandoAbs
                {
                    Cmd = "&AKK",
                    Timeout = 1000,
                    Retorno = "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)",
                    Indice_Ano = string.Empty,
                    Indice_Bico = "BB",
                    Indice_CodigoVirgula = "VV",
                    Indice_Dia = "DD",
                    Indice_Encerrante = "EEEEEEEEEE",
                    Indice_Hora = "HH",
                    Indice_IDIdentFID1 = "IIIIIIIIIIIIIIII",
                    Indice_IDIdentFID2 = "iiiiiiiiiiiiiiii",
                    Indice_Mes = "NN",
                    Indice_Minuto = "MM",
                    Indice_PrecoUnitario = "PPPP",
                    Indice_Registro = "RRRR",
                    Indice_Tempo = "CCCC",
                    Indice_TotalDinheiro = "TTTTTT",
                    Indice_TotalLitros = "LLLLLL"
                };
            }
        }
        /// <summary>
        /// The {0:00} slot takes a two-digit, zero-padded number, so 3 becomes "03".
        /// </summary>
        public ComandoLeituraTotais LerEncerrante
        {
            get
            {
                return new ComandoLeituraTotais
                {
                    Cmd = "&T{0:00}LKK",
                    Timeout = 2000,
                    Retorno = "(TMBBeeeeeeeeKK)",
                    Indice_Bico = "BB",
                    Indice_Modo = "M",
                    Indice_Dados = "eeeeeeee"
                };
            }
        }
        public ComandoLeituraTotais LerPrecoPorLitro
        {
            get
            {
                return new ComandoLeituraTotais
                {
                    Cmd = "&T{0:00}UKK",
                    Timeout = 2000,
                    Retorno = "(TMBBAAAAVVVVKK)",
                    Indice_Bico = "BB",
                    Indice_Modo = "M",
                    Indice_Dados = "VVVV"
                };
            }
        }
        public Comando RemoveAbastecimento
        {
            get { return new Comando { Cmd = "&I", Timeout = 500, Retorno = string.Empty }; }
        }
        public Comando AlteraPrecoPorLitro
        {
            // {0} is zero-padded to two digits and {1} is inserted as given, so the caller must
            // pre-format it to the width the controller expects.
            get { return new Comando { Cmd = "&U{0:00}00{1}KK", Timeout = 1500, Retorno = "(UBB)" }; }
        }
        public Comando DefinirHora
        {
            get { return new Comando { Cmd = "&H{0}{1}{2}", Timeout = 500, Retorno = "(&H)" }; }
        }
        public Comando DefinirModo
        {
            get { return new Comando { Cmd = "&M{0}{1}KK", Timeout = 1000, Retorno = "(MBB)" }; }
        }
        public Comando DefinirPreset
        {
            get { return new Comando { Cmd = "&P{0}{1}KK", Timeout = 500, Retorno = "(PBB)" }; }
        }

        public Comando IdentiFidAdd
        {
            get
            {
                return new Comando { Cmd = "?F27G{0}0000000000000000KK", Timeout = 1000, Retorno = "(FGNNNNNNMMMMMMTTTTTTTTTTTTTTTTAAAAaaaaBBBBbbbbCCKK)" };
            }
        }
        public Comando IdentiFidDel
        {
            get
            {
                return new Comando { Cmd = "?FFFA{1}00{0}00000000KK", Timeout = 1000, Retorno = "(FAXXXXXXSSSSSSCCCCCCCCCCCCCCCCIIIIIIIIFFFFFFFFXXKK)" };
            }
        }
        public Comando IdentiFidLimpa
        {
            get
            {
                // The command text already ends in its checksum digits instead of KK, so it can be
                // sent without AddCheckSumToSend.
                return new Comando { Cmd = "?F00L0000000000000000000000010000000032", Timeout = 2000, Retorno = string.Empty };
            }
        }
        public Comando IdentiFidCheck
        {
            get
            {
                return new Comando { Cmd = "?LF{0}KK", Timeout = 1000, Retorno = string.Empty };
            }
        }
        public Comando IdentiFidListaNegraLimpa
        {
            get 
            {
                return new Comando { Cmd = "&M99C48", Timeout = 1000, Retorno = "(M99)" };
            }
        }
        public Comando IdentiFidListaNegra
        {
            get 
            {
                return new Comando { Cmd = "&M99{0}{1}KK", Timeout = 1000, Retorno = "(M99)" };
            }
        }
        public Comando IdentiFidLerProximo
        {
            get 
            { 
                return new Comando { Cmd = "?I88", Timeout = 500, Retorno = "()" };
            }
        }
        /// <summary>
        /// Indice_Bico points at the SS run. The same letters occur again before KK, and a search
        /// for SS finds the first occurrence.
        /// </summary>
        public ComandoAbs IdentiFidLer
        {
            get
            {                
                return new ComandoAbs
                {
                    Cmd = "?AKK",
                    Timeout = 1000,
                    Retorno = "(ACCCCCCCCCCCCCCCCSSDDHHMMNNRRRRSSKK)",
                    Indice_IDIdentFID1 = "CCCCCCCCCCCCCCCC",
                    Indice_Bico = "SS"
                };
            }
        }
        public Comando IdentiFidFindPosition
        {
            get
            {
                // The empty command and empty Retorno mean there is nothing to send and no layout
                // to check length against.
                return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };
            }
        }
        public Comando StatusBicos
        {
            get
            {
                return new Comando { Cmd = "&S", Timeout = 500, Retorno = "(SXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXFFDDCVVVVMMMMPTT)" };
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Any previous port of the chosen kind is disposed before a new one is opened, so repeated
        /// calls do not leave the old handle open. A null port throws InvalidOperationException
        /// from port.Value. For Serial, host is ignored and the port name is COM followed by the
        /// number, for example 3 gives COM3.
        /// </summary>
        public void OpenPorts(TipoComunicacao_Enum typeCommunicating, int? port, string host = "")
        {
            switch (typeCommunicating)
            {
                case TipoComunicacao_Enum.Serial:
                    if (PortSerial != null) { PortSerial.Dispose(); }
                    PortSerial = new SerialPort
                    {
                        BaudRate = 9600,
                        Parity = Parity.None,
                        StopBits = StopBits.One,
                        DataBits = 8,
                        DtrEnable = true,
                        RtsEnable = false,
                        PortName = string.Format("COM{0}", port.Value)
                    };
                    // Open throws if the port is missing or in use. The new instance has already
                    // replaced the old one when that happens.
                    PortSerial.Open();
                    break;
                case TipoComunicacao_Enum.ETHERNET:
                    if (PortEthernet != null) { PortEthernet.Dispose(); }
                    PortEthernet = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP)
                    {
                        ReceiveBufferSize = 1024,
                        SendBufferSize = 512
                    };
                    // Blocking connect. If it fails, the unconnected socket stays in PortEthernet.
                    PortEthernet.Connect(host, port.Value);
                    break;
                default:
                    throw new ExcecaoAutomacao("Porta de comunicação Inválida!");
            }
        }
        /// <summary>
        /// Only replies of 4 or 5 characters whose second character is '?' are treated as errors.
        /// For example, "(?t)" gives "?t" and a timeout exception. Replies of any other length, and
        /// short replies without '?', return silently.
        /// </summary>
        public void TrataRetorno(string resposta, string RxRetorno)
        {
            if (resposta.Length.Equals(4) || resposta.Length.Equals(5))
            {   // possível retorno de erro
                string erro = resposta.Substring(1, 2);
                if (erro.StartsWith("?"))
                {
                    switch (erro)
                    {
                        case "?t":
                            throw new ExcecaoAutomacao("Erro de timeout da bomba!");
                        case "?b":
                            throw new ExcecaoAutomacao("Número de bico inexistente!");
                        case "?m":
                            throw new ExcecaoAutomacao("Modo inválido!");
                        case "?r":
                            throw new ExcecaoAutomacao("Erro de resposta da bomba!");
                        default:
                            throw new ExcecaoAutomacao(string.Format("Erro desconhecido! ({0})", resposta));
                    }
                }
            }
        }
        /// <summary>
        /// Inserts decimal commas according to the controller's two-character CodigoVirgula. Its
        /// first digit sets the number of decimals in PU, so PU "1234" with "3A" becomes "1,234".
        /// Its second character sets the decimals of litres and money: with A, "001234" becomes
        /// "0012,34".
        /// </summary>
        public void TrataVirgulaAbs(ref Dados_Abastecimento valor)
        {
            int totalLitroVirgula = 0, totalDinheiroVirgula = 0;
            // Parsing the first character throws FormatException when it is not a digit.
            valor.PU = valor.PU.Insert(valor.PU.Length - int.Parse(valor.CodigoVirgula.Substring(0, 1)), ",");
            switch (valor.CodigoVirgula.Substring(1, 1))
            {
                case ("A"):
                    totalLitroVirgula = valor.TotalLitros.Length - 2;
                    totalDinheiroVirgula = valor.TotalDinheiro.Length - 2;
                    break;
                case ("E"):
                    totalLitroVirgula = valor.TotalLitros.Length - 3;
                    totalDinheiroVirgula = valor.TotalDinheiro.Length - 2;
                    break;
                case ("F"):
                    totalLitroVirgula = valor.TotalLitros.Length - 3;
                    totalDinheiroVirgula = valor.TotalDinheiro.Length - 3;
                    break;
                case ("5"):
                    totalLitroVirgula = valor.TotalLitros.Length - 1;
                    totalDinheiroVirgula = valor.TotalDinheiro.Length - 1;
                    break;
                case ("B"):
                    totalLitroVirgula = valor.TotalLitros.Length - 2;
                    totalDinheiroVirgula = valor.TotalDinheiro.Length - 3;
                    // A second character not listed here leaves both offsets at 0, which puts the
                    // comma in front of the whole value.
                    break;
            }

            valor.TotalLitros = valor.TotalLitros.Insert(totalLitroVirgula, ",");
            valor.TotalDinheiro = valor.TotalDinheiro.Insert(totalDinheiroVirgula, ",");
            // Encerrante always gets two decimals, so "0000123456" becomes "00001234,56".
            valor.Encerrante = valor.Encerrante.Insert(valor.Encerrante.Length - 2, ",");
        }
        /// <summary>
        /// Waits the full timeout and then returns whatever has arrived. No terminator is awaited,
        /// so a slow reply can come back partial or empty. Both the request and the reply are
        /// logged. Every exception, including the invalid-type case, is rethrown as
        /// ExcecaoAutomacao with the original message appended.
        /// </summary>
        public string SendCommand(string command, int timeout)
        {
            try
            {
                string write = string.Empty;
                switch (TypeCommunication)
                {
                    case TipoComunicacao_Enum.Serial:
                        // The output buffer is cleared before writing and the input buffer after
                        // reading, so leftover bytes do not leak into the next exchange.
                        PortSerial.DiscardOutBuffer();
                        PortSerial.Write(command);
                        Thread.Sleep(timeout);
                        write = PortSerial.ReadExisting();
                        PortSerial.DiscardInBuffer();
                        break;
                    case TipoComunicacao_Enum.ETHERNET:
                        PortEthernet.Send(ASCIIEncoding.ASCII.GetBytes(command));
                        Thread.Sleep(timeout);
                        // Nothing is read when no data has arrived, and the method returns an
                        // empty string. At most 1024 bytes are taken in a single Receive call.
                        if (PortEthernet.Available > 0)
                        {
                            byte[] RVBuffer = new byte[1024];
                            int countReceived = PortEthernet.Receive(RVBuffer);
                            write = ASCIIEncoding.ASCII.GetString(RVBuffer, 0, countReceived);
                        }
                        break;
                    default:
                        throw new ExcecaoAutomacao("Porta de comunicação para esse tipo de automação Inválida!");
                }
                BaseController.WriteLogTxt(command, write);
                return write;
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao("Comunicação com Concentrador: " + ex.Message);
            }
        }
        public string AddCheckSumToSend(string str)
        {
            return Strings.AddCheckSumToSend(str);
        }
        /// <summary>
        /// Returns false, without throwing, for a "(0)" reply and for text containing more than one
        /// opening or closing parenthesis, such as two replies run together. A wrong length or a
        /// bad checksum throws instead.
        /// </summary>
        public bool ValidaRetorno(string resposta, string retornoCmd)
        {
            resposta = resposta.Trim();
            if (resposta.IndexOf("(0)") >= 0) //Qualquer resposta 0 (Não identificado)
            { return false; }

            #region Validando retorno no formato (<resp>), quando tiver os dois parenteses, nao é uma resposta do concentrador.
            if (resposta.IndexOf("(") != resposta.LastIndexOf("("))
            { return false; }

            if (resposta.IndexOf(")") != resposta.LastIndexOf(")"))
            { return false; }
            #endregion

            #region Validando Tamanho da Resposta
            // The reply must have exactly as many characters as the Retorno layout, for example 16
            // for "(TMBBeeeeeeeeKK)".
            if (!resposta.Length.Equals(retornoCmd.Length))
            {
                throw new ExcecaoAutomacao(string.Format("Resposta da automação com tamanho inválido:\n{0}", resposta));
            }
            #endregion

            #region Validando CheckSum
            //retira os parenteses ( )
            if (retornoCmd.IndexOf("KK") >= 0 && !(Strings.GetCheckSum(resposta.Substring(1, resposta.Length - 4)) == resposta.Substring(retornoCmd.IndexOf("KK"), 2)))
            {
                throw new ExcecaoAutomacao(string.Format("Resposta da automação com checksum inválido:\n{0}", resposta));
            }
            #endregion

            // Replies whose layout has no KK reach this point after the length check alone.
            return true;
        }
        /// <summary>
        /// Keeps only the first reply when several are run together, then takes the first two
        /// characters of each 8-character group. For example, "(0112345602ABCDEF)" gives
        /// "'01','02',". The trailing comma is kept, and "()" gives an empty string.
        /// IsBicosEmEspera is not read.
        /// </summary>
        public string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false)
        {
            StringBuilder result = new StringBuilder();

            if (resposta.IndexOf("(") != resposta.LastIndexOf("("))
            { resposta = resposta.Substring(0, resposta.IndexOf(")") + 1); }
            else if (resposta.IndexOf(")") != resposta.LastIndexOf(")"))
            { resposta = resposta.Substring(0, resposta.IndexOf(")") + 1); }

            if (resposta.IndexOf("(0)") >= 0) //Qualquer resposta 0 (Não identificado)
            { return string.Empty; }

            if (string.IsNullOrEmpty(resposta))
            {
                throw new InvalidOperationException("Retorno vazio!!!");
            }
            else
            {
                if (!resposta.Equals("()") && resposta.Length > 1)
                {
                    //retira os parenteses
                    string temp = resposta.Replace("(", string.Empty).Replace(")", string.Empty);
                    while (!string.IsNullOrEmpty(temp))
                    {
                        result.Append(string.Format("'{0}',", temp.Substring(0, 2)));
                        // Advances one 8-character group per pass. The loop ends when the text is
                        // used up.
                        temp = temp.Remove(0, 8);
                    }
                }
            }

            return result.ToString();
        }
        /// <summary>
        /// Turns each of the 32 status characters into CaracterErro when it matches, or "D"
        /// otherwise. Empty, "()" or "(0)" replies give an empty string.
        /// </summary>
        public string RetornaStringStatus(string resposta)
        {
            StringBuilder status = new StringBuilder();
            string BicosString = RetornaStatusBicos(resposta);

            if (!string.IsNullOrEmpty(BicosString))
            {
                for (int i = 0; i < BicosString.Length; i++)
                {
                    status.Append(BicosString.Substring(i, 1).Contains(CaracterErro) ? CaracterErro : "D");
                }
            }

            return status.ToString();
        }
        public string RetornaBicosSensor(string resposta)
        { return resposta; }
        /// <summary>
        /// Returns a new array on each call, with 32 entries of four comma-separated two-character
        /// codes each.
        /// </summary>
        public string[] GetCanais()
        {
            return new string[]
            {"04,44,84,C4","05,45,85,C5","06,46,86,C6","07,47,87,C7","08,48,88,C8","09,49,89,C9","0A,4A,8A,CA","0B,4B,8B,CB",
             "0C,4C,8C,CC",  "0D,4D,8D,CD","0E,4E,8E,CE","0F,4F,8F,CF","10,50,90,D0","11,51,91,D1","12,52,92,D2","13,53,93,D3",
             "14,54,94,D4","15,55,95,D5","16,56,96,D6","17,57,97,D7","18,58,98,D8","19,59,99,D9","1A,5A,9A,DA","1B,5B,9B,DB",
             "1C,5C,9C,DC","1D,5D,9D,DD","1E,5E,9E,DE","1F,5F,9F,DF","20,60,A0,E0","21,61,A1,E1","22,62,A2,E2","23,63,A3,E3"    };
        }
        /// <summary>
        /// Maps an operation mode to the single letter used in commands. Unlisted modes give an
        /// empty string, which leaves that slot of the command text empty.
        /// </summary>
        public string GetMode(AutomacaoModeOperation_Enum mode)
        {
            switch (mode)
            {
                case AutomacaoModeOperation_Enum.AutorizaBomba:
                    return "A";
                case AutomacaoModeOperation_Enum.BloquearBomba:
                    return "B";
                case AutomacaoModeOperation_Enum.LiberarBomba:
                    return "L";
                case AutomacaoModeOperation_Enum.PararAbastecimento:
                    return "S";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Same idea for the black-list letters. Unlisted values give an empty string.
        /// </summary>
        public string GetModeCard(AutomacaoModeBlackList_Enum mode)
        {
            switch (mode)
            {
                case AutomacaoModeBlackList_Enum.ApagaTudo:
                    return "C";
                case AutomacaoModeBlackList_Enum.PoeCartao:
                    return "B";
                case AutomacaoModeBlackList_Enum.RemoveCartao:
                    return "L";
                default:
                    return string.Empty;
            }
        } 
        #endregion

        #region Privates
        /// <summary>
        /// Skips the two leading characters, "(" and the type letter, and returns the next 32
        /// characters, matching the X run in the StatusBicos layout. A reply shorter than 34
        /// characters throws ArgumentOutOfRangeException.
        /// </summary>
        private string RetornaStatusBicos(string resposta)
        {
            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                return resposta.Substring(2, 32);

            }
            return string.Empty;
        }
        #endregion

    }
}

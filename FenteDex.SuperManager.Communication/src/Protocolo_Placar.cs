/*
 * Sends text commands over UDP to an electronic display that shows product sale prices. OpenPorts
 * parses the host, creates a UdpClient and connects it. It must run first, because every send goes
 * through that client. Each Alter_ method fills a command template from the matching property, and
 * SendCommand encodes the result as an ASCII line, sends it and sleeps for the template's timeout.
 * Alter_ValuesDisplay turns a product's sale price into a digit string for that product's display
 * code, then sends the decimal point command for the same display. Failures reach the caller as
 * ExcecaoAutomacao.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.SuperManager.Automacao;
using FenteDex.SuperManager.ContextModel;

namespace FenteDex.SuperManager.Communication
{
    public class Protocolo_Placar
    {
        #region Commands
        /// <summary>
        /// Each command property builds a new Comando on every read. Cmd is a composite format
        /// string for string.Format, and Timeout is the pause in milliseconds after sending.
        /// SendCommand never reads Retorno.
        /// </summary>
        public Comando SetBrightness
        {
            get
            {
                return new Comando()
                {
                    Cmd = "BRILHO={0}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        public Comando SetEffectBlinking
        {
            get
            {
                return new Comando()
                {
                    Cmd = "OPCAO={0}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        public Comando SetIpAdress
        {
            get
            {
                return new Comando()
                {
                    Cmd = "SETIP={0}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        public Comando SetMask
        {
            get
            {
                return new Comando()
                {
                    Cmd = "SETMASK={0}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        public Comando SetGatware
        {
            get
            {
                return new Comando()
                {
                    Cmd = "SETGATEWAY={0}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        /// <summary>
        /// {0} is the display code and {1} the digit string, so display 2 with a price of 2.5 gives
        /// DISPLAY_CAMPO2=2500.
        /// </summary>
        public Comando SetValuesDisplay
        {
            get
            {
                return new Comando()
                {
                    Cmd = "DISPLAY_CAMPO{0}={1}",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }

        /// <summary>
        /// Only {0} is filled, so display 3 yields PONTO_CAMPO=3,4.
        /// </summary>
        public Comando SetPointDecimalPlace
        {
            get
            {
                return new Comando()
                {
                    Cmd = "PONTO_CAMPO={0},4",
                    Timeout = 1000,
                    Retorno = string.Empty
                };
            }
        }
        #endregion

        #region Ports
        public UdpClient PortEthernet { get; set; }

        /// <summary>
        /// Set by OpenPorts and kept as the connected remote endpoint.
        /// </summary>
        private IPEndPoint IpAdress;
        #endregion

        /// <summary>
        /// Call this before any Alter_ method; until then PortEthernet is null and SendCommand
        /// fails. IPAddress.Parse throws on a host that is not an IP literal. Connect fixes the
        /// default destination, so later Send calls need no endpoint.
        /// </summary>
        public void OpenPorts(int port, string host)
        {
            IpAdress = new IPEndPoint(IPAddress.Parse(host), port);

            PortEthernet = new UdpClient();

            PortEthernet.Connect(IpAdress);
        }

        /// <summary>
        /// Appends Environment.NewLine, encodes as ASCII so non-ASCII characters become '?', and
        /// sends one datagram. It then blocks the calling thread for the timeout, so each command
        /// costs about a second. No reply is read: the method returns true or throws
        /// ExcecaoAutomacao.
        /// </summary>
        private bool SendCommand(string command, int timeout)
        {
            try
            {
                var bData = Encoding.ASCII.GetBytes(command + Environment.NewLine);

                PortEthernet.Send(bData, bData.Length);

                Thread.Sleep(timeout);

                return true;
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage());
            }
        }

        /// <summary>
        /// Exceptions from SendCommand arrive already wrapped in ExcecaoAutomacao and are wrapped
        /// again here.
        /// </summary>
        public void Alter_Brightness(int value)
        {
            try
            {
                SendCommand(string.Format(SetBrightness.Cmd, value), SetBrightness.Timeout);
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage());
            }
        }

        public void Alter_EffectBlinking(int value)
        {
            try
            {
                SendCommand(string.Format(SetEffectBlinking.Cmd, value), SetEffectBlinking.Timeout);
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage());
            }
        }

        public void Alter_PointDecimalPlace(int IdDisplay)
        {
            try
            {
                SendCommand(string.Format(SetPointDecimalPlace.Cmd, IdDisplay), SetPointDecimalPlace.Timeout);
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage());
            }
        }

        public void Alter_ValuesDisplay(Produtos value)
        {
            try
            {
                // Rounds to 3 places, writes it with a dot whatever the culture, strips the dot and
                // right-pads to 4 digits: 2.5 gives "2.5", then "25", then "2500".
                var venda = Math.Round(value.Valor_Venda.Value, 3).ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", string.Empty).PadRight(4, '0');

                SendCommand(string.Format(SetValuesDisplay.Cmd, value.Codigo_PlacarEletronico, venda), SetValuesDisplay.Timeout);

                // The decimal point command for the same display follows the value, so one call
                // blocks for about two seconds.
                Alter_PointDecimalPlace(value.Codigo_PlacarEletronico);
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage());
            }
        }
    }
}

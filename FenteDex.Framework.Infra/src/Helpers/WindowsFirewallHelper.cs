using NetFwTypeLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;


namespace FenteDex.Framework.Infra.Helpers;

public class WindowsFirewallHelper
{
    /// <summary>
    /// Responsável por realizar a abertura da porta no firewall
    /// </summary>
    /// <param name="port">Numero da porta a ser aberta</param>
    public static void OpenPort(int port)
    {
        // The COM objects are created from their ProgIDs; this requires Windows Firewall and
        // usually administrator rights, or Add throws.
        INetFwRule firewallRule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
        firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
        firewallRule.Description = $"Abre a porta: {port}, utilizada pelo SelfHosting. Essa porta não será fechada automaticamente, caso a porta seja mudada nas configurações do aplicativo, essa regra deve ser removida";
        firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
        firewallRule.Enabled = true;
        firewallRule.InterfaceTypes = "All";
        firewallRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
        firewallRule.LocalPorts = port.ToString();
        // RemoveRule finds the rule by this exact name, so both texts must stay identical
        // including the trailing period.
        firewallRule.Name = $"Abre a porta: {port}, utilizada pelo SelfHosting.";

        INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
        // Adding again for the same port creates a second rule with the same name, not an update.
        firewallPolicy.Rules.Add(firewallRule);
    }

    /// <summary>
    /// Responspavel por remover a regra do firewall
    /// </summary>
    /// <param name="port">Numero da porta existente na regra</param>
    public static void RemoveRule(int port)
    {
        INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
        // Remove deletes by name, so the string must match the Name set in OpenPort for the same
        // port.
        firewallPolicy.Rules.Remove($"Abre a porta: {port}, utilizada pelo SelfHosting.");
    }

    /// <summary>
    /// Responsável por retornar se uma porta está livre ou não
    /// </summary>
    /// <param name="port">Número da porta a ser testada</param>
    /// <returns></returns>
    public static bool CheckPort(int port)
    {
        IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
        TcpConnectionInformation[] connections = properties.GetActiveTcpConnections();

        // TCP connections and TCP listeners are checked; a port in use only by UDP still counts as
        // free here.
        return connections.All(tcpi => tcpi.LocalEndPoint.Port != port)
            && properties.GetActiveTcpListeners().All(ep => ep.Port != port);
    }

    /// <summary>
    /// Metodo responsável por validar se uma porta está em uso.
    /// </summary>
    /// <param name="myPort">Porta a ser testada</param>
    /// <returns></returns>
    public static bool IsAvalaible(int myPort)
    {
        var ports = new List<int>();

        var properties = IPGlobalProperties.GetIPGlobalProperties();

        // Active connections, TCP listeners and UDP listeners are merged, so a port is reported as
        // available only when none of the three uses it, on any local address.
        var tcpConnectionPorts = properties.GetActiveTcpConnections().Select(a => a.LocalEndPoint.Port).ToList();
        ports.AddRange(tcpConnectionPorts);

        var tcpListenerPorts = properties.GetActiveTcpListeners().Select(a => a.Port).ToList();
        ports.AddRange(tcpListenerPorts);

        var udpListenerPorts = properties.GetActiveUdpListeners().Select(a => a.Port).ToList();
        ports.AddRange(udpListenerPorts);

        return !ports.Any(a => a == myPort);
    }

    /// <summary>
    /// Verifica se a porta está livre tentando conectar nela
    /// </summary>
    /// <param name="port">Porta a ser verificada</param>
    /// <returns></returns>
    public static bool IsListen(int port)
    {
        try
        {
            // The port is treated as taken only if a TCP connection to the first IPv4 address
            // returned for localhost succeeds; every exception path returns true.
            System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

            //conecta a socket  
            IPAddress ip = Dns.GetHostAddresses("localhost").First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);

            // The first IPv4 address is taken, because localhost may resolve to IPv6 (::1) first,
            // which this IPv4 socket cannot connect to.
            socket.Connect(ip, port);

            //Se conseguiu conectar quer dizer que não está livre, retorna falso  
            if(socket.Connected)
            {
                socket.Close();
                return false;
            }

            socket.Close();
        }
        catch(System.Net.Sockets.SocketException ex)
        {
            //se a conexão foi recusada então a porta está livre  
            if(ex.ErrorCode == 10061) //código de conexão recusada  
            {
                return true;
            }
            else
            {
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Mata o processo associado a porta
    /// </summary>
    /// <param name="port">Porta a ser eliminada</param>
    /// <returns></returns>
    public static bool IsKillPort(int port)
    {
        // Runs netstat each call; if netstat exits non-zero an exception propagates out instead of
        // returning false.
        var allProcesses = GetAllProcesses();

        bool killResult;
        if(allProcesses.Any(p => p.Port == port))
        {
            try
            {
                // Only the first process found on the port is killed; a local-port match also
                // includes processes that are merely connected from that port number.
                System.Diagnostics.Process.GetProcessById(allProcesses.First(p => p.Port == port).PID).Kill();
                killResult = true;
            }
            catch(Exception)
            {
                killResult = false;
            }
        }
        else
        {
            // false means either that no process uses the port or that killing it failed.
            return false;
        }

        return killResult;
    }

    /// <summary>
    /// Obtém os processos que estão consumindo a porta
    /// </summary>
    /// <returns></returns>
    private static List<PRC> GetAllProcesses()
    {
        var startInfo = new System.Diagnostics.ProcessStartInfo();
        startInfo.FileName = "netstat.exe";
        // -a lists all connections and listeners, -n keeps addresses numeric so the port can be
        // parsed, and -o adds the owning PID as the last column.
        startInfo.Arguments = "-a -n -o";
        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
        startInfo.UseShellExecute = false;
        startInfo.RedirectStandardInput = true;
        startInfo.RedirectStandardOutput = true;
        startInfo.RedirectStandardError = true;

        var p = new System.Diagnostics.Process() { StartInfo = startInfo };
        p.Start();

        // Output is read to the end before WaitForExit; waiting first could block if netstat
        // filled the redirected output buffer.
        var output = p.StandardOutput.ReadToEnd();

        p.WaitForExit();

        if(p.ExitCode != 0)
        {
            throw new Exception("somethign broke");
        }

        // Lines are split on CRLF; the header and blank or short lines are skipped below.
        var lines = Regex.Split(output, "\r\n");

        var lineEntry = new List<PRC>();

        foreach(var line in lines)
        {
            if(line.Trim().StartsWith("Proto"))
            {
                continue;
            }

            var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            var length = parts.Length;

            // Lines of two or fewer parts, such as titles, carry no PID and are skipped; int.Parse
            // throws on any other line whose columns do not fit this layout.
            if(length <= 2)
            {
                continue;
            }

            lineEntry.Add(new PRC()
            {
                Protocol = parts[0],
                Port = int.Parse(parts[1].Split(':').Last()),
                PID = int.Parse(parts[length - 1])
            });
        }

        return lineEntry;
    }
}

/// <summary>
/// One line of netstat -a -n -o: protocol, local port and owning process id.
/// </summary>
public class PRC
{
    public string Protocol { get; set; }
    public int Port { get; set; }
    public int PID { get; set; }
}

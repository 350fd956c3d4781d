// Stand-in for an SMTP server (RFC 5321 with STARTTLS, RFC 3207): accepts mail on a loopback port and stores
// each message as a .eml file in a folder, with the envelope sender and recipients as X-Envelope-* lines on
// top. It relays nothing and asks for no sign-in (over TLS it takes an OAuth2 sign-in, AUTH XOAUTH2,
// without checking the token); STARTTLS uses a self-signed certificate made at start (for localhost and
// 127.0.0.1, written as <mail folder>.crt). Start it with
// OPENSSL_CONF=openssl.cnf of this folder so that TLS 1.0 clients (Mono's SmtpClient) are served.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Text;

namespace Smtp;

public sealed class SmtpServer : IDisposable
{
    readonly TcpListener _listener;
    readonly string _folder;
    readonly X509Certificate2 _certificate = CreateCertificate();

    public SmtpServer(int port, string folder)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _folder = folder;
        Directory.CreateDirectory(folder);
        // The certificate beside the mail folder, for clients that must trust it (Mono: cert-sync --user).
        File.WriteAllText(Path.TrimEndingDirectorySeparator(Path.GetFullPath(folder)) + ".crt", _certificate.ExportCertificatePem());
    }

    public void Start()
    {
        _listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                _ = Task.Run(() => Serve(client));
            }
        });
    }

    async Task Serve(TcpClient client)
    {
        using (client)
        {
            Stream stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.Latin1);
            var writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
            string from = null;
            var to = new List<string>();
            bool secure = false;
            await writer.WriteLineAsync("220 localhost SMTP stand-in ready");
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    var verb = line.Split(' ', 2)[0].ToUpperInvariant();
                    var argument = line.Length > verb.Length ? line[(verb.Length + 1)..] : "";
                    switch (verb)
                    {
                        case "EHLO":
                            await writer.WriteLineAsync("250-localhost");
                            await writer.WriteLineAsync(secure ? "250-AUTH XOAUTH2" : "250-STARTTLS");
                            await writer.WriteLineAsync("250-8BITMIME");
                            await writer.WriteLineAsync("250 SMTPUTF8");
                            break;
                        case "HELO":
                            await writer.WriteLineAsync("250 localhost");
                            break;
                        case "STARTTLS":
                            await writer.WriteLineAsync("220 Ready to start TLS");
                            var ssl = new SslStream(stream, false);
                            // Mono's SmtpClient asks for TLS 1.0 (SslProtocols.Default), so the older versions
                            // are offered too (OpenSSL 3 also needs openssl.cnf for them).
#pragma warning disable SYSLIB0039
                            await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions
                            {
                                ServerCertificate = _certificate,
                                EnabledSslProtocols = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 | SslProtocols.Tls13
                            });
#pragma warning restore SYSLIB0039
                            stream = ssl;
                            reader = new StreamReader(stream, Encoding.Latin1);
                            writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
                            secure = true;
                            from = null;
                            to.Clear();
                            break;
                        case "AUTH":
                            await writer.WriteLineAsync(secure ? "235 2.7.0 Accepted" : "530 Must issue a STARTTLS command first");
                            break;
                        case "MAIL":
                            from = Address(argument);
                            to.Clear();
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "RCPT":
                            if (from == null) { await writer.WriteLineAsync("503 MAIL first"); break; }
                            to.Add(Address(argument));
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "DATA":
                            if (to.Count == 0) { await writer.WriteLineAsync("554 No valid recipients"); break; }
                            await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            while ((line = await reader.ReadLineAsync()) != null && line != ".")
                                message.Append(line.StartsWith('.') ? line[1..] : line).Append("\r\n");
                            Store(from, to, message.ToString());
                            from = null;
                            to.Clear();
                            await writer.WriteLineAsync("250 OK queued");
                            break;
                        case "RSET":
                            from = null;
                            to.Clear();
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "NOOP":
                            await writer.WriteLineAsync("250 OK");
                            break;
                        case "QUIT":
                            await writer.WriteLineAsync("221 Bye");
                            return;
                        default:
                            await writer.WriteLineAsync("502 Command not implemented");
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (AuthenticationException e) { Console.Error.WriteLine(e.InnerException?.Message ?? e.Message); }
        }
    }

    /// <summary>"FROM:&lt;a@b&gt; SIZE=10" gives "a@b".</summary>
    static string Address(string argument)
    {
        var start = argument.IndexOf('<');
        var end = argument.IndexOf('>', start + 1);
        return start >= 0 && end > start ? argument[(start + 1)..end] : argument[(argument.IndexOf(':') + 1)..].Trim();
    }

    void Store(string from, List<string> to, string message)
    {
        var name = $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.eml";
        File.WriteAllText(Path.Combine(_folder, name),
            $"X-Envelope-From: {from}\r\nX-Envelope-To: {string.Join(", ", to)}\r\n" + message, Encoding.Latin1);
    }

    static X509Certificate2 CreateCertificate()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        // Its own authority, so that a client's trust store can hold it as a root.
        request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        // Re-imported so that SslStream on Linux gets a certificate with its private key.
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }

    public void Dispose() => _listener.Stop();
}

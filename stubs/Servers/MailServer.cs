// Stand-in for the mail server smtp.qq.com, not that server: on 127.0.0.1:25 it offers STARTTLS
// with a self-signed certificate that it makes at start, takes MAIL, RCPT and DATA, and keeps and
// prints each message that it gets.
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Servers
{
    public sealed class MailServer : LoopbackServer
    {
        public readonly X509Certificate2 Certificate;
        public readonly List<string> Messages = new List<string>();

        public MailServer() : base(25)
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=smtp.qq.com", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            Certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
            Start();
        }

        protected override void Serve(NetworkStream network)
        {
            Stream stream = network;
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
            writer.WriteLine("220 smtp.qq.com ESMTP");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "EHLO")
                {
                    writer.WriteLine("250-smtp.qq.com");
                    writer.WriteLine("250 STARTTLS");
                }
                else if (verb == "STARTTLS")
                {
                    writer.WriteLine("220 Ready to start TLS");
                    var tls = new SslStream(stream);
                    tls.AuthenticateAsServer(Certificate);
                    stream = tls;
                    reader = new StreamReader(tls);
                    writer = new StreamWriter(tls) { AutoFlush = true, NewLine = "\r\n" };
                }
                else if (verb == "DATA")
                {
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    var message = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        message.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                    lock (Messages) Messages.Add(message.ToString());
                    Console.WriteLine(message);
                    writer.WriteLine("250 OK: kept");
                }
                else if (verb == "QUIT")
                {
                    writer.WriteLine("221 Bye");
                    break;
                }
                else
                {
                    // Any other command, AUTH included, gets 250 OK here, with no check of sender,
                    // recipient or password, where an SMTP server answers AUTH with 334 or 235.
                    writer.WriteLine("250 OK");
                }
            }
        }
    }
}

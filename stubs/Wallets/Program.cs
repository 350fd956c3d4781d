// Stand-in for the PicPay and Ame wallet APIs: the program. Listens on 127.0.0.1 only (see PicPayServer.cs,
// AmeServer.cs). Usage: dotnet Wallets.dll [PicPay port (5090)] [Ame port (5091)]; point each wallet account's
// UrlPix at http://127.0.0.1:<port>/ecommerce/public/payments (PicPay) or http://127.0.0.1:<port>/transacoes/v1 (Ame).
using System;
using System.Threading;

namespace FenteDex.Stubs.Wallets
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var picpay = new PicPayServer(args.Length > 0 ? int.Parse(args[0]) : 5090))
            using (var ame = new AmeServer(args.Length > 1 ? int.Parse(args[1]) : 5091))
            {
                picpay.Start();
                ame.Start();
                Console.WriteLine($"PicPay stand-in on {picpay.Url}, Ame stand-in on {ame.Url}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

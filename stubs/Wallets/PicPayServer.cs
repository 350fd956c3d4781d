// Stand-in for PicPay's e-commerce payments API (appws.picpay.com/ecommerce/public/payments): a payment is
// created, its status read and it is cancelled (refunded once paid, expired before). Written from the calls of
// 008 IWallet_PicPay. A payment stays "created" until a caller posts /stub/pagar/{referenceId} (the payer's side).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json.Nodes;

namespace FenteDex.Stubs.Wallets
{
    public sealed class PicPayServer : WalletServer
    {
        private readonly Dictionary<string, JsonObject> _payments = new Dictionary<string, JsonObject>();

        public PicPayServer(int port) : base(port) { }

        protected override (int, JsonNode) Handle(string method, string[] path, NameValueCollection headers, JsonObject body)
        {
            if (string.IsNullOrEmpty(headers["x-picpay-token"]))
                return Error(401, "x-picpay-token ausente");

            // The routes are the last segments of the path, so any base path works.
            int i = Array.LastIndexOf(path, "payments");
            if (i >= 0 && i == path.Length - 1 && method == "POST")
                return Criar(body);
            if (i < 0 || i != path.Length - 3 || !_payments.TryGetValue(path[i + 1], out var payment))
                return Error(404, "Pagamento não encontrado");
            if (path[i + 2] == "status" && method == "GET")
                return (200, payment.DeepClone());
            if (path[i + 2] == "cancellations" && method == "POST")
                return Cancelar(payment, (string)body?["authorizationId"]);
            return Error(404, $"Rota não atendida: {method} {string.Join("/", path)}");
        }

        private (int, JsonNode) Criar(JsonObject body)
        {
            var referenceId = (string)body?["referenceId"];
            var value = (decimal?)body?["value"] ?? 0;
            if (string.IsNullOrEmpty(referenceId) || value <= 0)
                return Error(422, "referenceId e value são obrigatórios");
            if (_payments.ContainsKey(referenceId))
                return Error(422, "referenceId já utilizado");

            _payments[referenceId] = new JsonObject { ["referenceId"] = referenceId, ["status"] = "created", ["value"] = value, ["createdAt"] = Now(), ["updatedAt"] = Now() };
            var paymentUrl = $"{Url}/checkout/{referenceId}";
            return (200, new JsonObject { ["referenceId"] = referenceId, ["paymentUrl"] = paymentUrl, ["expiresAt"] = body["expiresAt"]?.DeepClone(), ["qrcode"] = new JsonObject { ["content"] = paymentUrl } });
        }

        protected override (int, JsonNode) Pagar(string id)
        {
            if (!_payments.TryGetValue(id, out var payment))
                return Error(404, "Pagamento não encontrado");
            if ((string)payment["status"] != "created")
                return Error(422, $"Pagamento com status {(string)payment["status"]}");
            payment["status"] = "paid";
            payment["authorizationId"] = Guid.NewGuid().ToString("N");
            payment["updatedAt"] = Now();
            return (200, payment.DeepClone());
        }

        private static (int, JsonNode) Cancelar(JsonObject payment, string authorizationId)
        {
            var status = (string)payment["status"];
            if (status != "created" && status != "paid")
                return Error(422, $"Pagamento com status {status} não pode ser cancelado");
            if (authorizationId != null && authorizationId != (string)payment["authorizationId"])
                return Error(422, "authorizationId não confere");

            payment["status"] = status == "paid" ? "refunded" : "expired";
            payment["cancellationId"] = Guid.NewGuid().ToString("N");
            payment["updatedAt"] = Now();
            return (200, new JsonObject { ["referenceId"] = (string)payment["referenceId"], ["cancellationId"] = (string)payment["cancellationId"] });
        }
    }
}

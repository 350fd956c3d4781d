// Stand-in for Ame Digital's transactions API (api-amedigital.sensedia.com/transacoes/v1): orders are created,
// read and deleted (cancelled, or refunded once paid). Written from the calls of 008 IWallet_Ame. An order has no
// payment (no status, NSU 0) until a caller posts /stub/pagar/{id} (the payer's side), which authorizes it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json.Nodes;

namespace FenteDex.Stubs.Wallets
{
    public sealed class AmeServer : WalletServer
    {
        private readonly Dictionary<string, JsonObject> _orders = new Dictionary<string, JsonObject>();
        private long _nsu;

        public AmeServer(int port) : base(port) { }

        protected override (int, JsonNode) Handle(string method, string[] path, NameValueCollection headers, JsonObject body)
        {
            if (string.IsNullOrEmpty(headers["client_id"]) || string.IsNullOrEmpty(headers["access_token"]))
                return Error(401, "client_id e access_token são obrigatórios");

            // The routes are the last segments of the path, so any base path works.
            int i = Array.LastIndexOf(path, "ordens");
            if (i >= 0 && i == path.Length - 1 && method == "POST")
                return Criar(body);
            if (i < 0 || i != path.Length - 2 || !_orders.TryGetValue(path[i + 1], out var order))
                return Error(404, "Ordem não encontrada");
            if (method == "GET")
                return (200, order.DeepClone());
            if (method == "DELETE")
                return Cancelar(order);
            return Error(404, $"Rota não atendida: {method} {string.Join("/", path)}");
        }

        private (int, JsonNode) Criar(JsonObject body)
        {
            var amount = (long?)body?["amount"] ?? 0;
            if (amount <= 0)
                return Error(400, "amount deve ser maior que zero");

            var id = Guid.NewGuid().ToString();
            var order = new JsonObject
            {
                ["id"] = id, ["title"] = (string)body["title"], ["description"] = (string)body["description"], ["amount"] = amount,
                ["type"] = (string)body["type"], ["currency"] = (string)body["currency"], ["attributes"] = body["attributes"]?.DeepClone(),
                ["qrCodeLink"] = $"{Url}/qrcode/{id}", ["createdAt"] = Now(), ["date"] = Now(),
            };
            _orders[id] = order;
            return (200, order.DeepClone());
        }

        protected override (int, JsonNode) Pagar(string id)
        {
            if (!_orders.TryGetValue(id, out var order))
                return Error(404, "Ordem não encontrada");
            if (order["status"] != null)
                return Error(409, $"Ordem com status {(string)order["status"]}");
            order["status"] = "AUTHORIZED";
            order["nsu"] = ++_nsu;
            order["idPagamento"] = Guid.NewGuid().ToString();
            order["date"] = Now();
            return (200, order.DeepClone());
        }

        private static (int, JsonNode) Cancelar(JsonObject order)
        {
            var status = (string)order["status"];
            if (status != null && status != "AUTHORIZED")
                return Error(409, $"Ordem com status {status} não pode ser cancelada");

            order["status"] = status == null ? "CANCELED" : "REFUNDED";
            if (status != null)
            {
                order["amountRefunded"] = (long)order["amount"];
                order["refundId"] = Guid.NewGuid().ToString();
                order["refundedAt"] = Now();
            }
            return (200, order.DeepClone());
        }
    }
}

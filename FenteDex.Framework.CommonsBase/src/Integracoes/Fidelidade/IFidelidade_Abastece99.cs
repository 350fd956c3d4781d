/*
 * Connects the point of sale to the Abastece99 loyalty service through a signed JSON POST API. It
 * checks connectivity, pushes the fuel product catalogue, validates a discount code against a
 * sale, and then confirms or cancels the resulting order. Every outbound call goes through
 * SendIntegration, which reads the key, secret and URL from the DFe system settings, signs the
 * path, timestamp, nonce and body with SHA-256, and sends the signature in the Authorization
 * header. ValidaCodigo turns the returned discounts into payment lines and an Autorizado event on
 * the shared Proxy_Fidelidade object. SendStatus later uses that object to confirm the sale with
 * its payments or to cancel it. The public methods log failures and return false or null instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;
using JSON = Newtonsoft.Json;

namespace FenteDex.Framework.CommonsBase.Integracoes.Fidelidade
{
  public class IFidelidade_Abastece99 : IFidelidade
  {
    /// <summary>
    /// Source name written into every log entry, except the general-error entry in SincronizaDados.
    /// </summary>
    protected const string ConstNameIntegradora = "ABASTECE99";

    /// <summary>
    /// Setting names in the DFe configuration group. The getters below pass the same strings as
    /// literals, so a rename must change both places.
    /// </summary>
    protected const string ConstS084_Field_DFe_Abastece99_Cnpj = "Abastece99_Cnpj";

    protected const string ConstS084_Field_DFe_Abastece99_Key = "Abastece99_Key";

    protected const string ConstS084_Field_DFe_Abastece99_Secret = "Abastece99_Secret";

    protected const string ConstS084_Field_DFe_Abastece99_Url = "Abastece99_Url";

    /// <summary>
    /// Backing field for the lazily created controller. It is null until the first settings or
    /// company read.
    /// </summary>
    private BaseController _baseCtrl;

    /// <summary>
    /// True only when all four settings (CNPJ, key, secret and URL) are non-empty. Each check reads
    /// the settings store again, because none of the getters cache their value.
    /// </summary>
    public bool isConfigurado
    {
      get
      {
        if (string.IsNullOrEmpty(this.Get_Cnpj) || string.IsNullOrEmpty(this.Get_Key) || string.IsNullOrEmpty(this.Get_Secret) || string.IsNullOrEmpty(this.Get_Url))
          return false;
        return true;
      }
    }

    public string Get_Cnpj
    {
      get
      {
        string sysConfig = this.baseCtrl.GetSysConfig<string>("Abastece99_Cnpj", string.Empty, BaseController.enum_SysConfig.DFe, "");
        return string.IsNullOrEmpty(sysConfig) ? string.Empty : sysConfig;
      }
    }

    /// <summary>
    /// Creates one BaseController per integration instance on first use and reuses it for every
    /// later settings, company and database-context lookup.
    /// </summary>
    private BaseController baseCtrl
    {
      get
      {
        if (this._baseCtrl == null)
          this._baseCtrl = new BaseController();
        return this._baseCtrl;
      }
    }

    /// <summary>
    /// Service or app tag handed to every log call so entries can be traced to the caller.
    /// </summary>
    private enum_ServiceOrApp eService { get; set; }

    /// <summary>
    /// Current UTC time as Unix seconds. It is used for the signature timestamp and the orderTime
    /// fields, so a call at 00:00:10 UTC on the epoch day gives 10.
    /// </summary>
    private long Get_TimeStamp => new DateTimeOffset(DateTime.Now.ToUniversalTime()).ToUnixTimeSeconds();

    private string Get_Url
    {
      get
      {
        string sysConfig = this.baseCtrl.GetSysConfig<string>("Abastece99_Url", string.Empty, BaseController.enum_SysConfig.DFe, "");
        return string.IsNullOrEmpty(sysConfig) ? string.Empty : sysConfig;
      }
    }

    private string Get_Key
    {
      get
      {
        string sysConfig = this.baseCtrl.GetSysConfig<string>("Abastece99_Key", string.Empty, BaseController.enum_SysConfig.DFe, "");
        return string.IsNullOrEmpty(sysConfig) ? string.Empty : sysConfig;
      }
    }

    private string Get_Secret
    {
      get
      {
        string sysConfig = this.baseCtrl.GetSysConfig<string>("Abastece99_Secret", string.Empty, BaseController.enum_SysConfig.DFe, "");
        return string.IsNullOrEmpty(sysConfig) ? string.Empty : sysConfig;
      }
    }

    /// <summary>
    /// The service tag is the only state set here. Settings are read on demand, so configuration
    /// changes are seen without recreating the object.
    /// </summary>
    public IFidelidade_Abastece99(enum_ServiceOrApp servico)
    {
      this.eService = servico;
    }

    /// <summary>
    /// Sends a heartbeat with the company CNPJ stripped of symbols. The service counts as active
    /// when a response body comes back at all. SendIntegration returns default (null) when the
    /// integration is not configured, so an unconfigured integration also reports false.
    /// </summary>
    public bool IsAtivo()
    {
      try
      {
        IFidelidade_Abastece99.Proxy_CheckCnn proxyCheckCnn = new IFidelidade_Abastece99.Proxy_CheckCnn()
        {
          gasStationID = this.baseCtrl.GetEmpresa.CNPJ.RemoveIlegalChars().RemoveSymbolsDiacritics()
        };
        // With a debugger attached, a fixed test station ID replaces the real CNPJ so that
        // development runs do not report as the live station.
        if (System.Diagnostics.Debugger.IsAttached)
          proxyCheckCnn.gasStationID = "T0000000000000";
        IFidelidade_Abastece99.Proxy_Root proxyCheckCnnResp = this.SendIntegration<IFidelidade_Abastece99.Proxy_Root>("/open/rms/heartbeat", proxyCheckCnn);
        if (proxyCheckCnnResp != null)
          Utility_Events.SavePathLogs($"*** HeartBeat (CHECK CNN) ***\n\nREQ :{JSON.JsonConvert.SerializeObject(proxyCheckCnn, Newtonsoft.Json.Formatting.Indented)}RESP:{JSON.JsonConvert.SerializeObject(proxyCheckCnnResp, Newtonsoft.Json.Formatting.Indented)}", "ABASTECE99", this.eService, enum_Notification.Medium, "IsAtivo");
        return proxyCheckCnnResp != null;
      }
      catch (WebException ex)
      {
        // HTTP errors are logged at Medium with the status and the server message, and all other
        // exceptions at High. Both paths return false.
        Utility_Events.SavePathLogs(this.MessageErrorHttpApi(ex), "ABASTECE99", this.eService, enum_Notification.Medium, "IsAtivo");
        return false;
      }
      catch (Exception ex)
      {
        Utility_Events.SavePathLogs(ex.FullMessage(false), "ABASTECE99", this.eService, enum_Notification.High, "IsAtivo");
      }
      return false;
    }

    /// <summary>
    /// Routes a sale event to the remote call that matches its status. Pendente and Confirmado both
    /// confirm the order, Venda tells them apart, and Cancelando cancels it. Any other status falls
    /// through to false without a request.
    /// </summary>
    public bool SendStatus(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
    {
      try
      {
        if (!this.isConfigurado)
          return false;
        switch (evento.Status)
        {
          case enum_ProgramaFidelidade_Evento.Pendente:
          case enum_ProgramaFidelidade_Evento.Confirmado:
            return this.Venda(data, evento);
          case enum_ProgramaFidelidade_Evento.Cancelando:
            return this.Cancelamento(data, evento);
        }
      }
      catch (WebException ex)
      {
        Utility_Events.SavePathLogs(this.MessageErrorHttpApi(ex), "ABASTECE99", this.eService, enum_Notification.Medium, "SendStatus");
      }
      catch (Exception ex)
      {
        Utility_Events.SavePathLogs(ex.FullMessage(false), "ABASTECE99", this.eService, enum_Notification.High, "SendStatus");
      }
      return false;
    }

    /// <summary>
    /// Sends the unsynchronised fuel products and returns their codes. It returns null when a
    /// debugger is attached, when the integration is not configured, when the query finds nothing,
    /// or on any error.
    /// </summary>
    public List<string> SincronizaDados(ContextModel dbContext)
    {
      try
      {
        if (System.Diagnostics.Debugger.IsAttached || !this.isConfigurado)
          return null;
        // Writes the heartbeat result to the console, so this adds one extra remote call before
        // the product sync.
        Console.Write(this.IsAtivo());
        // Picks products with no DataApp_Stamp, with an ANP code, not archived and linked to an
        // active tank. GROUP BY collapses a product that feeds several tanks into one row. The
        // column aliases match the Proxy_Sincronizar_Produtos property names so Dapper can map
        // them by name. productType starts as an empty string and is filled in below.
        IEnumerable<IFidelidade_Abastece99.Proxy_Sincronizar_Produtos> source = dbContext.Dapper_Query<IFidelidade_Abastece99.Proxy_Sincronizar_Produtos>("SELECT p.Código AS productCode,p.Descrição AS productDescription,'' AS productType,(CASE WHEN p.IsCombustivel = 1 THEN 1 ELSE 0 END) AS fuel,ROUND(p.Valor_Venda,2) AS price,(CASE WHEN ((p.Arquivo_Morto = 0) OR (t.Desativado = 0)) THEN 'ATIVO' ELSE 'INATIVO' END) AS status,p.CodigoDeBarra AS barcode,p.NCM AS ncm,p.IDANP AS anp FROM Produtos AS p WITH (NOLOCK) INNER JOIN [Tanques] AS t WITH (NOLOCK) ON p.Código = t.IDCombustivel WHERE (p.DataApp_Stamp IS NULL) AND (p.IDANP IS NOT NULL) AND (p.Arquivo_Morto = 0) AND (t.Desativado = 0) GROUP BY p.Código,p.Descrição,(CASE WHEN p.IsCombustivel = 1 THEN 1 ELSE 0 END),p.Valor_Venda,(CASE WHEN ((p.Arquivo_Morto = 0) OR (t.Desativado = 0)) THEN 'ATIVO' ELSE 'INATIVO' END),p.CodigoDeBarra,p.NCM,p.IDANP");
        if (source != null && source.Any<IFidelidade_Abastece99.Proxy_Sincronizar_Produtos>())
        {
          // Each key is a comma-joined list of ANP codes. The lookup below uses a substring test
          // on the whole key and takes the first entry that contains the code. For example,
          // 320102003 appears under both GASOLINA and GASOLINA_PREMIUM, so it resolves to GASOLINA
          // because that entry comes first.
          List<KeyValuePair<string, string>> noMapeados = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("810101001,420301003,420301005", "ETANOL"), new KeyValuePair<string, string>("810101002,810101005", "ETANOL_ADITIVADO"), new KeyValuePair<string, string>("320102001,320102003", "GASOLINA"), new KeyValuePair<string, string>("320102002,320102005", "GASOLINA_ADITIVADA"), new KeyValuePair<string, string>("420101001", "DIESEL"), new KeyValuePair<string, string>("420101002", "DIESEL_ADITIVADO"), new KeyValuePair<string, string>("420102003,420102004,420102005,420103001,420103002,420103003,420106002,820101012,820101013,820101015,820101035,820101003", "DIESEL_S500_ADITIVADO"), new KeyValuePair<string, string>("420105001,420106001,820101025,820101030,820101033,820101034", "DIESEL_S10_ADITIVADO"), new KeyValuePair<string, string>("320301001", "GASOLINA_PODIUM"), new KeyValuePair<string, string>("320102003,320102005", "GASOLINA_PREMIUM"), new KeyValuePair<string, string>("410101001,410101002,410102001,410102002,410103001", "QUEROSENE"), new KeyValuePair<string, string>("620505001", "GASOLINA_TROCA_OLEO") };
          foreach (IFidelidade_Abastece99.Proxy_Sincronizar_Produtos prod in source)
          {
            // The description-based ARLA and GNV checks come before the ANP table. A product whose
            // type matches neither and whose ANP code is in no key is sent as OUTRO.
            if (prod.productType.ToUpper().Contains("ARLA"))
              prod.productType = "ARLA32";
            else if (prod.productType.ToUpper().Contains("GNV"))
              prod.productType = "GNV";
            else if (!string.IsNullOrEmpty(prod.anp) && !string.IsNullOrEmpty(noMapeados.FirstOrDefault(a => a.Key.Contains(prod.anp)).Value))
              prod.productType = noMapeados.FirstOrDefault(a => a.Key.Contains(prod.anp)).Value;
            else
              prod.productType = "OUTRO";
          }
          IFidelidade_Abastece99.Proxy_Sincronizar proxyPreco = new IFidelidade_Abastece99.Proxy_Sincronizar()
          {
            gasStationID = this.baseCtrl.GetEmpresa.CNPJ.RemoveIlegalChars().RemoveSymbolsDiacritics(),
            requestId = Guid.NewGuid().ToString(),
            products = source.ToList<IFidelidade_Abastece99.Proxy_Sincronizar_Produtos>()
          };
          if (System.Diagnostics.Debugger.IsAttached)
            proxyPreco.gasStationID = "T0000000000000";
          // The timestamp and a fresh requestId are set just before sending, so the values in the
          // request match the moment of the call.
          proxyPreco.timestamp = this.Get_TimeStamp;
          proxyPreco.requestId = Guid.NewGuid().ToString();
          IFidelidade_Abastece99.Proxy_Root proxyPrecoResp = this.SendIntegration<IFidelidade_Abastece99.Proxy_Root>("/open/rms/productSync", proxyPreco);
          if (proxyPrecoResp != null)
            Utility_Events.SavePathLogs($"*** Sincronização Preços ***\n\nREQ :\n{JSON.JsonConvert.SerializeObject(proxyPreco, Newtonsoft.Json.Formatting.Indented)}RESP:\n{JSON.JsonConvert.SerializeObject(proxyPrecoResp, Newtonsoft.Json.Formatting.Indented)}", "ABASTECE99", this.eService, enum_Notification.Medium, "SincronizaDados");
          // Returns the product codes that were placed in the request, for the caller to mark as
          // sent.
          return proxyPreco != null ? proxyPreco.products.Select(a => a.productCode).ToList() : null;
        }
      }
      catch (WebException ex)
      {
        Utility_Events.SavePathLogs(this.MessageErrorHttpApi(ex), "ABASTECE99", this.eService, enum_Notification.Medium, "SincronizaDados");
        return null;
      }
      catch (Exception ex)
      {
        Utility_Events.SavePathLogs("SincronizaDados - Não foi possível atualizar as informações sobre os precos. \n" + ex.FullMessage(false), "", this.eService, enum_Notification.High, "SincronizaDados");
      }
      return null;
    }

    /// <summary>
    /// Validates the voucher for the current sale items and, when a response comes back, adds one
    /// discount payment per discounted item and an Autorizado event to data. It returns null when
    /// not configured or on an exception. When the response is null, it returns data with only the
    /// earlier authorization removed.
    /// </summary>
    public Proxy_Fidelidade ValidaCodigo(Proxy_Fidelidade data)
    {
      try
      {
        if (!this.isConfigurado)
          return null;
        // Before a new code is validated, the first earlier authorization on this sale is
        // cancelled remotely and its discount lines removed. This stops two discounts from
        // staying open for the same sale. The result of the cancellation is not checked.
        IEnumerable<Proxy_Fidelidade_Eventos> source = data.Eventos.Where(a => a.Status == enum_ProgramaFidelidade_Evento.Autorizado);
        if (source.Any<Proxy_Fidelidade_Eventos>())
        {
          this.Cancelamento(data, source.FirstOrDefault<Proxy_Fidelidade_Eventos>());
          data.Pgtos.RemoveAll(a => a.eTipo == enum_BeltaDex_TiposDescontos.PromocaoPostoFidelidade);
        }
        // The voucher code is upper-cased, and the order total is the sum of item values, not of
        // unit price times quantity. Unlike the other calls, the station ID here comes from
        // data.Empresa.Documento rather than the cleaned company CNPJ.
        IFidelidade_Abastece99.Proxy_Validacao proxyValidacaoReq = new IFidelidade_Abastece99.Proxy_Validacao()
        {
          attendantName = data.NomeAtendente,
          discountCode = data.CodigoVoucher.ToUpper(),
          gasStationID = System.Diagnostics.Debugger.IsAttached ? "T0000000000000" : data.Empresa.Documento,
          orderTime = this.Get_TimeStamp,
          requestId = Guid.NewGuid().ToString(),
          totalOrderAmount = data.Itens.Sum(s => s.Valor),
          orderItemList = data.Itens.Select(a => new IFidelidade_Abastece99.Proxy_Validacao_OrderItem()
          {
            productCode = a.Codigo,
            quantity = new float?(a.Qtde),
            totalAmount = new float?(a.Valor),
            unitPrice = new float?(a.ValorUnitario)
          }).ToList()
        };
        IFidelidade_Abastece99.Proxy_Root proxyValidacaoResp = this.SendIntegration<IFidelidade_Abastece99.Proxy_Root>("/open/rms/validateCode", proxyValidacaoReq);
        // Logged even when the response is null, so failed validations also leave the request in
        // the log.
        Utility_Events.SavePathLogs($"*** Valida Codigo ***\n\nREQ :{JSON.JsonConvert.SerializeObject(proxyValidacaoReq, Newtonsoft.Json.Formatting.Indented)}RESP:{JSON.JsonConvert.SerializeObject(proxyValidacaoResp, Newtonsoft.Json.Formatting.Indented)}", "ABASTECE99", this.eService, enum_Notification.Medium, "ValidaCodigo");
        if (proxyValidacaoResp != null)
        {
          foreach (IFidelidade_Abastece99.Proxy_DataItem item in proxyValidacaoResp.data.orderItems)
          {
            // The sale item is matched by product code, using the first item with that code. Its
            // Valor is the gross amount the discount is taken from.
            Proxy_Fidelidade_Itens proxyFidelidadeItens = data.Itens.FirstOrDefault(a => a.Codigo == item.productCode);
            float? discountAmount = item.discountAmount;
            // Items with a missing, zero or negative discount add no payment line.
            if (discountAmount.GetValueOrDefault() > 0.0f && discountAmount.HasValue)
            {
              Proxy_Fidelidade_Pagamentos fidelidadePagamentos = new Proxy_Fidelidade_Pagamentos()
              {
                eTipo = enum_BeltaDex_TiposDescontos.PromocaoPostoFidelidade,
                eFpgto = this.fnFP(string.Empty),
                CodigoProduto = item.productCode,
                ValorBruto = proxyFidelidadeItens.Valor
              };
              // Example: an item worth 100.00 for 20 units with a 5.00 discount gives ValorAD -5,
              // ValorLiquido 95 and ValorParamTipo -0.25, which is the discount per unit. A Qtde
              // of zero would make the per-unit value infinite, because float division does not
              // throw.
              fidelidadePagamentos.ValorAD = -discountAmount.Value;
              fidelidadePagamentos.ValorLiquido = proxyFidelidadeItens.Valor - discountAmount.Value;
              fidelidadePagamentos.ValorParamTipo = -(discountAmount.Value / proxyFidelidadeItens.Qtde);
              data.Pgtos.Add(fidelidadePagamentos);
            }
          }
          // IdRef stores the remote orderId. Together with the serialized request and response,
          // this event is what later confirmations and cancellations work from.
          data.Eventos.Add(new Proxy_Fidelidade_Eventos()
          {
            DataHoraEvento = DateTime.Now,
            IdRef = proxyValidacaoResp.data.orderId,
            jsonReq = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Validacao>(proxyValidacaoReq, true, false),
            jsonResp = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Root>(proxyValidacaoResp, true, false),
            Status = enum_ProgramaFidelidade_Evento.Autorizado
          });
        }
        return data;
      }
      catch (WebException ex)
      {
        Utility_Events.SavePathLogs(this.MessageErrorHttpApi(ex), "ABASTECE99", this.eService, enum_Notification.Medium, "ValidaCodigo");
      }
      catch (Exception ex)
      {
        Utility_Events.SavePathLogs(ex.FullMessage(false), "ABASTECE99", this.eService, enum_Notification.High, "ValidaCodigo");
      }
      return null;
    }

    /// <summary>
    /// Cancels the remote order identified by the sale's Autorizado authentication code. The
    /// receipt is sent only when the sale has a document link. On a non-null response, the given
    /// event receives the request and response JSON, and its IdRef is replaced by the response
    /// requestId. Exceptions are not caught here and reach the public caller's handler.
    /// </summary>
    private bool Cancelamento(
      Proxy_Fidelidade data,
      Proxy_Fidelidade_Eventos evento)
    {
      IFidelidade_Abastece99.Proxy_Cancelar proxyCancelar = new IFidelidade_Abastece99.Proxy_Cancelar()
      {
        requestId = Guid.NewGuid().ToString(),
        orderId = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.Autorizado),
        orderTime = this.Get_TimeStamp,
        receipt = string.IsNullOrEmpty(data.LinkDocumento) ? null : data.LinkDocumento
      };
      IFidelidade_Abastece99.Proxy_Root proxyCancelar_Resp = this.SendIntegration<IFidelidade_Abastece99.Proxy_Root>("/open/rms/order/cancel", proxyCancelar);
      Utility_Events.SavePathLogs($"*** Cancelamento ***\n\nREQ :{JSON.JsonConvert.SerializeObject(proxyCancelar, Newtonsoft.Json.Formatting.Indented)}RESP:{JSON.JsonConvert.SerializeObject(proxyCancelar_Resp, Newtonsoft.Json.Formatting.Indented)}", "ABASTECE99", this.eService, enum_Notification.Medium, nameof (Cancelamento));
      if (proxyCancelar_Resp != null)
      {
        evento.jsonReq = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Cancelar>(proxyCancelar, true, false);
        evento.jsonResp = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Root>(proxyCancelar_Resp, true, false);
        evento.IdRef = proxyCancelar_Resp.data.requestId;
      }
      return proxyCancelar_Resp != null;
    }

    /// <summary>
    /// Builds a random string of the given length from 62 alphanumeric characters. Each character
    /// is drawn with the cryptographic RandomNumberGenerator.GetInt32(62), which returns 0 to 61. A
    /// length of zero or less gives an empty string.
    /// </summary>
    private string GenerateNonceStr(int length)
    {
      string nonceStr = string.Empty;
      string chars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
      int charCount = chars.Length;
      for (int index = length; index > 0; --index)
        nonceStr += chars[System.Security.Cryptography.RandomNumberGenerator.GetInt32(charCount)].ToString();
      return nonceStr;
    }

    /// <summary>
    /// Signs the newline-separated text method, path, timestamp, nonce, body and secret, with a
    /// newline after the secret too. It hashes that text as UTF-8 with SHA-256 and returns
    /// upper-case hex. A 32-byte hash always gives 64 characters. Any change in field order,
    /// separators or body text changes the signature.
    /// </summary>
    private string GenerateSignature(
      string Secret,
      string timeStamp,
      string nonceStr,
      string method,
      string path,
      string body)
    {
      using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
      {
        StringBuilder stringBuilder = new StringBuilder();
        string signedText = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n", method, path, timeStamp, nonceStr, body, Secret);
        foreach (byte hashByte in sha256.ComputeHash(Encoding.UTF8.GetBytes(signedText)))
          stringBuilder.Append(hashByte.ToString("x2"));
        return stringBuilder.ToString().ToUpper();
      }
    }

    /// <summary>
    /// Builds the payment list for a fiscal document by summing payment images per sale and per
    /// payment form and mapping each form to a label. It throws InvalidOperationException when the
    /// document is not found. When no payment images exist, the whole note total is reported as a
    /// single cash payment.
    /// </summary>
    private List<IFidelidade_Abastece99.Proxy_Venda_Payment> GetPgtos(int idNF)
    {
      using (ContextModel contextModel = this.baseCtrl.GetContextModel())
      {
        List<IFidelidade_Abastece99.Proxy_Venda_Payment> pgtos = new List<IFidelidade_Abastece99.Proxy_Venda_Payment>();
        NotasFiscais_Movimentos notasFiscaisMovimentos = contextModel.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == idNF) ?? throw new InvalidOperationException("Não identificado o documento fiscal!");
        // The sale IDs are taken from the document's items and are the only filter on payment and
        // change rows.
        List<int> ids = notasFiscaisMovimentos.NotasFiscais_Itens == null ? null : notasFiscaisMovimentos.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
        var list = contextModel.T011_ImagemDosMeiosDePagtoUtilizados.Where(fp => ids.Contains(fp.IDVenda.Value)).GroupBy(fp => new
        {
          IDVenda = fp.IDVenda,
          T011_FormaDePagto = fp.T011_FormaDePagto
        }).Select(g => new
        {
          IDVenda = g.Key.IDVenda,
          FormaDePagto = g.Key.T011_FormaDePagto,
          Valor = g.Sum<T011_ImagemDosMeiosDePagtoUtilizados>((Func<T011_ImagemDosMeiosDePagtoUtilizados, Decimal>) (p => p.T011_Valor))
        }).ToList();
        if (list.Any())
        {
          List<T012_ImagemDosMeiosDeTrocoUtilizados> imgTroco = contextModel.T012_ImagemDosMeiosDeTrocoUtilizados.Where(a => ids.Contains(a.IDVenda.Value)).ToList();
          foreach (var item in list)
          {
            IFidelidade_Abastece99.Proxy_Venda_Payment proxyVendaPayment = new IFidelidade_Abastece99.Proxy_Venda_Payment()
            {
              amount = (float) item.Valor
            };
            // Payment forms are classified by lower-case substring. A name containing cartão is
            // resolved from the card movements, one containing cheque becomes Cheque, and anything
            // else becomes Dinheiro.
            if (item.FormaDePagto.ToLower().Contains("cartão"))
            {
              var movCartoes = contextModel.Movimentacoes_em_Cartoes_de_Credito.Include(a => a.Cartoes_de_Credito).Where(a => a.Código_Venda == item.IDVenda).GroupBy(g => new
              {
                IsCartaoDeDebito = g.Cartoes_de_Credito.IsCartaoDeDebito,
                IsCarteiraDigital = g.Cartoes_de_Credito.IsCarteiraDigital,
                IsPix = g.Cartoes_de_Credito.IsPix,
                OperadoraDigital = g.Cartoes_de_Credito.OperadoraDigital
              }).Select(s => new
              {
                IsCartaoDeDebito = s.Key.IsCartaoDeDebito,
                IsCarteiraDigital = s.Key.IsCarteiraDigital,
                IsPix = s.Key.IsPix,
                OperadoraDigital = s.Key.OperadoraDigital,
                Valor = s.Sum<Movimentacoes_em_Cartoes_de_Credito>((Func<Movimentacoes_em_Cartoes_de_Credito, Decimal?>) (a => a.Valor))
              });
              // Card movements of the sale are grouped by card flags, and each group overwrites
              // type, so the last group decides. If the sale has no card movement, type stays
              // null. Pix wins over the wallet check when IsPix is set, or when a digital wallet
              // has OperadoraDigital equal to 1.
              foreach (var movCartao in movCartoes)
              {
                if (movCartao.IsPix || movCartao.IsCarteiraDigital && movCartao.OperadoraDigital.GetValueOrDefault() == 1)
                  proxyVendaPayment.type = "Pix";
                else if (movCartao.IsCarteiraDigital)
                  proxyVendaPayment.type = "Carteiras digitais";
                else if (!movCartao.IsCartaoDeDebito)
                  proxyVendaPayment.type = "Cartão de crédito";
                else
                  proxyVendaPayment.type = "Cartão de débito";
              }
            }
            else if (item.FormaDePagto.ToLower().Contains("cheque"))
              proxyVendaPayment.type = "Cheque";
            else
              proxyVendaPayment.type = "Dinheiro";
            if (imgTroco != null && imgTroco.Any<T012_ImagemDosMeiosDeTrocoUtilizados>())
            {
              // Change is matched to the payment by sale and by a case-insensitive comparison of the
              // payment form name, and only the first matching change row is subtracted. Example: 150.00
              // in cash with 20.00 cash change is reported as 130.00.
              T012_ImagemDosMeiosDeTrocoUtilizados troco = imgTroco.FirstOrDefault(a => a.IDVenda == item.IDVenda && a.T012_FormaDePagto.ToLower() == item.FormaDePagto.ToLower());
              if (troco != null)
                proxyVendaPayment.amount -= (float) troco.T012_Valor;
            }
            pgtos.Add(proxyVendaPayment);
          }
          return pgtos;
        }
        // Fallback when no payment images match the sale IDs, for example a document whose sales
        // have no recorded payments.
        pgtos.Add(new IFidelidade_Abastece99.Proxy_Venda_Payment()
        {
          type = "Dinheiro",
          amount = (float) notasFiscaisMovimentos.ValorTotalDaNota
        });
        return pgtos;
      }
    }

    private enum_BeltaDex_FormasPgto fnFP(string formaPagamento)
    {
      switch (formaPagamento)
      {
        case "Cartão de crédito":
          return enum_BeltaDex_FormasPgto.CartaoCredito;
        case "Cartão de débito":
          return enum_BeltaDex_FormasPgto.CartaoDebito;
        case "Carteiras digitais":
          return enum_BeltaDex_FormasPgto.SemiIntegrado_Celular;
        case "Cheque":
          return enum_BeltaDex_FormasPgto.Cheque;
        case "Dinheiro":
          return enum_BeltaDex_FormasPgto.Dinheiro;
        case "Pix":
          return enum_BeltaDex_FormasPgto.SemiIntegrado_Pix;
        default:
          return enum_BeltaDex_FormasPgto.Todos;
      }
    }

    /// <summary>
    /// Builds a readable error for logs from a failed HTTP call: the status code and description,
    /// then the trace ID and message when the body parses as Proxy_Root. If the cast or the JSON
    /// parse throws, the raw body is appended after whatever lines were already written. Without a
    /// response, only the exception message is reported.
    /// </summary>
    private string MessageErrorHttpApi(WebException ex)
    {
      StringBuilder stringBuilder = new StringBuilder();
      if (ex.Response != null)
      {
        string responseBody = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
        try
        {
          stringBuilder.AppendLine($"Codigo do Status: {((HttpWebResponse) ex.Response).StatusCode}");
          stringBuilder.AppendLine($"Descrição do Status: {((HttpWebResponse) ex.Response).StatusDescription}");
          stringBuilder.AppendLine();
          stringBuilder.AppendLine("Resposta Servidor:");
          IFidelidade_Abastece99.Proxy_Root proxyRoot = JSON.JsonConvert.DeserializeObject<IFidelidade_Abastece99.Proxy_Root>(responseBody);
          if (proxyRoot != null)
          {
            stringBuilder.AppendLine($"     * TraceId: {proxyRoot.trace_id}");
            stringBuilder.AppendLine($"     * Mensagem: {proxyRoot.errmsg}");
          }
        }
        catch (Exception)
        {
          stringBuilder.AppendLine($"\n\n{responseBody}");
        }
      }
      else
        stringBuilder.AppendLine($"Servidor não retornou resposta de erro, segue erro generico. \nErro: {ex.Message}");
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns default(T) without any request when not configured. Otherwise it serializes the
    /// payload once for signing, signs it as a POST to the given endpoint path, and posts it to the
    /// configured base URL. The method argument is the path, such as /open/rms/heartbeat, and is
    /// used both in the signature and in the request.
    /// </summary>
    private T SendIntegration<T>(string method, object values)
    {
      if (!this.isConfigurado)
        return default (T);
      string requestBody = Json.SerializeJson<object>(values, true, false);
      string timeStamp = this.Get_TimeStamp.ToString();
      string nonce = this.GenerateNonceStr(32);
      string requestSignature = this.GenerateSignature(this.Get_Secret, timeStamp, nonce, "POST", method, requestBody);
      IFidelidade_Abastece99.Proxy_Request proxyRequest = new IFidelidade_Abastece99.Proxy_Request()
      {
        api_key = this.Get_Key,
        nonce_string = nonce,
        signature = requestSignature,
        timestamp = timeStamp
      };
      // The Authorization header is the DIDI-AUTH-SHA256 prefix, a pipe, and the JSON of the key,
      // nonce, timestamp and signature. The remote side recomputes the signature from the same
      // body, so the signed text must match what is actually posted.
      return RestHelper.PostResponse<T>(this.Get_Url, method, values, new Dictionary<string, string>()
      {
        {
          "Authorization",
          "DIDI-AUTH-SHA256|" + Json.SerializeJson<IFidelidade_Abastece99.Proxy_Request>(proxyRequest, true, false)
        }
      });
    }

    /// <summary>
    /// Confirms the order for the sale. A Pendente event is treated as contingency and sent without
    /// a receipt. Payments are read from the fiscal document idNF, and GetPgtos throws when that
    /// document does not exist. On a non-null response, the event gets the request and response
    /// JSON, and IdRef is set to the response requestId.
    /// </summary>
    private bool Venda(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
    {
      bool isContingencia = evento.Status == enum_ProgramaFidelidade_Evento.Pendente;
      IFidelidade_Abastece99.Proxy_Venda venda = new IFidelidade_Abastece99.Proxy_Venda();
      venda.requestId = Guid.NewGuid().ToString();
      venda.orderId = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.Autorizado);
      venda.orderTime = this.Get_TimeStamp;
      venda.receipt = isContingencia ? null : data.LinkDocumento;
      venda.paymentMethod = this.GetPgtos(data.idNF.ToInteger());
      IFidelidade_Abastece99.Proxy_Root result = this.SendIntegration<IFidelidade_Abastece99.Proxy_Root>("/open/rms/order/confirm", venda);
      Utility_Events.SavePathLogs($"*** Vendas ({(isContingencia ? "CONTINGENCIA" : "CONFIRMAÇÃO")}) ***\n\nREQ :{JSON.JsonConvert.SerializeObject(venda, Newtonsoft.Json.Formatting.Indented)}\nRESP:{JSON.JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented)}", "ABASTECE99", this.eService, enum_Notification.Medium, "Venda");
      if (result != null)
      {
        evento.jsonReq = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Venda>(venda, true, false);
        evento.jsonResp = Json.SerializeJson<IFidelidade_Abastece99.Proxy_Root>(result, true, false);
        evento.IdRef = result.data.requestId;
      }
      return result != null;
    }

    /// <summary>
    /// Cancel request body. NullValueHandling.Ignore drops only null values, so in Newtonsoft
    /// output the long orderTime is always written, and receipt disappears when it is null.
    /// </summary>
    private class Proxy_Cancelar
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string requestId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string orderId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string receipt { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public long orderTime { get; set; }
    }

    /// <summary>
    /// Heartbeat body carrying only the station ID.
    /// </summary>
    private class Proxy_CheckCnn
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string gasStationID { get; set; }
    }

    /// <summary>
    /// Payload inside every response. ValidaCodigo reads orderId and orderItems, while Venda and
    /// Cancelamento read requestId.
    /// </summary>
    private class Proxy_Data
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string uuid { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string orderId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string requestId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? totalDiscountedOrderAmount { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? totalDiscount { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public List<IFidelidade_Abastece99.Proxy_DataItem> orderItems { get; set; }
    }

    /// <summary>
    /// Per-item result of a validation. discountAmount is the amount taken off that item's total.
    /// </summary>
    private class Proxy_DataItem
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string uuid { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string productCode { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? discountAmount { get; set; }
    }

    /// <summary>
    /// Authentication fields serialized into the Authorization header. It has no JSON attributes,
    /// so every property is written under its own name.
    /// </summary>
    private class Proxy_Request
    {
      public string api_key { get; set; }

      public string nonce_string { get; set; }

      public string timestamp { get; set; }

      public string signature { get; set; }
    }

    /// <summary>
    /// Response envelope used for both successful replies and error bodies. MessageErrorHttpApi
    /// reads trace_id and errmsg from it.
    /// </summary>
    private class Proxy_Root
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string errmsg { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public IFidelidade_Abastece99.Proxy_Data data { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string trace_id { get; set; }
    }

    /// <summary>
    /// Product sync request sent to productSync with one entry per product returned by the query.
    /// </summary>
    private class Proxy_Sincronizar
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string requestId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string gasStationID { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public List<IFidelidade_Abastece99.Proxy_Sincronizar_Produtos> products { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public long timestamp { get; set; }
    }

    /// <summary>
    /// Row shape filled by Dapper from the sync query. fuel comes from the 1/0 CASE column, and
    /// price is the sale value rounded to two decimals.
    /// </summary>
    private class Proxy_Sincronizar_Produtos
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string productCode { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string productDescription { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string productType { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string status { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? price { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public bool fuel { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string ncm { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string anp { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string barcode { get; set; }
    }

    /// <summary>
    /// Code validation request. totalOrderAmount is a non-nullable float, so it is always written
    /// even when it is zero.
    /// </summary>
    private class Proxy_Validacao
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string requestId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string gasStationID { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string attendantName { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string discountCode { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float totalOrderAmount { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public long orderTime { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public List<IFidelidade_Abastece99.Proxy_Validacao_OrderItem> orderItemList { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string gasStationOrderId { get; set; }
    }

    /// <summary>
    /// Sale line sent for validation. The nullable floats are always set from the sale item, so
    /// none are dropped.
    /// </summary>
    private class Proxy_Validacao_OrderItem
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string productCode { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? totalAmount { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? quantity { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float? unitPrice { get; set; }
    }

    /// <summary>
    /// Order confirmation body. paymentMethod holds the list built by GetPgtos.
    /// </summary>
    private class Proxy_Venda
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string requestId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string orderId { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string receipt { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public long orderTime { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public List<IFidelidade_Abastece99.Proxy_Venda_Payment> paymentMethod { get; set; }
    }

    /// <summary>
    /// One payment entry for confirmation. amount is the summed value for that sale and payment
    /// form minus any matching change, cast from decimal to float.
    /// </summary>
    private class Proxy_Venda_Payment
    {
      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public string type { get; set; }

      [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
      public float amount { get; set; }
    }
  }
}

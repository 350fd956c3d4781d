/*
 * Synchronises fuel prices and per-customer discounts with the CLUBGAS loyalty service. The CNPJ
 * that identifies that customer is read from the DFe system configuration through a lazily created
 * BaseController, and it gates both isConfigurado and the price query. SincronizaDados runs a SQL
 * query, posts the rows through SendIntegration, logs the request on success and returns the ids
 * of the products sent. SendStatus, IsAtivo and ValidaCodigo return fixed values without any
 * external call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.CommonsBase.Integracoes;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase.Integracoes.Fidelidade
{
    public class IFidelidade_ClubGas : IFidelidade
    {
        # region [ Vars ]

        /// <summary>
        /// Used both as the header line and as the log category in the success log.
        /// </summary>
        protected const string ConstNameIntegradora = "CLUBGAS";
        /// <summary>
        /// Configuration key under the DFe section that holds the CNPJ of the CLUBGAS customer
        /// record.
        /// </summary>
        protected const string ConstS084_Field_DFe_ClubGas_Cnpj = "ClubGas_Cnpj";

        private BaseController _baseCtrl;

        # endregion [ Vars ]

        #region [ Get's ]

        public bool isConfigurado
        {
            get
            {
                // Get_Cnpj is re-read from configuration on every access, so this reflects the
                // current setting.
                if (string.IsNullOrEmpty(Get_Cnpj))
                {
                    return false;
                }

                return true;
            }
        }

        public string Get_Cnpj
        {
            get
            {
                string cnpj = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_ClubGas_Cnpj, string.Empty, BaseController.enum_SysConfig.DFe, "");
                if (string.IsNullOrEmpty(cnpj))
                {
                    return string.Empty;
                }

                return cnpj;
            }
        }

        /// <summary>
        /// Creates the BaseController on first use and reuses it for later calls on the same
        /// instance.
        /// </summary>
        private BaseController baseCtrl
        {
            get
            {
                if (_baseCtrl == null)
                {
                    _baseCtrl = new BaseController();
                }

                return _baseCtrl;
            }
        }

        /// <summary>
        /// Set once by the constructor and passed to every log call to tag where the entry came
        /// from.
        /// </summary>
        private FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp eService { get; set; }

        #endregion [ Get's ]

        #region [ Construct ]

        public IFidelidade_ClubGas(FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp servico)
        {
            eService = servico;
        }

        #endregion [ Construct ]

        #region [ Publics Imediatos ]

        /// <summary>
        /// Returns true without sending anything.
        /// </summary>
        public bool SendStatus(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            return true;
        }

        /// <summary>
        /// Always reports the integration as active.
        /// </summary>
        public bool IsAtivo()
        {
            return true;
        }

        #endregion [ Publics Imediatos ]

        #region [ Publics Scheduller ]

        public List<string> SincronizaDados(ContextModel dbContext)
        {
            try
            {
                #region [ Query ]

                // Returns one row per fuel product that has an active tank, a non-empty IDANP, no
                // DataApp_Stamp and is not archived. The GROUP BY collapses products with several
                // tanks into one row. The inner join on preco keeps only products with a '*'
                // custom value for the client whose CPF+CGC equals @Cnpj. Discounts are zero or
                // negative: for type 0 (percent), a price of 6.00 and a value of -5 give -0.30;
                // for type 1 (unit price), 5.80 against 6.00 gives -0.20; for type 2, a negative
                // amount is kept as it is. Any positive result becomes 0.
                string query = "SELECT (SELECT TOP(1) CNPJ FROM [Empresa] WITH (NOLOCK)) Cnpj,0 Acrescimo,'' Aplicativo,p.Código IdProduto,0 Qtde,ISNULL(preco.Desconto, 0) Desconto,p.Descrição Combustivel,p.IDANP IdAnp,p.Valor_Venda Valor " +
                               "FROM [Produtos] p WITH (NOLOCK) " +
                               "INNER JOIN [Tanques] t WITH (NOLOCK) ON p.Código = t.IDCombustivel " +
                               "INNER JOIN (SELECT cvp.Produto ,CASE cvp.TipoValor WHEN 0 THEN (CASE WHEN cvp.Valor > 0 THEN 0 ELSE (p.Valor_Venda * (cvp.Valor / 100)) END)\t\t\t   /* Taxa A/D (%)   */ " + Environment.NewLine +
                               " WHEN 1 THEN (CASE WHEN (cvp.Valor - p.Valor_Venda) > 0 THEN 0 ELSE (cvp.Valor - p.Valor_Venda) END)  /* Valor Unitario */ " + Environment.NewLine +
                               " WHEN 2 THEN (CASE WHEN cvp.Valor > 0 THEN 0 ELSE cvp.Valor END)                                      /* Valor A/D (R$) */ " + Environment.NewLine +
                               " ELSE 0 END Desconto " +
                               "FROM [Produtos] p WITH (NOLOCK) " +
                               "INNER JOIN [Clientes - Valores Personalizados] cvp WITH (NOLOCK) ON p.Código = cvp.Produto " +
                               "INNER JOIN [Clientes] c WITH (NOLOCK) ON cvp.Cliente = c.Código " +
                               "WHERE (cvp.TipoFP = '*') AND (p.IsCombustivel = 1)AND (ISNULL(p.IDANP, '') <> '')AND ((c.CPF + c.CGC) = @Cnpj) AND (cvp.Produto = p.Código)) preco ON p.Código = preco.Produto " +
                               "WHERE (p.DataApp_Stamp IS NULL) AND (ISNULL(p.IDANP, '') <> '') AND (p.Arquivo_Morto = 0) AND (t.Desativado = 0) " +
                               "GROUP BY p.Código,p.IDANP,p.Descrição,p.Valor_Venda,preco.Desconto";

                #endregion [ Query ]

                // @Cnpj is bound from Get_Cnpj, so an empty CNPJ matches only clients whose
                // CPF+CGC is empty.
                var ret = dbContext.Dapper_Query<PrecoData>(query, new { Cnpj = Get_Cnpj });

                if (ret != null && ret.Any())
                {
                    // A null or false reply counts as failure and leads to a null return.
                    bool? flReturn = SendIntegration<bool?>("updateprecos", ret);

                    if (flReturn != null && flReturn.Value)
                    {
                        // The success log records the server URLs and the full request body.
                        Utility_Events.SavePathLogs($"{ConstNameIntegradora}\n" +
                                                    $"Servidores: {string.Join('\n', BaseController.SrvTS.Select(a => a.Url))}\n" +
                                                    $"REQ:\n{JsonConvert.SerializeObject(ret, Formatting.Indented)}",
                                                    ConstNameIntegradora, eService, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_Notification.LogNormal, "SincronizaDados");

                        return ret.Select(b => b.IdProduto).ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the null return.
                Utility_Events.SavePathLogs($"SincronizaDados - Não foi possível atualizar as informações sobre os precos. \n" +
                                            $"{ex.FullMessage(false)}",
                                            "", eService, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_Notification.LogErro, "SincronizaDados");
            }

            // Null covers no rows, a rejected post and an exception alike.
            return null;
        }

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        public Proxy_Fidelidade ValidaCodigo(Proxy_Fidelidade validacao)
        {
            return null;
        }

        #endregion [ Publics Scheduller ]

        #region [ Priv]

        private T SendIntegration<T>(string method, object values)
        {
            // Posts values under the given method name to the servers listed in
            // BaseController.SrvTS through RestHelper and returns its result as T.
            return RestHelper.TsPostResponseRedundacy<T>(method, BaseController.SrvTS, values, null, false, "", "", false, false, 5);
        }

        #endregion [ Priv ]
    }
}

using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    public class Table_Produto
    {
        /// <summary>
        /// Gets or sets the codigo.
        /// </summary>
        /// <value>The codigo.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String Codigo { get; set; }
        /// <summary>
        /// Gets or sets the descricao.
        /// </summary>
        /// <value>The descricao.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public String Descricao { get; set; }
        /// <summary>
        /// Gets or sets the unidade.
        /// </summary>
        /// <value>The unidade.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public String Unidade { get; set; }
        /// <summary>
        /// Gets or sets the NCM.
        /// </summary>
        /// <value>The NCM.</value>
        [ColumnAttribute(Order = 3, TypeName = "C")]
        public String NCM { get; set; }
        /// <summary>
        /// Gets or sets the grupo.
        /// </summary>
        /// <value>The grupo.</value>
        [ColumnAttribute(Order = 4, TypeName = "C")]
        public String Grupo { get; set; }
        /// <summary>
        /// Gets or sets the sub grupo.
        /// </summary>
        /// <value>The sub grupo.</value>
        [ColumnAttribute(Order = 5, TypeName = "C")]
        public String SubGrupo { get; set; }
        /// <summary>
        /// Gets or sets the combustivel.
        /// </summary>
        /// <value>The combustivel.</value>
        [ColumnAttribute(Order = 6, TypeName = "C")]
        public Int32 Combustivel { get; set; }
        /// <summary>
        /// Gets or sets the CFO p_ dentro_ UF.
        /// </summary>
        /// <value>The CFO p_ dentro_ UF.</value>
        [ColumnAttribute(Order = 7, TypeName = "C")]
        public String CFOP_Dentro_UF { get; set; }
        /// <summary>
        /// Gets or sets the CFO p_ fora_ UF.
        /// </summary>
        /// <value>The CFO p_ fora_ UF.</value>
        [ColumnAttribute(Order = 8, TypeName = "C")]
        public String CFOP_Fora_UF { get; set; }
        /// <summary>
        /// Gets or sets the origem.
        /// </summary>
        /// <value>The origem.</value>
        [ColumnAttribute(Order = 9, TypeName = "C")]
        public Int32 Origem { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ ICM s_ entrada.
        /// </summary>
        /// <value>The C s t_ ICM s_ entrada.</value>
        [ColumnAttribute(Order = 10, TypeName = "C")]
        public String CST_ICMS_Entrada { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ ICM s_ saida.
        /// </summary>
        /// <value>The C s t_ ICM s_ saida.</value>
        [ColumnAttribute(Order = 11, TypeName = "C")]
        public String CST_ICMS_Saida { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ PI s_ entrada.
        /// </summary>
        /// <value>The C s t_ PI s_ entrada.</value>
        [ColumnAttribute(Order = 12, TypeName = "C")]
        public String CST_PIS_Entrada { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ PI s_ saida.
        /// </summary>
        /// <value>The C s t_ PI s_ saida.</value>
        [ColumnAttribute(Order = 13, TypeName = "C")]
        public String CST_PIS_Saida { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ COFINS_ entrada.
        /// </summary>
        /// <value>The C s t_ COFINS_ entrada.</value>
        [ColumnAttribute(Order = 14, TypeName = "C")]
        public String CST_COFINS_Entrada { get; set; }
        /// <summary>
        /// Gets or sets the C s t_ COFINS_ saida.
        /// </summary>
        /// <value>The C s t_ COFINS_ saida.</value>
        [ColumnAttribute(Order = 15, TypeName = "C")]
        public String CST_COFINS_Saida { get; set; }
        /// <summary>
        /// Gets or sets the situacao tributaria.
        /// </summary>
        /// <value>The situacao tributaria.</value>
        [ColumnAttribute(Order = 16, TypeName = "C")]
        public String SituacaoTributaria { get; set; }
        /// <summary>
        /// Gets or sets the valor_ venda.
        /// </summary>
        /// <value>The valor_ venda.</value>
        [ColumnAttribute(Order = 17, TypeName = "C")]
        public Decimal Valor_Venda { get; set; }
        /// <summary>
        /// Gets or sets the aliquota.
        /// </summary>
        /// <value>The aliquota.</value>
        [ColumnAttribute(Order = 18, TypeName = "C")]
        public Decimal Aliquota { get; set; }
        /// <summary>
        /// Gets or sets the qtde_ atual.
        /// </summary>
        /// <value>The qtde_ atual.</value>
        [ColumnAttribute(Order = 19, TypeName = "C")]
        public Decimal Qtde_Atual { get; set; }
        /// <summary>
        /// Gets or sets the codigo barras.
        /// </summary>
        /// <value>The codigo barras.</value>
        [ColumnAttribute(Order = 20, TypeName = "C")]
        public String CodigoBarras { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this Is ativo.
        /// </summary>
        /// <value><c>true</c> if this Is ativo; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 21, TypeName = "C")]
        public Boolean IsAtivo { get; set; }
        /// <summary>
        /// Gets or sets the ANP.
        /// </summary>
        /// <value>The ANP.</value>
        [ColumnAttribute(Order = 22, TypeName = "C")]
        public String ANP { get; set; }
        /// <summary>
        /// Gets or sets the aplication.
        /// </summary>
        /// <value>The aplication.</value>
        [ColumnAttribute(Order = 23, TypeName = "TS")]
        public String Aplication { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Table_Produto"/> is comissao.
        /// </summary>
        /// <value><c>true</c> if comissao; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 24, TypeName = "TS")]
        public Boolean Comissao { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Table_Produto"/> is composto.
        /// </summary>
        /// <value><c>true</c> if composto; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 25, TypeName = "TS")]
        public Boolean Composto { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Table_Produto"/> is decimais.
        /// </summary>
        /// <value><c>true</c> if decimais; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 26, TypeName = "TS")]
        public Boolean Decimais { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Table_Produto"/> is desconto.
        /// </summary>
        /// <value><c>true</c> if desconto; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 27, TypeName = "TS")]
        public Boolean Desconto { get; set; }
        /// <summary>
        /// Gets or sets the OBS.
        /// </summary>
        /// <value>The OBS.</value>
        [ColumnAttribute(Order = 28, TypeName = "TS")]
        public String OBS { get; set; }
        /// <summary>
        /// Gets or sets the percentual_ desconto.
        /// </summary>
        /// <value>The percentual_ desconto.</value>
        [ColumnAttribute(Order = 29, TypeName = "TS")]
        public Decimal Percentual_Desconto { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Table_Produto"/> is servico.
        /// </summary>
        /// <value><c>true</c> if servico; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 30, TypeName = "TS")]
        public Boolean Servico { get; set; }
        /// <summary>
        /// Gets or sets the valor_ custo.
        /// </summary>
        /// <value>The valor_ custo.</value>
        [ColumnAttribute(Order = 31, TypeName = "TS")]
        public Decimal Valor_Custo { get; set; }
        /// <summary>
        /// Gets or sets the valor_ custo_ medio.
        /// </summary>
        /// <value>The valor_ custo_ medio.</value>
        [ColumnAttribute(Order = 32, TypeName = "TS")]
        public Decimal Valor_Custo_Medio { get; set; }
        /// <summary>
        /// Gets or sets the grupo ticket card.
        /// </summary>
        /// <value>The grupo ticket card.</value>
        [ColumnAttribute(Order = 33, TypeName = "TS")]
        public String GrupoTicketCard { get; set; }
        /// <summary>
        /// Gets or sets the qtde maxima por item ECF.
        /// </summary>
        /// <value>The qtde maxima por item ECF.</value>
        [ColumnAttribute(Order = 34, TypeName = "TS")]
        public Int32 QtdeMaximaPorItemECF { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is somente de uso interno.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is somente de uso interno; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 35, TypeName = "TS")]
        public Boolean IsSomenteDeUsoInterno { get; set; }
        /// <summary>
        /// Gets or sets the IAT.
        /// </summary>
        /// <value>The IAT.</value>
        [ColumnAttribute(Order = 36, TypeName = "TS")]
        public String IAT { get; set; }
        /// <summary>
        /// Gets or sets the IPPT.
        /// </summary>
        /// <value>The IPPT.</value>
        [ColumnAttribute(Order = 37, TypeName = "TS")]
        public String IPPT { get; set; }
        /// <summary>
        /// Gets or sets the tipo tributacao_ pis cofins.
        /// </summary>
        /// <value>The tipo tributacao_ pis cofins.</value>
        [ColumnAttribute(Order = 38, TypeName = "TS")]
        public String TipoTributacao_PisCofins { get; set; }
        /// <summary>
        /// Gets or sets the margem de lucro.
        /// </summary>
        /// <value>The margem de lucro.</value>
        [ColumnAttribute(Order = 39, TypeName = "TS")]
        public Decimal MargemDeLucro { get; set; }
        /// <summary>
        /// Gets or sets the tipo de item PARA SPEDFISCAL.
        /// </summary>
        /// <value>The tipo de item PARA SPEDFISCAL.</value>
        [ColumnAttribute(Order = 40, TypeName = "TS")]
        public String TipoDeItemParaSPEDFISCAL { get; set; }
        /// <summary>
        /// Gets or sets the valor de pauta.
        /// </summary>
        /// <value>The valor de pauta.</value>
        [ColumnAttribute(Order = 41, TypeName = "TS")]
        public Decimal ValorDePauta { get; set; }
        /// <summary>
        /// Gets or sets the taxa do ICM s_ de pauta.
        /// </summary>
        /// <value>The taxa do ICM s_ de pauta.</value>
        [ColumnAttribute(Order = 42, TypeName = "TS")]
        public Decimal TaxaDoICMSDePauta { get; set; }
        /// <summary>
        /// Gets or sets the bonificacao brinde_ tipo.
        /// </summary>
        /// <value>The bonificacao brinde_ tipo.</value>
        [ColumnAttribute(Order = 43, TypeName = "TS")]
        public String BonificacaoBrinde_Tipo { get; set; }
        /// <summary>
        /// Gets or sets the bonificacao brinde_ qtde.
        /// </summary>
        /// <value>The bonificacao brinde_ qtde.</value>
        [ColumnAttribute(Order = 44, TypeName = "TS")]
        public Int32 BonificacaoBrinde_Qtde { get; set; }
        /// <summary>
        /// Gets or sets the bonificacao brinde_ pontos.
        /// </summary>
        /// <value>The bonificacao brinde_ pontos.</value>
        [ColumnAttribute(Order = 45, TypeName = "TS")]
        public Int32 BonificacaoBrinde_Pontos { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [bonificacao brinde_ is permitir].
        /// </summary>
        /// <value><c>true</c> if [bonificacao brinde_ is permitir]; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 46, TypeName = "TS")]
        public Boolean BonificacaoBrinde_IsPermitir { get; set; }
        /// <summary>
        /// Gets or sets the C009_ ID_ PIS.
        /// </summary>
        /// <value>The C009_ ID_ PIS.</value>
        [ColumnAttribute(Order = 47, TypeName = "TS")]
        public Int32 C009_ID_PIS { get; set; }
        /// <summary>
        /// Gets or sets the C009_ ID_ COFINS.
        /// </summary>
        /// <value>The C009_ ID_ COFINS.</value>
        [ColumnAttribute(Order = 48, TypeName = "TS")]
        public Int32 C009_ID_COFINS { get; set; }
        /// <summary>
        /// Gets or sets the balanca CB_ casas decimais.
        /// </summary>
        /// <value>The balanca CB_ casas decimais.</value>
        [ColumnAttribute(Order = 49, TypeName = "TS")]
        public Int32 BalancaCB_CasasDecimais { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is balanca CB_ qtde.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is balanca CB_ qtde; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 50, TypeName = "TS")]
        public Boolean IsBalancaCB_Qtde { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is balanca CB_ valor.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is balanca CB_ valor; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 51, TypeName = "TS")]
        public Boolean IsBalancaCB_Valor { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is permitir alterar PVE m_ entrada NF.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is permitir alterar PVE m_ entrada NF; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 52, TypeName = "TS")]
        public Boolean IsPermitirAlterarPVEmEntradaNF { get; set; }
    }
}

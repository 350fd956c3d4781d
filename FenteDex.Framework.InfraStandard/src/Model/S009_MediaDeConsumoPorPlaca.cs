/*
 * Entity record for one row tied to a sale code and an IDCaixa, holding a timestamp, S009_KM,
 * S009_Litros, S009_Media and a required S009_Placa of at most 8 characters. S009_Media is stored
 * as given; nothing here derives it from the other values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class S009_MediaDeConsumoPorPlaca
    {
        public int S009_ID { get; set; }
        public int CodigoDeVenda { get; set; }
        public DateTime S009_DataHoraDoMovimento { get; set; }
        public int S009_KM { get; set; }
        public double S009_Litros { get; set; }
        public double S009_Media { get; set; }
        [Required, StringLength(8)]
        public string S009_Placa { get; set; }
        public int IDCaixa { get; set; }

        public virtual Codigos_de_Vendas Códigos_de_Vendas { get; set; }
        public virtual Movimentacoes Movimentacoes { get; set; }
    }
}

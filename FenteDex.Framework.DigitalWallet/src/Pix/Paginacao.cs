/*
 * Paging counters nested in Parametro, all optional Int32? values left out of serialized JSON when
 * null.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class Paginacao
	{
        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? paginaAtual { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? itensPorPagina { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? quantidadeDePaginas { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? quantidadeTotalDeItens { get; set; }
    }
}

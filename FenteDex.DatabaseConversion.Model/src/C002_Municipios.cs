namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Town row. C002_UF holds the state's sigla and is the key behind the C005_UF navigation
    /// (see DBEntities).
    /// </summary>
    public class C002_Municipios
    {
        public string C002_GeoCodigo { get; set; }
        public string C002_Nome { get; set; }
        public string C002_UF { get; set; }
        public int C002_ID { get; set; }
        public string C002_IDANP { get; set; }
        public string C002_InicioValidade { get; set; }
        public string C002_FinalValidade { get; set; }
    
        /// <summary>
        /// Navigation to the state row. Being virtual lets Entity Framework load it on demand
        /// through a proxy.
        /// </summary>
        public virtual C005_UF C005_UF { get; set; }
    }
}

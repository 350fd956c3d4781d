using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    /// <summary>
    /// Informações do(s) veículo(s)
    /// </summary>
    public class VeiculoTracao
    {
        #region Propriedades

        /// <summary>
        /// Campo de preenchimento livre do usuário, que julgar necessário incluir a fim de complementar a identificação / controle
        /// </summary>
        [XmlElement("cInt")]
        public string CodigoInterno { get; set; }

        /// <summary>
        /// Placa do veiculo
        /// </summary>
        [XmlElement("placa")]
        public string Placa { get; set; }

        /// <summary>
        /// RENAVAM do veiculo
        /// </summary>
        [XmlElement("RENAVAM")]
        public string Renavam { get; set; }

        /// <summary>
        /// Tara em KG
        /// </summary>
        [XmlElement("tara")]
        public string Tara { get; set; }

        /// <summary>
        /// Capacidade em KG
        /// </summary>
        [XmlElement("capKG")]
        public string CapacidadeEmKG { get; set; }

        /// <summary>
        /// Capacidade em M3
        /// </summary>
        [XmlElement("capM3")]
        public string CapacidadeEmM3 { get; set; }

        /// <summary>
        /// Informação dos proprietários do veiculo de tração ou veículo de tração.
        /// 
        /// Nota: De acordo com a Lei 11.442, de 5 de Janeiro de 2007, o proprietário do veículo deve ser o TRANSPORTADOR ou o CONTRATANTE DO TRANSPORTE. 
        /// Os condutores dos veículos não podem ser proprietários, CUSTE ISTO ÀS PENAS DA LEI (Lei 11.442, Artigo 4º, inciso VI)  
        /// </summary>
        [XmlElement("prop")]
        public Proprietarios Proprietarios { get; set; }

        /// <summary>
        /// Informações do condutor
        /// </summary>
        [XmlElement("condutor")]
        public List<VeiculoTracao_Condutor> Condutor { get; set; }

        /// <summary>
        /// Tipo de Rodado
        /// 
        /// Valores possíveis:
        /// 01 – Truck
        /// 02 – Toco
        /// 03 – Cavalo Mecânico
        /// 04 – Van
        /// 05 – Utilitário
        /// 06 – Outros
        /// </summary>
        [XmlElement("tpRod")]
        public string TipoRodado { get; set; }

        /// <summary>
        /// Tipo de Carroceria
        /// 
        /// Valores possíveis:
        /// 00 - Não Aplicável
        /// 01 - Aberta
        /// 02 - Fechada/Baú
        /// 03 - Granelera
        /// 04 - Porta Container
        /// 05 - Sider
        /// </summary>
        [XmlElement("tpCar")]
        public string TipoCarroceria { get; set; }

        /// <summary>
        /// Sigla do Estado
        /// </summary>
        [XmlElement("UF")]
        public string Uf { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// XmlSerializer needs this constructor. Properties are written in declaration order, so
        /// moving a property changes the element order in the generated XML. A null Condutor list
        /// writes no condutor element, and each driver becomes its own repeated element.
        /// </summary>
        public VeiculoTracao()
        {

        }
        #endregion
    }

    /// <summary>
    /// Informações do Condutor
    /// </summary>
    public class VeiculoTracao_Condutor
    {
        #region Propriedades

        /// <summary>
        /// Nome do Condutor
        /// </summary>
        [XmlElement("xNome")]
        public string NomeCondutor { get; set; }
        
        /// <summary>
        /// CPf do motorista
        /// </summary>
        [XmlElement("CPF")]
        public string Cpf { get; set; }

        #endregion

        #region Contrutor

        /// <summary>
        /// Kept for XmlSerializer. NomeCondutor is declared before Cpf, so xNome is written before
        /// CPF; swapping the properties would swap the elements.
        /// </summary>
        public VeiculoTracao_Condutor()
        {

        }

        #endregion
    }

    /// <summary>
    /// Informações do(s) veículo(s)
    /// </summary>
    public class VeiculoReboque
    {
        #region Propriedades

        /// <summary>
        /// Campo de preenchimento livre do usuário, que julgar necessário incluir a fim de complementar a identificação / controle
        /// </summary>
        [XmlElement("cInt")]
        public string CodigoInterno { get; set; }

        /// <summary>
        /// Placa do veiculo
        /// </summary>
        [XmlElement("placa")]
        public string Placa { get; set; }

        /// <summary>
        /// Renavam do veiculo
        /// </summary>
        [XmlElement("RENAVAM")]
        public string Renavam { get; set; }

        /// <summary>
        /// Tara em KG
        /// </summary>
        [XmlElement("tara")]
        public string Tara { get; set; }

        /// <summary>
        /// Capacidade em KG
        /// </summary>
        [XmlElement("capKG")]
        public string CapacidadeEmKG { get; set; }

        /// <summary>
        /// Capacidade em M3
        /// </summary>
        [XmlElement("capM3")]
        public string CapacidadeEmM3 { get; set; }

        /// <summary>
        /// Proprietários do veículo
        /// 
        /// Nota: De acordo com a Lei 11.442, de 5 de Janeiro de 2007, o proprietário do veículo deve ser o TRANSPORTADOR ou o CONTRATANTE DO TRANSPORTE. 
        /// Os condutores dos veículos não podem ser proprietários, CUSTE ISTO ÀS PENAS DA LEI (Lei 11.442, Artigo 4º, inciso VI)  
        /// </summary>
        [XmlElement("prop")]
        public Proprietarios Proprietarios { get; set; }

        /// <summary>
        /// Tipo carroceria
        /// 
        /// Valores possíveis:
        /// 00 - Não Aplicável
        /// 01 - Aberta
        /// 02 - Fechada/Baú
        /// 03 - Granelera
        /// 04 - Porta Container
        /// 05 - Sider
        /// </summary>
        [XmlElement("tpCar")]
        public string TipoCarroceria { get; set; }

        /// <summary>
        /// Sigla do estado
        /// </summary>
        [XmlElement("UF")]
        public string Uf { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Kept for XmlSerializer. Unlike VeiculoTracao, this class has no tpRod or condutor
        /// members, so a trailer never writes those elements. Declaration order still sets element
        /// order.
        /// </summary>
        public VeiculoReboque()
        {

        }

        #endregion
    }

    /// <summary>
    /// Informações dos Proprietarios dos Veículos 
    /// 
    /// Nota: De acordo com a Lei 11.442, de 5 de Janeiro de 2007, o proprietário do veículo deve ser o TRANSPORTADOR ou o CONTRATANTE DO TRANSPORTE. Os condutores dos veículos não podem ser proprietários, CUSTE ISTO ÀS PENAS DA LEI (Lei 11.442, Artigo 4º, inciso VI)  
    /// </summary>
    public class Proprietarios
    {
        #region Propriedades

        /// <summary>
        /// CPF do Proprietário
        /// </summary>
        [XmlElement("CPF")]
        public string Cpf { get; set; }

        /// <summary>
        /// CNPJ do Proprietário
        /// </summary>
        [XmlElement("CNPJ")]
        public string Cnpj { get; set; }

        /// <summary>
        /// RNTRC do Proprietário
        /// </summary>
        [XmlElement("RNTRC")]
        public string RNTRC { get; set; }

        /// <summary>
        /// Razão Social ou nome do proprietário
        /// </summary>
        [XmlElement("xNome")]
        public string RazaoSocialOuNomeProp { get; set; }

        /// <summary>
        /// Inscrição Estadual do Proprietário
        /// </summary>
        [XmlElement("IE")]
        public string Ie { get; set; }

        /// <summary>
        /// Sigla da UF do Proprietário
        /// </summary>
        [XmlElement("UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Tipo de Propriedade
        /// 
        /// Valores Possíveis:
        /// 0 - TAC Agregado
        /// 1 - TAC Independente
        /// 2 - Outros
        /// </summary>
        [XmlElement("tpProp")]
        public string TipoProprietário { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Kept for XmlSerializer. Cpf and Cnpj are both optional, and a null value writes no
        /// element. TipoProprietário contains a non-ASCII character but is mapped to "tpProp", so
        /// the element name in the XML is unaffected.
        /// </summary>
        public Proprietarios()
        {

        }

        #endregion
    }
}

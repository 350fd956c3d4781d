/*
 * Builds and updates XML for the NFSe document kind at version 1.00, selecting a private builder
 * for each TipoEvento. MakeXml sends each listed event type to its own builder, with Cancelamento
 * and Eventos sharing MakeXml_Evento, and throws for any other value. UpdateXml returns a result
 * only for Envio and throws NotImplementedException for every other event type. The private
 * builders, UpdateXml_Envia and QrCode all return string.Empty without reading their arguments.
 * The database context arrives through the constructor and stays available as DbContext.
 */
using System;

using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Model;

#pragma warning disable IDE1006 // Estilos de Nomenclatura
#pragma warning disable CS0162 // Foi detectado o código inacessível

namespace FenteDex.Services.Dfe.Communication
{
    public class INfse_v100 : ServiceController, IDocumento
    {
        #region Const

        private const string CONST_Versao = "1.00";
        private const string CONST_Modelo = "";

        #endregion

        #region [DBO] - Objects Virtual Propertys

            #region IDocumento Objects...

            /// <summary>
            /// Public setter: callers can replace the context given to the constructor at any time.
            /// </summary>
            public ContextModel DbContext { get;set; }
            
            /// <summary>
            /// Fixed to Documento.NFSe whatever the context holds, so callers can read the document
            /// kind from the instance.
            /// </summary>
            public Documento Doc {
                get { 
                    return Documento.NFSe; 
                }
            }

            /// <summary>
            /// Stores the context as received, with no null check, so a null context is kept and
            /// surfaces only where DbContext is later used.
            /// </summary>
            public INfse_v100(ContextModel dbContext)
            {
                this.DbContext = dbContext;
            }

        #endregion

        #region Métodos - xmlMaker

        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters) {

            // Cancelamento has no body of its own and falls through to Eventos, so both build via
            // MakeXml_Evento.
            switch (eTipo)
            {
            case TipoEvento.Envio:
                return MakeXml_Envia(parameters);
            case TipoEvento.Envio_ConsultaRecibo:
                return MakeXml_EnviaConsultaRecibo(parameters);
            case TipoEvento.Inutilizacao:
                return MakeXml_Inutilizacao(parameters);
            case TipoEvento.Download:
                return MakeXml_Download(parameters);
            case TipoEvento.Cancelamento:
            case TipoEvento.Eventos:
                return MakeXml_Evento(parameters);
            case TipoEvento.ConsultaCadastro:
                return MakeXml_ConsultaCadastro(parameters);
            case TipoEvento.ConsultaDestinadas:
                return MakeXml_ConsultaDestinadas(parameters);
            case TipoEvento.ConsultaStatusSefaz:
                return MakeXml_ConsultaStatusSefaz(parameters);
            case TipoEvento.ConsultaCsc:
                return MakeXml_ConsultaCsc(parameters);
            case TipoEvento.ConsultaSitDFe:
                return MakeXml_ConsultaSituacaoDfe(parameters);
            }

            // Reached only by a TipoEvento value that has no case above, because every listed case
            // returns.
            throw new NotImplementedException(
                "Tipo de Evento não implementado...");
        }


        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters) {

            // Only Envio returns from the switch; the other listed types break out and reach the
            // same throw as unlisted values.
            switch (eTipo) { 
            case TipoEvento.Envio:
                return UpdateXml_Envia(parameters);
            case TipoEvento.Envio_ConsultaRecibo:
            case TipoEvento.Inutilizacao:
            case TipoEvento.Cancelamento:
            case TipoEvento.Download:
            case TipoEvento.Eventos:
            case TipoEvento.ConsultaCadastro:
            case TipoEvento.ConsultaDestinadas:
            case TipoEvento.ConsultaStatusSefaz:
            case TipoEvento.ConsultaCsc:
            case TipoEvento.ConsultaSitDFe:
                break;
            }
            
            // For example, UpdateXml(TipoEvento.Cancelamento, p) breaks out of the switch and ends
            // here with NotImplementedException, as does any unlisted value.
            throw new NotImplementedException(
                "Tipo de Evento não implementado...");
        }

        /// <summary>
        /// Like every private builder below, this returns string.Empty whatever parameters holds,
        /// including null.
        /// </summary>
        private string MakeXml_ConsultaCadastro(ParametersMakeXml parameters) {
            return string.Empty;    
        }
        
        private string MakeXml_ConsultaCsc(ParametersMakeXml parameters) {
            return string.Empty;    
        }
        
        private string MakeXml_ConsultaDestinadas(ParametersMakeXml parameters) {
            return string.Empty;    
        }
        
        private string MakeXml_ConsultaSituacaoDfe(ParametersMakeXml parameters) {
            return string.Empty;    
        }

        private string MakeXml_ConsultaStatusSefaz(ParametersMakeXml parameters) {
            return string.Empty;    
                    
        }

        private string MakeXml_Envia(ParametersMakeXml parameters) {
            return string.Empty;    
        }

        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters) {
            return string.Empty;    
        }

        private string MakeXml_Inutilizacao(ParametersMakeXml parameters) {
            return string.Empty;    
        }

        private string MakeXml_Download(ParametersMakeXml parameters) {
            return string.Empty;    
        }
        
        private string MakeXml_Evento(ParametersMakeXml parameters) {
            return string.Empty;    
        }
        
        private string UpdateXml_Envia(ParametersMakeXml parameters) {
            return string.Empty;    
        }

        /// <summary>
        /// Takes the parameters, a digest value and a consultation URL, but reads none of them and
        /// returns string.Empty.
        /// </summary>
        private string QrCode(
                ParametersMakeXml parameters, 
                string            DigVal, 
                string            UrlConsulta)
        {
            return string.Empty;
        }   
        #endregion

        #endregion
    }
}

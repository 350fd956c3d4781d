/*
 * Turns an authorized CT-e XML into a DanfeViewModel and lays that model out as the blocks of a
 * DACTE printed through PDF Clown. A caller starts with ReadXml, which first replaces the PDF
 * File, its Document and the four Estilo objects, then deserializes the text with
 * Utils.UnSerializer and maps the tree through the nested CTe_ReadXml. Bloco_Todos, Bloco_Canhoto,
 * Bloco_Produtos and Bloco_Eventos then build block objects from that model with those styles, so
 * they must follow a ReadXml or RecreatePdfDocument call on the same instance. Each block
 * assembles its child lines and stacks in its constructor, and the nested elements paint text,
 * barcodes, logos and QR images in their Draw methods. Xml returns a built-in sample document for
 * the Autorizacao status.
 */
namespace FenteDex.Framework.DFe
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;
	using FenteDex.Framework.DFe.Blocos;
	using FenteDex.Framework.DFe.CT;
	using FenteDex.Framework.DFe.Elementos;
	using FenteDex.Framework.DFe.Graphics;
	using FenteDex.Framework.DFe.Modelo;
	using FenteDex.Framework.InfraStandard.Commons.Extensions;
	using org.pdfclown.documents;
	using org.pdfclown.files;

	/// <summary>
	/// Holds the current PDF File and Document and the four styles built for them, and hands out
	/// the CT-e blocks. Every ReadXml or RecreatePdfDocument call replaces all of that state, so
	/// blocks built before such a call keep styles tied to the earlier document.
	/// </summary>
	public class IDocAux_CTe : IDocAux
	{
		/// <summary>
		/// Each read returns a new list holding just Retrato; Bloco_Todos throws for a view model
		/// whose orientation is not in it.
		/// </summary>
		public List<Orientacao> OrientacaosDisponiveis
		{
			get
			{
				return new List<Orientacao>()
				{
					Orientacao.Retrato
				};
			}
		}

		/// <summary>
		/// Set only by RecreatePdfDocument and null until it runs; used for the additional data,
		/// modal and observations blocks.
		/// </summary>
		private Estilo EstiloAdt { get; set; }

		/// <summary>
		/// Set only by RecreatePdfDocument; used for the tax calculation block.
		/// </summary>
		private Estilo EstiloDiff { get; set; }

		/// <summary>
		/// Set only by RecreatePdfDocument and, unlike the other three, built with the 80mm flag
		/// fixed to false; used for the service value components block.
		/// </summary>
		private Estilo EstiloModificado { get; set; }

		/// <summary>
		/// Set only by RecreatePdfDocument; used for every remaining block, the canhoto and both
		/// tables.
		/// </summary>
		private Estilo EstiloPadrao { get; set; }

		/// <summary>
		/// Replaced on each RecreatePdfDocument call, so a reference taken earlier keeps pointing
		/// at the previous file.
		/// </summary>
		public File File { get; private set; }

		/// <summary>
		/// Assigned right after File from File.Document, so the two always belong together.
		/// </summary>
		public Document PdfDocument { get; private set; }

		/// <summary>
		/// Lists only Autorizacao, the one status for which Xml returns a non-empty sample.
		/// </summary>
		public List<StatusXML> XmlsDisponiveis
		{
			get
			{
				return new List<StatusXML>()
				{
					StatusXML.Autorizacao
				};
			}
		}

		/// <summary>
		/// Both readers in CTe_ReadXml compare the model code from the XML with this text and throw
		/// NotSupportedException on any other value.
		/// </summary>
		private const string Modelo = "57";

		private const string UrlSiteCTe = "www.cte.fazenda.gov.br/portal";

		public IDocAux_CTe()
		{
		}

		/// <summary>
		/// Builds the fourteen page blocks through Utils.AdicionarBloco in list order, passing the
		/// sheet width through unchanged; the last two get false as the final argument while all
		/// others get true. Each block also reports its own Posicao of Topo or Base. The styles
		/// come from instance fields, so this must run after ReadXml or RecreatePdfDocument.
		/// </summary>
		public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha)
		{
			// With Retrato as the only available orientation, any other value skips the list and
			// reaches the InvalidOperationException below.
			if (true == this.OrientacaosDisponiveis.Contains(viewModel.Orientacao))
			{
				return new List<BlocoBase>()
				{
					Utils.AdicionarBloco<CTe_BlocoIdentificacao>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoRemetente>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoDestinatario>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoExpedidor>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoRecebedor>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoTomador>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoCarga>(viewModel, this.EstiloPadrao, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoDadosAdicionais>(viewModel, this.EstiloAdt, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoModal>(viewModel, this.EstiloAdt, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoObservacoes>(viewModel, this.EstiloAdt, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoComponentesValor>(viewModel, this.EstiloModificado, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoCalculoImposto>(viewModel, this.EstiloDiff, widhtFolha, true),
					Utils.AdicionarBloco<CTe_BlocoEventos>(viewModel, this.EstiloPadrao, widhtFolha, false),
					Utils.AdicionarBloco<CTe_BlocoDadosAdicionaisEventos>(viewModel, this.EstiloPadrao, widhtFolha, false)
				};
			}
			throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade CTe!");
		}

		/// <summary>
		/// The receipt stub is built on its own rather than in Bloco_Todos, with EstiloPadrao and
		/// the same AdicionarBloco path.
		/// </summary>
		public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha)
		{
			return Utils.AdicionarBloco<CTe_BlocoCanhoto>(viewModel, this.EstiloPadrao, widhtFolha, true);
		}

		/// <summary>
		/// Despite the name, returns the table of referenced documents (Vm_CTe.Documentos); the
		/// sheet width argument is not passed on.
		/// </summary>
		public ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha)
		{
			return new CTe_BlocoTabelaDocumentos(viewModel, this.EstiloPadrao);
		}

		/// <summary>
		/// Returns the events table built from Vm_CTe.Eventos; the sheet width argument is not
		/// passed on.
		/// </summary>
		public ElementoBase Bloco_Eventos(DanfeViewModel viewModel, float widhtFolha)
		{
			return new CTe_BlocoTabelaEventos(viewModel, this.EstiloPadrao);
		}

		/// <summary>
		/// Order matters: the document and styles are recreated before parsing so the blocks built
		/// afterwards use styles bound to the document of this read. An error thrown by
		/// Utils.UnSerializer or the mapper therefore surfaces after the previous File has already
		/// been replaced.
		/// </summary>
		public DanfeViewModel ReadXml(string xml, Orientacao orientacao)
		{
			this.RecreatePdfDocument(orientacao);
			CTeProc_Root cteProc_Root = Utils.UnSerializer<CTeProc_Root>(xml);
			return (new CTe_ReadXml()).ReadXml(cteProc_Root, orientacao);
		}

		/// <summary>
		/// Creates a new PDF Clown File, takes its Document and builds the four styles against it.
		/// For three styles the flag is true when the orientation appears in Utils.Orientacao80mm;
		/// EstiloModificado gets false in every case. The numeric arguments are handed to
		/// Utils.CriarEstiloNew as written.
		/// </summary>
		public void RecreatePdfDocument(Orientacao orientacao)
		{
			this.File = new File();
			this.PdfDocument = this.File.Document;
			this.EstiloAdt = Utils.CriarEstiloNew(this.PdfDocument, Utils.Orientacao80mm.Contains<Orientacao>(orientacao), 5.75f, 6f);
			this.EstiloDiff = Utils.CriarEstiloNew(this.PdfDocument, Utils.Orientacao80mm.Contains<Orientacao>(orientacao), 4.75f, 8f);
			this.EstiloPadrao = Utils.CriarEstiloNew(this.PdfDocument, Utils.Orientacao80mm.Contains<Orientacao>(orientacao), 6f, 8f);
			this.EstiloModificado = Utils.CriarEstiloNew(this.PdfDocument, false, 6f, 6f);
		}

		/// <summary>
		/// Cancelamento and Evento map to methods that return empty text, and any status outside
		/// the three cases falls through to string.Empty, so only Autorizacao yields a document.
		/// </summary>
		public string Xml(StatusXML status)
		{
			switch (status)
			{
				case StatusXML.Autorizacao:
				{
					return this.Xml_Autorizacao();
				}
				case StatusXML.Cancelamento:
				{
					return this.Xml_Cancelamento();
				}
				case StatusXML.Evento:
				{
					return this.Xml_Evento();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns one fixed cteProc literal: the signed CTe with its infCte data and supplementary
		/// QR element, followed by the protCTe authorization block. It depends on no instance
		/// state, so it works before ReadXml.
		/// </summary>
		private string Xml_Autorizacao()
		{
			return "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><cteProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe52200735438493000120570010000000031632224120\" versao=\"3.00\"><ide><cUF>52</cUF><cCT>63222412</cCT><CFOP>5353</CFOP><natOp>Prestacao de servico de transporte a estabelecimento comerci</natOp><mod>57</mod><serie>1</serie><nCT>3</nCT><dhEmi>2020-07-08T12:01:14-03:00</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>0</cDV><tpAmb>1</tpAmb><tpCTe>0</tpCTe><procEmi>0</procEmi><verProc>2.0</verProc><cMunEnv>5218805</cMunEnv><xMunEnv>RIO VERDE</xMunEnv><UFEnv>GO</UFEnv><modal>01</modal><tpServ>0</tpServ><cMunIni>5218805</cMunIni><xMunIni>RIO VERDE</xMunIni><UFIni>GO</UFIni><cMunFim>5208707</cMunFim><xMunFim>GOIANIA</xMunFim><UFFim>GO</UFFim><retira>1</retira><indIEToma>1</indIEToma><toma3><toma>0</toma></toma3></ide><compl><xObs>(Documento emitido por ME e EPP Optante Pelo Simples Nacional, nao gera direito a credito fiscal de ICMS, IPI e ISS CCF. LC 123-2006) - conf. Art 7, Inciso XLI, Anexo IX, do RCTE</xObs><ObsCont xCampo=\"RASTREADO\"><xTexto>N</xTexto></ObsCont></compl><emit><CNPJ>35438493000120</CNPJ><IE>107929716</IE><xNome>TRANSPORTES MODELO</xNome><xFant>TRANSPORTES MODELO</xFant><enderEmit><xLgr>RUA MODELO SALA 01</xLgr><nro>100</nro><xBairro>SETOR CENTRAL</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>75900000</CEP><UF>GO</UF><fone>6430000000</fone></enderEmit></emit><rem><CNPJ>02077618000185</CNPJ><IE>100887589</IE><xNome>COOPERATIVA MODELO</xNome><enderReme><xLgr>AV. MODELO, 200</xLgr><nro>S/N</nro><xBairro>JARDIM GOIAS</xBairro><cMun>5218805</cMun><xMun>RIO VERDE</xMun><CEP>75900000</CEP><UF>GO</UF></enderReme></rem><dest><CNPJ>07958493000116</CNPJ><IE>104014865</IE><xNome>DESTINATARIO MODELO LTDA</xNome><fone>6230000000</fone><enderDest><xLgr>RUA MODELO 2, S/N</xLgr><nro>S/N</nro><xBairro>JARDIM CURITIBA</xBairro><cMun>5208707</cMun><xMun>GOIANIA</xMun><CEP>74000000</CEP><UF>GO</UF></enderDest></dest><vPrest><vTPrest>120</vTPrest><vRec>120</vRec><Comp><xNome>FRETE VALOR</xNome><vComp>120</vComp></Comp></vPrest><imp><ICMS><ICMSSN><CST>90</CST><indSN>1</indSN></ICMSSN></ICMS></imp><infCTeNorm><infCarga><vCarga>3000</vCarga><proPred>DIVERSOS</proPred><infQ><cUnid>01</cUnid><tpMed>PESO DECLARADO</tpMed><qCarga>10</qCarga></infQ><infQ><cUnid>03</cUnid><tpMed>UNIDADE</tpMed><qCarga>2</qCarga></infQ></infCarga><infDoc><infNFe><chave>52200702077618000185550020009796621001316304</chave></infNFe><infNFe><chave>52200702077618000185550020009798161001316302</chave></infNFe></infDoc><infModal versaoModal=\"3.00\"><rodo><RNTRC>00000000</RNTRC></rodo></infModal></infCTeNorm></infCte><infCTeSupl><qrCodCTe>https://dfe-portal.svrs.rs.gov.br/cte/qrCode?chCTe=52200735438493000120570010000000031632224120&amp;tpAmb=1</qrCodCTe></infCTeSupl><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\"/><Reference URI=\"#CTe52200735438493000120570010000000031632224120\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"/><DigestValue>u9jVh2x+Rqh+6w+6HhUD4AyUezY=</DigestValue></Reference></SignedInfo><SignatureValue>AMkjwjAKyxc1YewGhwEa3wadlv4m6JQ72siZezgfe4vS9fxOYVwZjPSZ3N7/kFFCKIL0YkIwsZPXelmFy6+nX47nVe7iduoPZRReuWcrw7+OOi7vQHKGBdR1k1TK0U31Mjcg4RPNcKtZrymS68YPa6fi72aXhaegTjvuDat4BKAzgXqh5czsgOhnMvDUyMQBguTn+D01S7rs1i/hHSqnhI2mJbrdyX6wWtxlYr138kp1Xe3NhhTPTj77vHV6CjLzXI+41C/nDQcRdoWcK+PWamsfX57w2ZbJcxPqC5Mdyaj89SylM/ZrWV38Txee6HxRH0JyGZOSKb1dOmPMtV2LgA==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIIEzCCBfugAwIBAgIQN5hYcw6Gv61AXIRpxO6UfzANBgkqhkiG9w0BAQsFADB4MQswCQYDVQQGEwJCUjETMBEGA1UEChMKSUNQLUJyYXNpbDE2MDQGA1UECxMtU2VjcmV0YXJpYSBkYSBSZWNlaXRhIEZlZGVyYWwgZG8gQnJhc2lsIC0gUkZCMRwwGgYDVQQDExNBQyBDZXJ0aXNpZ24gUkZCIEc1MB4XDTIwMDIwMzE4MzAwOFoXDTIxMDIwMjE4MzAwOFowge4xCzAJBgNVBAYTAkJSMRMwEQYDVQQKDApJQ1AtQnJhc2lsMQswCQYDVQQIDAJHTzESMBAGA1UEBwwJUmlvIFZlcmRlMTYwNAYDVQQLDC1TZWNyZXRhcmlhIGRhIFJlY2VpdGEgRmVkZXJhbCBkbyBCcmFzaWwgLSBSRkIxFjAUBgNVBAsMDVJGQiBlLUNOUEogQTExFzAVBgNVBAsMDjM3NjIyNzI3MDAwMTEwMUAwPgYDVQQDDDdGTEFWSU8gSEVOUklRVUUgREUgQUxNRUlEQSBGRUlUT1pBIEZJTEhPOjM1NDM4NDkzMDAwMTIwMIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAo+Pn7K+pIK9N+FaO/rQLNCaNQ/1Eu5bcSF+K93AkZ4j9lP2owdcZcyjDfdGMGjBtX7nsd6uQxv/+fkw7h8WKKY73cneZMVZzL91WQPUiXI8dtxxmiyeH92gtBZgmaXGZJFECo89yjq37XLrloz6swXPVjphIErQiA6NZxXnoPcmIiwLLMLPG2sgXriN/fsucUED4LYgObCweMA6OWuggTtft4z1UqlWV72XNTDZC7PV2SpUmq4RHGPYBJiXdgSAPRi6FThY5dTNhPLXSg/Az2eUIoWIn2Lq1oYTqtjKYxba7eVjYJoe0KU1d2nSUwdh2Z2FVsl5L0Oc6SkrEpzWjmQIDAQABo4IDIDCCAxwwgc8GA1UdEQSBxzCBxKA9BgVgTAEDBKA0BDIyNTA1MTk5OTcwNjA1NDkwMTM5MDAwMDAwMDAwMDAwMDAwMDAwMDY1NDU5ODVTU1BHT6AzBgVgTAEDAqAqBChGTEFWSU8gSEVOUklRVUUgREUgQUxNRUlEQSBGRUlUT1pBIEZJTEhPoBkGBWBMAQMDoBAEDjM1NDM4NDkzMDAwMTIwoBcGBWBMAQMHoA4EDDAwMDAwMDAwMDAwMIEadHJhbnNsb2cucnZkQGphZGxvZy5jb20uYnIwCQYDVR0TBAIwADAfBgNVHSMEGDAWgBRTfX+dvtFh0CC62p/jiacTc1jNQjB/BgNVHSAEeDB2MHQGBmBMAQIBDDBqMGgGCCsGAQUFBwIBFlxodHRwOi8vaWNwLWJyYXNpbC5jZXJ0aXNpZ24uY29tLmJyL3JlcG9zaXRvcmlvL2RwYy9BQ19DZXJ0aXNpZ25fUkZCL0RQQ19BQ19DZXJ0aXNpZ25fUkZCLnBkZjCBvAYDVR0fBIG0MIGxMFegVaBThlFodHRwOi8vaWNwLWJyYXNpbC5jZXJ0aXNpZ24uY29tLmJyL3JlcG9zaXRvcmlvL2xjci9BQ0NlcnRpc2lnblJGQkc1L0xhdGVzdENSTC5jcmwwVqBUoFKGUGh0dHA6Ly9pY3AtYnJhc2lsLm91dHJhbGNyLmNvbS5ici9yZXBvc2l0b3Jpby9sY3IvQUNDZXJ0aXNpZ25SRkJHNS9MYXRlc3RDUkwuY3JsMA4GA1UdDwEB/wQEAwIF4DAdBgNVHSUEFjAUBggrBgEFBQcDAgYIKwYBBQUHAwQwgawGCCsGAQUFBwEBBIGfMIGcMF8GCCsGAQUFBzAChlNodHRwOi8vaWNwLWJyYXNpbC5jZXJ0aXNpZ24uY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9BQ19DZXJ0aXNpZ25fUkZCX0c1LnA3YzA5BggrBgEFBQcwAYYtaHR0cDovL29jc3AtYWMtY2VydGlzaWduLXJmYi5jZXJ0aXNpZ24uY29tLmJyMA0GCSqGSIb3DQEBCwUAA4ICAQAaphczB19Uj9v5EI7WS1QwvX/L6W07kUZQH/WKvgLyp9jv6GUP/e+FSwHwB8VehlcxgozlN9rizej1mmOdovH2yv6xZ4v9YzbHIYckM20bHAzJwKrUC/BK/RKzQyB47xFq/Pnu68wg446CE+nS5H7BDq5BpQAvvO2Zq9zJU1FFN9+XXKphI9OdqtjDbhu2kpx8JkdURaEvu1YSN1smNMnfA5JtXJdl+WxjzA1mgELYXBp5KLy+4WyTj2iemv0tQdxDUKVvVZIUpZrmIoWNEzgWuVwbgCp7xvjG9susKES/yIOqSyj2ov+DfrPP+8eivr5pvwSCd0Y5YpZgPqqYL+UB/tXaEF8ufy1DWbDDOBC0ZChMnovZfE5jpY77nQVaYS5WikfKW15k7FGmB9hSOsNBfmDjm2B2HmC46nJfxYNDP2gRfQ3yzXlW1lRV4SweM5cqD8RSMoyvNCEwViChdrJcwD6DEUJ6OMZFzfkBn8Hkn56W66GMfT8FCyUgFka4pqRfY7Oh5gCMFqUWAnnErb8IMTcS/J/j5ju84bbcZkfq0YCavs67AWkNsgKGOI/IXyf1FWMNd9J2wwohxd3fFjrrfEBMB2ABx8+lQ7fmGmheWw6ebDTp28LcB3uNbBRdWFsk6T0dldtmqzXrNRfBNbPffVmm+KsWolwNmEPFUJmeHA==</X509Certificate></X509Data></KeyInfo></Signature></CTe><protCTe versao=\"3.00\"><infProt Id=\"CTe352200020804569\"><tpAmb>1</tpAmb><verAplic>RS20200625174630</verAplic><chCTe>52200735438493000120570010000000031632224120</chCTe><dhRecbto>2020-07-08T12:01:16-03:00</dhRecbto><nProt>352200020804569</nProt><digVal>u9jVh2x+Rqh+6w+6HhUD4AyUezY=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso do CT-e</xMotivo></infProt></protCTe></cteProc>";
		}

		/// <summary>
		/// Returns empty text, so Xml yields nothing for a cancellation status.
		/// </summary>
		private string Xml_Cancelamento()
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns empty text, so Xml yields nothing for an event status.
		/// </summary>
		private string Xml_Evento()
		{
			return string.Empty;
		}

		/// <summary>
		/// Maps the deserialized cteProc tree into a DanfeViewModel. It keeps no state of its own:
		/// a new instance is made per ReadXml call and every method writes into the model or vm_CTe
		/// it is given.
		/// </summary>
		private class CTe_ReadXml
		{
			public CTe_ReadXml()
			{
			}

			/// <summary>
			/// Creates the model for the orientation, copies the first protocol with its receipt
			/// time, sets the cancellation flag from events and then hands off to the Read_CTe
			/// overload that matches which document variant is present.
			/// </summary>
			public DanfeViewModel ReadXml(CTeProc_Root Documento, Orientacao orientacao)
			{
				DanfeViewModel model = new DanfeViewModel(orientacao);
				// Any followed by FirstOrDefault reads just the first protocol element; further
				// ones are ignored.
				if (Documento.Protocolo.Any<protCTe_Root>())
				{
					protCTe_Root protocolo = Documento.Protocolo.FirstOrDefault<protCTe_Root>();
					model.Vm_CTe.Protocolo = protocolo.infProt.Protocolo;
					// DateTime.Parse converts a text that carries a UTC offset into the server's
					// local time, so the printed receipt time follows the server's time zone.
					model.Vm_CTe.DataHoraRecebimento = new DateTime?(DateTime.Parse(protocolo.infProt.DataRecebimento));
					// Overwrites the bare protocol number with "number - date/time"; a protocol
					// 123 becomes "123 - " followed by FormatarDataHora's text for the receipt
					// time.
					model.Vm_CTe.Protocolo = string.Format(Formatador.Cultura, "{0} - {1}", model.Vm_CTe.Protocolo, Formatador.FormatarDataHora(model.Vm_CTe.DataHoraRecebimento));
				}
				List<procEventoCTe> eventos = Documento.Eventos;
				// A list that is null or holds no returns leaves IsCancelada at its default; the
				// lambda below skips events that carry no return.
				if (eventos != null && eventos.Any<procEventoCTe>((procEventoCTe a) => null != a.RetornoEvento))
				{
					// Reads Documento.Eventos again and uses the null-conditional so events
					// without a return do not match. IsCancelada becomes true when any return's
					// tpEvento text equals 110111 turned into a string.
					model.IsCancelada = Documento.Eventos.Any<procEventoCTe>((procEventoCTe a) => a.RetornoEvento?.infEvento.tpEvento == 110111.ToString());
				}
				// CTe is tried first; when it is null the CTeOS overload runs with whatever CTeOS
				// holds.
				if (null != Documento.CTe)
				{
					return this.Read_CTe(Documento.CTe, model);
				}
				return this.Read_CTe(Documento.CTeOS, model);
			}

			/// <summary>
			/// Fills the model from a normal CT-e in this order: identification fields, tomador,
			/// tax, modal, QR URL, the five parties, dates, cargo, service values, then referenced
			/// and previous documents, all appended to lists on Vm_CTe. Any int.Parse or
			/// double.Parse on a malformed value throws and stops the read with the model half
			/// filled.
			/// </summary>
			private DanfeViewModel Read_CTe(CTeRootNormal cte, DanfeViewModel model)
			{
				CTeNormal dados = cte.Dados;
				// The model code check runs before anything but the protocol and cancellation flag
				// has been written.
				if (dados.Identificacao.Modelo != Modelo)
				{
					throw new NotSupportedException("Modelo difere de 57 (CTe) para este documento.");
				}
				// int.Parse throws FormatException on a non-numeric ambient or type code.
				model.TipoAmbiente = int.Parse(dados.Identificacao.Ambiente);
				model.TipoNF = int.Parse(dados.Identificacao.TipoCTe);
				model.VersionXml = dados.versao;
				model.Sistema = dados.Identificacao.VersaoProcesso;
				// These three are set to empty strings and nothing later in this reader fills
				// them, so the additional data and observations blocks print blank fields.
				model.Vm_CTe.UsoExclusivoEmissor = "";
				model.Vm_CTe.ReservadoAoFisco = "";
				model.Vm_CTe.Observacoes = "";
				model.Vm_CTe.UrlConsultaChaveAcesso = "www.cte.fazenda.gov.br/portal";
				// Drops the first three characters of the Id attribute: an Id of "CTe" followed by
				// 44 digits leaves the 44 digits, which the identification block prints formatted
				// and encodes as a barcode.
				model.Vm_CTe.ChaveAcesso = dados.Id.Substring(3);
				model.Vm_CTe.Numero = int.Parse(dados.Identificacao.Numero);
				model.Vm_CTe.Serie = int.Parse(dados.Identificacao.Serie);
				model.Vm_CTe.Modelo = dados.Identificacao.Modelo;
				model.Vm_CTe.NaturezaOperacao = dados.Identificacao.NaturezaOperacao;
				model.Vm_CTe.TipoServico = dados.Identificacao.NomeTipoServico;
				model.Vm_CTe.Modal = dados.Identificacao.NomeModal;
				model.Vm_CTe.IdModal = dados.Identificacao.Modal;
				model.Vm_CTe.TipoCTe = dados.Identificacao.NomeTipoCTe;
				// True whenever the indicator element is present, even with empty content, and
				// false when it is absent; bool.Parse only ever sees one of the two literals.
				model.Vm_CTe.IsIndicadorCteGlobalizado = bool.Parse((null == dados.Identificacao.IndicadorCTeGlobalizado ? "false" : "true"));
				// String concatenation treats a null part as empty, so a missing UF gives text
				// such as "CITY/".
				model.Vm_CTe.Prestacao_Origem = dados.Identificacao.NomeMunicipioInicial + "/" + dados.Identificacao.UFInicial;
				model.Vm_CTe.Prestacao_Destino = dados.Identificacao.NomeMunicipioFinal + "/" + dados.Identificacao.UFFinal;
				this.TomadorNormal(dados.Identificacao, model.Vm_CTe);
				this.Impostos(dados.Imposto, model.Vm_CTe);
				// Modal parses model.IdModal, so this call has to come after IdModal is assigned
				// above.
				this.Modal(dados.InformacoesCargaNormal, model.Vm_CTe);
				// Only a non-empty QR text is copied; CTe_QrCode draws no image when this value is
				// empty.
				if (!string.IsNullOrEmpty(cte.InfSuplementar?.qrCodCTe))
				{
					model.Vm_CTe.UrlConsultaQrCode = cte.InfSuplementar?.qrCodCTe;
				}
				this.Emitente_From(model.Vm_CTe, dados.Emitente);
				this.Expedidor_From(model.Vm_CTe, dados.Expedidor);
				this.Destinatario_From(model.Vm_CTe, dados.Destinatario);
				this.Recebedor_From(model.Vm_CTe, dados.Recebedor);
				this.Remetente_From(model.Vm_CTe, dados.Remetente);
				this.ExtrairDatas_DFe_From(model.Vm_CTe, dados.Identificacao);
				model.Vm_CTe.ProdutoPredominante = dados.InformacoesCargaNormal.InfCargas.Produto;
				model.Vm_CTe.OutrasCaractDaCarga = dados.InformacoesCargaNormal.InfCargas.OutrasCaracteristicas;
				// These values are parsed with the invariant culture, so the XML dot is read as
				// the decimal separator whatever the server culture. For example "3000.50"
				// parses as 3000.5.
				model.Vm_CTe.ValorDaCarga = double.Parse(dados.InformacoesCargaNormal.InfCargas.ValorCarga, CultureInfo.InvariantCulture);
				model.Vm_CTe.ValorDoServico = double.Parse(dados.ValoresServico.ValorTotal, CultureInfo.InvariantCulture);
				model.Vm_CTe.ValorReceber = double.Parse(dados.ValoresServico.ValorReceber, CultureInfo.InvariantCulture);
				// Each service component becomes a Nome/Valor pair in ComposicaoServico in XML
				// order; the components block shows at most the first ten.
				foreach (BaseComponente componente in dados.ValoresServico.Componentes)
				{
					model.Vm_CTe.ComposicaoServico.Add(new QuantidadeValorViewModel()
					{
						Nome = componente.Nome,
						Valor = double.Parse(componente.Valor, CultureInfo.InvariantCulture)
					});
				}
				// Each quantity's unit code is parsed as an int, so "01" prints as 1 in the cargo
				// block, and the amount is read with the invariant culture.
				foreach (InformacoesCargaNormal_Carga_Quantidade quantidade in dados.InformacoesCargaNormal?.InfCargas?.Quantidades)
				{
					model.Vm_CTe.CargaQtdes.Add(new QuantidadeValorViewModel()
					{
						CodigoDaUnidade = int.Parse(quantidade.CodigoUnidade),
						QtdeCarga = double.Parse(quantidade.QuantidadeCarga, CultureInfo.InvariantCulture),
						TipoMedicao = quantidade.TipoMedida
					});
				}
				// Referenced documents are appended in three passes (paper notes, NF-e keys, other
				// documents), and previous documents follow them; the documents table lists rows
				// in this order.
				InformacoesCargaNormal_InfDocumentos infDocumentos = dados.InformacoesCargaNormal?.InfDocumentos;
				if (infDocumentos != null)
				{
					// For paper notes the CPF/CNPJ column takes the sender's CNPJ through
					// ToCPFCNPJ; with no sender the column is an empty string.
					foreach (InformacesFiscaisNF informacoesNF in infDocumentos.InformacoesNFs)
					{
						List<DocumentoViewModel> documentos = model.Vm_CTe.Documentos;
						DocumentoViewModel documentoViewModel = new DocumentoViewModel()
						{
							TipoDocumento = "NF"
						};
						BaseRemetente remetente = dados.Remetente;
						string cpfCnpjRemetente;
						if (remetente == null)
						{
							cpfCnpjRemetente = null;
						}
						else
						{
							cpfCnpjRemetente = remetente.CNPJ.ToCPFCNPJ();
						}
						string cpfCnpj = cpfCnpjRemetente;
						if (cpfCnpj == null)
						{
							cpfCnpj = string.Empty;
						}
						documentoViewModel.CpfCnpj = cpfCnpj;
						// Series and number are joined as given: series 1 and number 55 give "1 /
						// 55".
						documentoViewModel.SerieNumeroDoc = string.Concat(informacoesNF.Serie, " / ", informacoesNF.Numero);
						documentos.Add(documentoViewModel);
					}
					// The issuer and series/number are cut from fixed positions of the access key:
					// 14 characters from index 6 for the CNPJ, 3 from index 22 for the series and
					// 9 from index 25 for the number. A key shorter than 34 characters makes
					// Substring throw ArgumentOutOfRangeException.
					foreach (InformacesFiscaisNFe informacoesNFe in infDocumentos.InformacoesNFes)
					{
						model.Vm_CTe.Documentos.Add(new DocumentoViewModel()
						{
							TipoDocumento = string.Concat("NFE ", informacoesNFe.ChaveAcesso),
							CpfCnpj = informacoesNFe.ChaveAcesso.Substring(6, 14).ToCPFCNPJ(),
							SerieNumeroDoc = string.Concat(informacoesNFe.ChaveAcesso.Substring(22, 3), " / ", informacoesNFe.ChaveAcesso.Substring(25, 9))
						});
					}
					// Other documents also take the sender's CNPJ, with an empty string when there
					// is no sender; the printed number is their own Numero with no series.
					foreach (InformacesDemaisDocumentos informacesDemaisDocumento in infDocumentos.InformacoesDemaisDocumentos)
					{
						List<DocumentoViewModel> documentoViewModels = model.Vm_CTe.Documentos;
						DocumentoViewModel documentoDemais = new DocumentoViewModel()
						{
							TipoDocumento = string.Concat(informacesDemaisDocumento.TipoDocumento, " - ", informacesDemaisDocumento.DescricaoTipoDocumento)
						};
						BaseRemetente baseRemetente = dados.Remetente;
						string cpfCnpjRemetenteDemais;
						if (baseRemetente == null)
						{
							cpfCnpjRemetenteDemais = null;
						}
						else
						{
							cpfCnpjRemetenteDemais = baseRemetente.CNPJ.ToCPFCNPJ();
						}
						string cpfCnpjDemais = cpfCnpjRemetenteDemais;
						if (cpfCnpjDemais == null)
						{
							cpfCnpjDemais = string.Empty;
						}
						documentoDemais.CpfCnpj = cpfCnpjDemais;
						// Unlike the other passes, this column carries the number alone.
						documentoDemais.SerieNumeroDoc = informacesDemaisDocumento.Numero;
						documentoViewModels.Add(documentoDemais);
					}
				}
				// Previous documents are nested emitter, then document group, then electronic or
				// paper entries; each entry becomes one row, with a group's electronic entries
				// added before its paper ones.
				InformacoesCargaNormal_InfDocumentosAnteriores infDocumentosAnterior = dados.InformacoesCargaNormal?.InfDocumentosAnterior;
				if (infDocumentosAnterior != null)
				{
					foreach (InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior emissorAnterio in infDocumentosAnterior.EmissoresAnterior)
					{
						foreach (InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior infoDocumento in emissorAnterio.InfoDocumentos)
						{
							if (infoDocumento.IdDocsAnteriorEletronico.Any<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico>())
							{
								foreach (InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorEletronico idDocsAnteriorEletronico in infoDocumento.IdDocsAnteriorEletronico)
								{
									// The previous emitter's CNPJ is used when non-empty, else its
									// CPF is formatted. An empty key gives an empty series/number;
									// otherwise the same key positions as for NF-e keys apply,
									// e.g. index 22 "001" and index 25 "000000045" print "001 /
									// 000000045".
									model.Vm_CTe.Documentos.Add(new DocumentoViewModel()
									{
										TipoDocumento = string.Concat("DFE ", idDocsAnteriorEletronico.Chave),
										CpfCnpj = string.IsNullOrEmpty(emissorAnterio.CNPJ) ? emissorAnterio.CPF.ToCPFCNPJ() : emissorAnterio.CNPJ.ToCPFCNPJ(),
										SerieNumeroDoc = (string.IsNullOrEmpty(idDocsAnteriorEletronico.Chave) ? string.Empty : string.Concat(idDocsAnteriorEletronico.Chave.Substring(22, 3), " / ", idDocsAnteriorEletronico.Chave.Substring(25, 9)))
									});
								}
							}
							if (infoDocumento.IdDocsAnteriorPapel.Any<InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel>())
							{
								foreach (InformacoesCargaNormal_InfDocumentosAnteriores_EmissorAnterior_IdDocAnterior_IdDocAnteriorPapel idDocsAnteriorPapel in infoDocumento.IdDocsAnteriorPapel)
								{
									// Paper entries join type and description with " - " and
									// series and number with " / ".
									model.Vm_CTe.Documentos.Add(new DocumentoViewModel()
									{
										TipoDocumento = string.Concat(idDocsAnteriorPapel.Tipo, " - ", idDocsAnteriorPapel.DescricaoTipoDocumento),
										CpfCnpj = string.IsNullOrEmpty(emissorAnterio.CNPJ) ? emissorAnterio.CPF.ToCPFCNPJ() : emissorAnterio.CNPJ.ToCPFCNPJ(),
										SerieNumeroDoc = string.Concat(idDocsAnteriorPapel.Serie, " / ", idDocsAnteriorPapel.Numero)
									});
								}
							}
						}
					}
				}
				return model;
			}

			/// <summary>
			/// The CT-e OS variant maps only ambient, XML version, system, the consultation URL,
			/// issuer and tomador; every other Vm_CTe field keeps whatever value it had, so blocks
			/// reading those fields print defaults.
			/// </summary>
			private DanfeViewModel Read_CTe(CTeRootOS cte, DanfeViewModel model)
			{
				CTeOS dados = cte.Dados;
				// Same model code check as the normal reader.
				if (dados.Identificacao.Modelo != Modelo)
				{
					throw new NotSupportedException("Modelo difere de 57 (CTe) para este documento.");
				}
				model.TipoAmbiente = int.Parse(dados.Identificacao.Ambiente);
				model.VersionXml = dados.versao;
				model.Sistema = dados.Identificacao.VersaoProcesso;
				model.Vm_CTe.UrlConsultaChaveAcesso = "www.cte.fazenda.gov.br/portal";
				this.Emitente_From(model.Vm_CTe, dados.Emitente);
				this.Tomador_From(model.Vm_CTe, dados.Tomador);
				return model;
			}

			/// <summary>
			/// int.Parse accepts leading zeros, so "01" gives 1 and takes the default branch, which
			/// reads the RNTRC from the road modal object. Codes 2 to 6 leave RNTC unset;
			/// CTe_BlocoModal applies the same switch when it decides what to print.
			/// </summary>
			private void Modal(InformacoesCargaNormal data, vm_CTe model)
			{
				switch (int.Parse(model.IdModal))
				{
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
						break;
					default:
						ModalRodoviarioNormal modalTransporte = data.InformacoesModal.ModalTransporte as ModalRodoviarioNormal;
						model.RNTC = modalTransporte.Registro;
						break;
				}
			}

			/// <summary>
			/// Takes the first ICMS group that is not null in the order 00, 20, 60, 45, 90,
			/// OutraUF, SimplesNacional and returns, so any later group is ignored. Each branch
			/// sets the situation as "CST - Nome", e.g. "20 - X". Numbers a group does not provide
			/// (all for 45 and SimplesNacional, all but ST for 60) are left as they were, and the
			/// tax block prints them as found.
			/// </summary>
			private void Impostos(ImpostoNormal imposto, vm_CTe model)
			{
				if (null != imposto.Icms.Icms_00)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_00.CST, " - ", imposto.Icms.Icms_00.Nome);
					model.Valor_Icms = double.Parse(imposto.Icms.Icms_00.Valor, CultureInfo.InvariantCulture);
					model.Aliq_Icms = double.Parse(imposto.Icms.Icms_00.Aliquota, CultureInfo.InvariantCulture);
					model.BC_Icms = double.Parse(imposto.Icms.Icms_00.ValorBaseCalculo, CultureInfo.InvariantCulture);
					return;
				}
				if (null != imposto.Icms.Icms_20)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_20.CST, " - ", imposto.Icms.Icms_20.Nome);
					model.Valor_Icms = double.Parse(imposto.Icms.Icms_20.Valor, CultureInfo.InvariantCulture);
					model.Aliq_Icms = double.Parse(imposto.Icms.Icms_20.Aliquota, CultureInfo.InvariantCulture);
					model.BC_Icms = double.Parse(imposto.Icms.Icms_20.ValorBaseCalculo, CultureInfo.InvariantCulture);
					model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_20.PercentualReducao, CultureInfo.InvariantCulture);
					return;
				}
				if (null != imposto.Icms.Icms_60)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_60.CST, " - ", imposto.Icms.Icms_60.Nome);
					model.ST_Icms = double.Parse(imposto.Icms.Icms_60.ValorST, CultureInfo.InvariantCulture);
					return;
				}
				if (null != imposto.Icms.Icms_45)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_45.CST, " - ", imposto.Icms.Icms_45.Nome);
					return;
				}
				if (null != imposto.Icms.Icms_90)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_90.CST, " - ", imposto.Icms.Icms_90.Nome);
					model.Valor_Icms = double.Parse(imposto.Icms.Icms_90.Valor, CultureInfo.InvariantCulture);
					model.Aliq_Icms = double.Parse(imposto.Icms.Icms_90.Aliquota, CultureInfo.InvariantCulture);
					model.BC_Icms = double.Parse(imposto.Icms.Icms_90.ValorBaseCalculo, CultureInfo.InvariantCulture);
					model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_90.PercentualReducao, CultureInfo.InvariantCulture);
					return;
				}
				if (null != imposto.Icms.Icms_OutraUF)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_OutraUF.CST, " - ", imposto.Icms.Icms_OutraUF.Nome);
					model.Valor_Icms = double.Parse(imposto.Icms.Icms_OutraUF.ValorICMS, CultureInfo.InvariantCulture);
					model.Aliq_Icms = double.Parse(imposto.Icms.Icms_OutraUF.AliquotaICMS, CultureInfo.InvariantCulture);
					model.BC_Icms = double.Parse(imposto.Icms.Icms_OutraUF.ValorBaseICMS, CultureInfo.InvariantCulture);
					model.Reducao_BC_Icms = double.Parse(imposto.Icms.Icms_OutraUF.PercentualReducaoBC, CultureInfo.InvariantCulture);
					return;
				}
				if (null != imposto.Icms.Icms_SimplesNacional)
				{
					model.SubstituicaoTributaria = string.Concat(imposto.Icms.Icms_SimplesNacional.CST, " - ", imposto.Icms.Icms_SimplesNacional.Nome);
				}
			}

			/// <summary>
			/// Tries the toma3 form first: when Tomador is not a tomaBase3 the as cast gives null,
			/// reading NomeTomadorServico throws, and the catch retries with tomaBase4. If that
			/// fails too the exception is swallowed and TomadorServico keeps its previous value.
			/// </summary>
			private void TomadorNormal(IdentificacaoNormal data, vm_CTe model)
			{
				try
				{
					tomaBase3 tomador = data.Tomador as tomaBase3;
					model.TomadorServico = tomador.NomeTomadorServico;
				}
				catch (Exception)
				{
					try
					{
						tomaBase4 tomadorServico = data.Tomador as tomaBase4;
						model.TomadorServico = tomadorServico.NomeTomadorServico;
					}
					catch
					{
					}
				}
			}

			/// <summary>
			/// A null entity leaves Emitente unset. Unlike the other parties, the issuer takes its
			/// CNPJ with no CPF fallback, sets no country or e-mail, and reads the phone from the
			/// address.
			/// </summary>
			private void Emitente_From(vm_CTe model, BaseEmitente entidade)
			{
				if (null != entidade)
				{
					model.Emitente = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = entidade.CNPJ,
						Ie = entidade.IE
					};
					BaseEnderecoEmitente endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Emitente.EnderecoLogadrouro = endereco.Logradouro;
						model.Emitente.EnderecoNumero = endereco.Numero;
						model.Emitente.EnderecoBairro = endereco.Bairro;
						model.Emitente.Municipio = endereco.NomeMunicipio;
						model.Emitente.EnderecoUf = endereco.UF;
						model.Emitente.EnderecoCep = endereco.CEP;
						model.Emitente.Telefone = endereco.Telefone;
					}
				}
			}

			/// <summary>
			/// CPF is used when the CNPJ is null, empty or whitespace. Address fields, the entity's
			/// phone and the country are set only when an address exists; a null country name
			/// becomes "Brasil".
			/// </summary>
			private void Expedidor_From(vm_CTe model, BaseExpedidor entidade)
			{
				if (null != entidade)
				{
					model.Expedidor = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = (!string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF),
						Ie = entidade.IE,
						Email = entidade.Email
					};
					BaseEnderecoComum endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Expedidor.EnderecoLogadrouro = endereco.Logradouro;
						model.Expedidor.EnderecoNumero = endereco.Numero;
						model.Expedidor.EnderecoBairro = endereco.Bairro;
						model.Expedidor.Municipio = endereco.NomeMunicipio;
						model.Expedidor.EnderecoUf = endereco.UF;
						model.Expedidor.EnderecoCep = endereco.CEP;
						model.Expedidor.Telefone = entidade.Fone;
						model.Expedidor.Pais = endereco.NomePais ?? "Brasil";
					}
				}
			}

			/// <summary>
			/// Same rules as Expedidor_From, writing Destinatario.
			/// </summary>
			private void Destinatario_From(vm_CTe model, BaseDestinatario entidade)
			{
				if (null != entidade)
				{
					model.Destinatario = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = (!string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF),
						Ie = entidade.IE,
						Email = entidade.Email
					};
					BaseEnderecoComum endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Destinatario.EnderecoLogadrouro = endereco.Logradouro;
						model.Destinatario.EnderecoNumero = endereco.Numero;
						model.Destinatario.EnderecoBairro = endereco.Bairro;
						model.Destinatario.Municipio = endereco.NomeMunicipio;
						model.Destinatario.EnderecoUf = endereco.UF;
						model.Destinatario.EnderecoCep = endereco.CEP;
						model.Destinatario.Telefone = entidade.Fone;
						model.Destinatario.Pais = endereco.NomePais ?? "Brasil";
					}
				}
			}

			/// <summary>
			/// Same rules as Expedidor_From, writing Recebedor.
			/// </summary>
			private void Recebedor_From(vm_CTe model, BaseRecebedor entidade)
			{
				if (null != entidade)
				{
					model.Recebedor = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = (!string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF),
						Ie = entidade.IE,
						Email = entidade.Email
					};
					BaseEnderecoComum endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Recebedor.EnderecoLogadrouro = endereco.Logradouro;
						model.Recebedor.EnderecoNumero = endereco.Numero;
						model.Recebedor.EnderecoBairro = endereco.Bairro;
						model.Recebedor.Municipio = endereco.NomeMunicipio;
						model.Recebedor.EnderecoUf = endereco.UF;
						model.Recebedor.EnderecoCep = endereco.CEP;
						model.Recebedor.Telefone = entidade.Fone;
						model.Recebedor.Pais = endereco.NomePais ?? "Brasil";
					}
				}
			}

			/// <summary>
			/// Same rules as Expedidor_From, writing Remetente.
			/// </summary>
			private void Remetente_From(vm_CTe model, BaseRemetente entidade)
			{
				if (null != entidade)
				{
					model.Remetente = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = (!string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF),
						Ie = entidade.IE,
						Email = entidade.Email
					};
					BaseEnderecoComum endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Remetente.EnderecoLogadrouro = endereco.Logradouro;
						model.Remetente.EnderecoNumero = endereco.Numero;
						model.Remetente.EnderecoBairro = endereco.Bairro;
						model.Remetente.Municipio = endereco.NomeMunicipio;
						model.Remetente.EnderecoUf = endereco.UF;
						model.Remetente.EnderecoCep = endereco.CEP;
						model.Remetente.Telefone = entidade.Fone;
						model.Remetente.Pais = endereco.NomePais ?? "Brasil";
					}
				}
			}

			/// <summary>
			/// Same rules as Expedidor_From, writing Tomador; only the CT-e OS reader calls it.
			/// </summary>
			private void Tomador_From(vm_CTe model, BaseTomador entidade)
			{
				if (null != entidade)
				{
					model.Tomador = new EmpresaViewModel()
					{
						RazaoSocial = entidade.Nome,
						CnpjCpf = (!string.IsNullOrWhiteSpace(entidade.CNPJ) ? entidade.CNPJ : entidade.CPF),
						Ie = entidade.IE,
						Email = entidade.Email
					};
					BaseEnderecoComum endereco = entidade.Endereco;
					if (null != endereco)
					{
						model.Tomador.EnderecoLogadrouro = endereco.Logradouro;
						model.Tomador.EnderecoNumero = endereco.Numero;
						model.Tomador.EnderecoBairro = endereco.Bairro;
						model.Tomador.Municipio = endereco.NomeMunicipio;
						model.Tomador.EnderecoUf = endereco.UF;
						model.Tomador.EnderecoCep = endereco.CEP;
						model.Tomador.Telefone = entidade.Fone;
						model.Tomador.Pais = endereco.NomePais ?? "Brasil";
					}
				}
			}

			/// <summary>
			/// Each date is parsed only when its text is non-empty, so an absent contingency time
			/// leaves DataHoraContingencia as it was; offsets are converted to server local time by
			/// DateTime.Parse.
			/// </summary>
			private void ExtrairDatas_DFe_From(vm_CTe model, IdentificacaoNormal infCte)
			{
				if (!string.IsNullOrEmpty(infCte.DataEmissao))
				{
					model.DataHoraEmissao = new DateTime?(DateTime.Parse(infCte.DataEmissao));
				}
				if (!string.IsNullOrEmpty(infCte.DataHoraContingencia))
				{
					model.DataHoraContingencia = new DateTime?(DateTime.Parse(infCte.DataHoraContingencia));
				}
			}
		}

		/// <summary>
		/// The receipt stub: a declaration line, then one row of four columns (name and RG lines,
		/// signature line, arrival and departure date lines, CT-e number box), closed by a dashed
		/// line.
		/// </summary>
		private class CTe_BlocoCanhoto : BlocoBase
		{
			private const float AlturaLinha2 = 7f;

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoCanhoto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				// The declaration gets a fixed 3.3 height and a 7pt font.
				TextoSimples textoSimples = new TextoSimples(viewModel, this.Estilo, "DECLARO QUE RECEBI OS VOLUMES DESTE CONHECIMENTO EM PERFEITO ESTADO PELO QUE DOU POR CUMPRIDO O PRESENTE CONTRATO DE TRANSPORTE")
				{
					Height = 3.3f,
					TamanhoFonte = 7f
				};
				// A null value leaves a field to be filled in by hand; the single width entry
				// covers the one field.
				FlexibleLine linhaNome = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 7f
				}).ComCampo("Nome", null, AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				FlexibleLine linhaRg = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 7f
				}).ComCampo("RG", null, AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				VerticalStack pilhaIdentificacao = new VerticalStack(viewModel);
				pilhaIdentificacao.Add(new DrawableBase[] { linhaNome, linhaRg });
				VerticalStack pilhaAssinatura = new VerticalStack(viewModel);
				pilhaAssinatura.Add(new DrawableBase[] { (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 14f
				}).ComCampo("Assinatura/Carimbo", null, AlinhamentoHorizontal.Centro).ComLarguras(new float[] { 0f }) });
				FlexibleLine linhaChegada = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 7f
				}).ComCampo("Chegada Data/Hora", "____/____/________", AlinhamentoHorizontal.Centro).ComLarguras(new float[] { 0f });
				FlexibleLine linhaSaida = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 7f
				}).ComCampo("Saída Data/Hora", "____/____/________", AlinhamentoHorizontal.Centro).ComLarguras(new float[] { 0f });
				VerticalStack pilhaDatas = new VerticalStack(viewModel);
				pilhaDatas.Add(new DrawableBase[] { linhaChegada, linhaSaida });
				CTe_NumeroNfCanhoto cTeNumeroNfCanhoto = new CTe_NumeroNfCanhoto(this.Estilo, base.ViewModel)
				{
					Height = 7f,
					Width = 25f
				};
				// The row takes pilhaIdentificacao's height; its two lines are 7 each, the same 14
				// given to the signature line. The four widths follow the order the columns are
				// added.
				FlexibleLine linhaCanhoto = (new FlexibleLine(viewModel)
				{
					Height = pilhaIdentificacao.Height
				}).ComElemento(pilhaIdentificacao).ComElemento(pilhaAssinatura).ComElemento(pilhaDatas).ComElemento(cTeNumeroNfCanhoto).ComLarguras(new float[] { 35f, 0f, 19f, 14f });
				this.MainVerticalStack.Add(new DrawableBase[] { textoSimples, linhaCanhoto, new LinhaTracejada(viewModel, 1f) });
			}

			/// <summary>
			/// The "CT-e" title with the number and series of the document, drawn inside the
			/// canhoto row.
			/// </summary>
			private class CTe_NumeroNfCanhoto : ElementoBase
			{
				public CTe_NumeroNfCanhoto(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
				}

				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					// Draws the 14pt title at the top, then cuts that font's line height from the
					// area so the centered number and series sit below it.
					RectangleF area = this.BoundingBox.InflatedRetangle(1f);
					Fonte fonteTitulo = this.Estilo.CriarFonteNegrito(14f);
					Fonte fonteNumero = this.Estilo.CriarFonteNegrito(11f);
					gfx.DrawString("CT-e", area, fonteTitulo, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
					area = area.CutTop(fonteTitulo.AlturaLinha);
					TextStack textStack = new TextStack(base.ViewModel, area)
					{
						AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
						AlinhamentoVertical = AlinhamentoVertical.Centro,
						LineHeightScale = 1f
					};
					// The custom format pads to nine digits with literal dots: number 3 prints
					// "000.000.003" and 1234567 prints "001.234.567".
					textStack.AddLine(string.Concat("Nº.: ", base.ViewModel.Vm_CTe.Numero.ToString("000\\.000\\.000")), fonteNumero);
					textStack.AddLine(string.Format("Série: {0}", base.ViewModel.Vm_CTe.Serie), fonteNumero);
					textStack.Draw(gfx);
				}
			}
		}

		/// <summary>
		/// The header block: one three-column row (issuer, DACTE title with document data, barcode
		/// and key, modal with QR code), followed by a row for operation nature and protocol and a
		/// row for origin and destination.
		/// </summary>
		private class CTe_BlocoIdentificacao : BlocoBase
		{
			public const float LarguraCampoChaveNFe = 93f;

			public const float AlturaLinha1 = 30f;

			private CTe_BlocoIdentificacao.CTe_NumeroEmitente idCTe;

			private CTe_BlocoIdentificacao.CTe_IdentificacaoEmitente idEmitente;

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public override bool VisivelSomentePrimeiraPagina
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Delegates to idCTe, whose rectangle is assigned while it draws; read before that, it
			/// is the default empty rectangle.
			/// </summary>
			public override RectangleF? RetanguloNumeroFolhas
			{
				get
				{
					RectangleF? nullable;
					nullable = new RectangleF?(this.idCTe.RetanguloNumeroFolhas);
					return nullable;
				}
			}

			/// <summary>
			/// Sizes are chosen so both main columns match: see the barcode and issuer heights
			/// below.
			/// </summary>
			public CTe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				this.idEmitente = new CTe_BlocoIdentificacao.CTe_IdentificacaoEmitente(this.Estilo, base.ViewModel);
				this.idCTe = new CTe_BlocoIdentificacao.CTe_NumeroEmitente(this.Estilo, base.ViewModel)
				{
					Height = 8f
				};
				TextoSimples textoConsulta = new TextoSimples(viewModel, this.Estilo, "Consulta de autenticidade no portal nacional do CT-e www.cte.fazenda.gov.br/portal ou no site da Sefaz Autorizadora")
				{
					Height = 6.75f,
					AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
					AlinhamentoVertical = AlinhamentoVertical.Centro,
					TamanhoFonte = 7f
				};
				// Shows the access key through Formatador.FormatarChaveAcesso; the barcode below
				// encodes the same unformatted key.
				Campo campoChave = new Campo(viewModel, "Chave de Acesso", Formatador.FormatarChaveAcesso(base.ViewModel.Vm_CTe.ChaveAcesso), this.Estilo, AlinhamentoHorizontal.Centro)
				{
					Height = 6.75f
				};
				// The barcode fills what remains of 30 after the consultation text and key field:
				// 30 − 6.75 − 6.75 = 16.5.
				Barcode128C codigoBarras = new Barcode128C(viewModel, base.ViewModel.Vm_CTe.ChaveAcesso, this.Estilo, 75f)
				{
					Height = 30f - textoConsulta.Height - campoChave.Height
				};
				Campo campoModelo = new Campo(viewModel, "Modelo", base.ViewModel.Vm_CTe.Modelo, this.Estilo, AlinhamentoHorizontal.Centro);
				Campo campoSerie = new Campo(viewModel, "Serie", base.ViewModel.Vm_CTe.Serie.ToString(), this.Estilo, AlinhamentoHorizontal.Centro);
				Campo campoNumero = new Campo(viewModel, "Numero", base.ViewModel.Vm_CTe.Numero.ToString(), this.Estilo, AlinhamentoHorizontal.Centro);
				Campo campoEmissao = new Campo(viewModel, "Data e Hora Emissao", Formatador.FormatarDataHora(base.ViewModel.Vm_CTe.DataHoraEmissao), this.Estilo, AlinhamentoHorizontal.Centro);
				Campo campoFolha = new Campo(viewModel, "Folha", "", this.Estilo, AlinhamentoHorizontal.Centro);
				// Widths follow the ComElemento order (Modelo, Serie, Numero, Folha, Emissao), not
				// the order the fields were created.
				FlexibleLine linhaDados = (new FlexibleLine(viewModel)
				{
					Height = 6.75f
				}).ComElemento(campoModelo).ComElemento(campoSerie).ComElemento(campoNumero).ComElemento(campoFolha).ComElemento(campoEmissao).ComLarguras(new float[] { 14.3f, 12.9f, 19f, 13f, 0f });
				VerticalStack pilhaDocumento = new VerticalStack(viewModel);
				pilhaDocumento.Add(new DrawableBase[] { this.idCTe, linhaDados, codigoBarras, campoChave, textoConsulta });
				FlexibleLine linhaTipoCTe = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 6.75f
				}).ComCampo("Tipo do CT-e", base.ViewModel.Vm_CTe.TipoCTe, AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				FlexibleLine linhaTipoServico = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 6.75f
				}).ComCampo("Tipo do Serviço", base.ViewModel.Vm_CTe.TipoServico, AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				FlexibleLine linhaTipos = (new FlexibleLine(viewModel)
				{
					Height = 6.75f
				}).ComElemento(linhaTipoCTe).ComElemento(linhaTipoServico).ComLarguras(new float[] { 50f, 0f });
				FlexibleLine linhaTomador = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 6.75f
				}).ComCampo("Tomador do Serviço", base.ViewModel.Vm_CTe.TomadorServico, AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				FlexibleLine linhaGlobalizado = (new LinhaCampos(viewModel, this.Estilo)
				{
					Height = 6.75f
				}).ComCampo("Indicador de CT-e Globalizado", (base.ViewModel.Vm_CTe.IsIndicadorCteGlobalizado ? "1 - SIM" : "0 - NÃO"), AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
				FlexibleLine linhaTomadorGlobalizado = (new FlexibleLine(viewModel)
				{
					Height = 6.75f
				}).ComElemento(linhaTomador).ComElemento(linhaGlobalizado).ComLarguras(new float[] { 50f, 0f });
				// Sizes the issuer box to the document column's first three items, 8 + 6.75 + 16.5
				// = 31.25, so the two 6.75 rows below it line up with the key field and
				// consultation text; both columns then add up to 44.75.
				this.idEmitente.Height = this.idCTe.Height + linhaDados.Height + codigoBarras.Height;
				VerticalStack pilhaEmitente = new VerticalStack(viewModel);
				pilhaEmitente.Add(new DrawableBase[] { this.idEmitente, linhaTipos, linhaTomadorGlobalizado });
				Campo campoModal = new Campo(viewModel, "Modal", base.ViewModel.Vm_CTe.Modal, this.Estilo, AlinhamentoHorizontal.Centro)
				{
					Height = 8f
				};
				// The QR line takes the issuer column height minus the 8-high modal field, so the
				// third column ends level with the others.
				FlexibleLine linhaQrCode = (new FlexibleLine(viewModel)
				{
					Height = pilhaEmitente.Height - campoModal.Height
				}).ComElemento(new CTe_BlocoIdentificacao.CTe_QrCode(base.ViewModel.Vm_CTe.UrlConsultaQrCode, this.Estilo, base.ViewModel)).ComLarguras(new float[] { 0f });
				VerticalStack pilhaModal = new VerticalStack(viewModel);
				pilhaModal.Add(new DrawableBase[] { campoModal, linhaQrCode });
				// The row's height is taken from the issuer column; widths are given for document
				// and modal columns after the issuer.
				this.MainVerticalStack.Add(new DrawableBase[] { (new FlexibleLine(viewModel)
				{
					Height = pilhaEmitente.Height
				}).ComElemento(pilhaEmitente).ComElemento(pilhaDocumento).ComElemento(pilhaModal).ComLarguras(new float[] { 0f, 39f, 16f }) });
				// Added after the main row, so these two rows follow it within the block, each
				// split into two equal halves.
				this.AdicionarLinhaCampos().ComCampo("Natureza da operação", base.ViewModel.Vm_CTe.NaturezaOperacao, AlinhamentoHorizontal.Esquerda).ComCampo("Protocolo de autorização", base.ViewModel.Vm_CTe.Protocolo, AlinhamentoHorizontal.Centro).ComLargurasIguais();
				this.AdicionarLinhaCampos().ComCampo("Origem da Prestação", base.ViewModel.Vm_CTe.Prestacao_Origem, AlinhamentoHorizontal.Esquerda).ComCampo("Destino da Prestação", base.ViewModel.Vm_CTe.Prestacao_Destino, AlinhamentoHorizontal.Esquerda).ComLargurasIguais();
			}

			private class CTe_IdentificacaoEmitente : ElementoBase
			{
				public CTe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
				}

				/// <summary>
				/// With a logo, a square as tall as the area is taken from the left for it and the
				/// text moves right. Fantasy and company names are broken at 35 via ToLineBreaks
				/// and split on newlines into one line each, then three trimmed address lines, all
				/// centered from the top. CNPJ and IE go in a second stack over the same area
				/// aligned to the base, so they sit at the bottom.
				/// </summary>
				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					RectangleF area = this.BoundingBox.InflatedRetangle(0.75f);
					Fonte fonteFantasia = this.Estilo.CriarFonteNegrito(12f);
					Fonte fonteRazao = this.Estilo.CriarFonteNegrito(8f);
					Fonte fonteEndereco = this.Estilo.CriarFonteRegular(8f);
					if (base.ViewModel.LogoMarca != null)
					{
						RectangleF areaLogo = new RectangleF(area.X, area.Y, area.Height, area.Height);
						area = area.CutLeft(area.Height);
						gfx.ShowXObject(Utils.LoadImageFile(base.ViewModel), areaLogo);
					}
					TextStack textStack = new TextStack(base.ViewModel, area)
					{
						LineHeightScale = 1f
					};
					string[] linhasFantasia = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(base.ViewModel.Vm_CTe.Emitente.NomeFantasia), 35).Split(new char[] { '\n' });
					for (int i = 0; i < linhasFantasia.Length; i++)
					{
						string linha = linhasFantasia[i];
						textStack.AddLine(linha, fonteFantasia);
					}
					string[] linhasRazao = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(base.ViewModel.Vm_CTe.Emitente.RazaoSocial), 35).Split(new char[] { '\n' });
					for (int j = 0; j < linhasRazao.Length; j++)
					{
						string linha = linhasRazao[j];
						textStack.AddLine(linha, fonteRazao);
					}
					textStack.AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha1.Trim(), fonteEndereco).AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha2.Trim(), fonteEndereco).AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha3.Trim(), fonteEndereco);
					textStack.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
					textStack.AlinhamentoVertical = AlinhamentoVertical.Topo;
					textStack.Draw(gfx);
					TextStack textoDocumentos = new TextStack(base.ViewModel, area)
					{
						LineHeightScale = 1f
					};
					textoDocumentos.AddLine(string.Concat("CNPJ: ", Formatador.FormatarCpfCnpj(base.ViewModel.Vm_CTe.Emitente.CnpjCpf.Trim())), fonteEndereco).AddLine(string.Concat("IE: ", base.ViewModel.Vm_CTe.Emitente.Ie), fonteEndereco);
					textoDocumentos.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
					textoDocumentos.AlinhamentoVertical = AlinhamentoVertical.Base;
					textoDocumentos.Draw(gfx);
				}
			}

			private class CTe_NumeroEmitente : ElementoBase
			{
				public RectangleF RetanguloNumeroFolhas
				{
					get;
					private set;
				}

				public CTe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
				}

				/// <summary>
				/// Draws the DACTE title and one description line; the title's line height plus 0.5
				/// is cut from the top before the description. RetanguloNumeroFolhas is assigned
				/// only here, one sheet-number font line high and as wide as the inset area.
				/// </summary>
				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					RectangleF area = this.BoundingBox.InflatedRetangle(1f, 0.5f, 2.5f);
					RectangleF areaTexto = area;
					Fonte fonteTitulo = this.Estilo.CriarFonteNegrito(12f);
					float alturaLinha = fonteTitulo.AlturaLinha;
					gfx.DrawString("DACTE", areaTexto, fonteTitulo, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
					areaTexto = areaTexto.CutTop(alturaLinha + 0.5f);
					Fonte fonteDescricao = this.Estilo.CriarFonteRegular(7f);
					(new TextStack(base.ViewModel, areaTexto)
					{
						AlinhamentoVertical = AlinhamentoVertical.Topo
					}).AddLine("Documento Auxiliar do Conhecimento de Tansporte Eletrônico", fonteDescricao).Draw(gfx);
					this.RetanguloNumeroFolhas = new RectangleF(area.Left + 1.5f, area.Bottom - this.Estilo.FonteNumeroFolhas.AlturaLinha + area.Height, area.Width, this.Estilo.FonteNumeroFolhas.AlturaLinha);
				}
			}

			/// <summary>
			/// Holds the QR text passed in by the identification block.
			/// </summary>
			private class CTe_QrCode : ElementoBase
			{
				public string Code
				{
					get;
					private set;
				}

				public CTe_QrCode(string code, Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
					this.Code = code;
				}

				/// <summary>
				/// Draws only the base when Code is empty or the generated QrCode has no Logo
				/// image; otherwise the image is placed at a fixed 30 by 30 size, offset 0.5 and 2
				/// from the inset area's corner.
				/// </summary>
				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					RectangleF area = this.BoundingBox.InflatedRetangle(0.75f);
					if (!string.IsNullOrEmpty(this.Code))
					{
						QrCode qrCode = new QrCode(base.ViewModel, this.Code, this.Estilo, false);
						if (qrCode.Logo != null)
						{
							RectangleF areaQrCode = new RectangleF(area.X + 0.5f, area.Y + 2f, 30f, 30f);
							area = area.CutLeft(0f);
							gfx.ShowXObject(qrCode.Logo, areaQrCode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Three rows with a 3.5 line height: name, city/UF and CEP; full address; document, IE,
		/// country and phone, each field 6.75 high. Each row is built by chained ComElemento calls
		/// and only the last variable of each chain is added to the stack.
		/// </summary>
		private class CTe_BlocoRemetente : BlocoBase
		{
			public override string Cabecalho
			{
				get
				{
					return "Remetente";
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoRemetente(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				EmpresaViewModel remetente = base.ViewModel.Vm_CTe.Remetente;
				FlexibleLine linhaRazao = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Razão Social", remetente.RazaoSocial, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaMunicipio = linhaRazao.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Município", string.Concat(remetente.Municipio, "/", remetente.EnderecoUf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				// Three widths for the three fields of the first row.
				FlexibleLine linhaCep = (linhaMunicipio.ComElemento(new CampoAlinhadoSemBorda(viewModel, "CEP", Formatador.FormatarCEP(remetente.EnderecoCep), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 26f, 11f });
				FlexibleLine linhaEndereco = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Endereço", remetente.EnderecoLinhaCompletoSemCep_SemRegiao, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				}).ComLarguras(new float[] { 0f });
				FlexibleLine linhaDocumento = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Cpf/Cnpj", Formatador.FormatarCpfCnpj(remetente.CnpjCpf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaIe = linhaDocumento.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Insc. Estadual", remetente.Ie, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaPais = linhaIe.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Pais", remetente.Pais, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				// Four widths for the document, IE, country and phone fields.
				FlexibleLine linhaFone = (linhaPais.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Fone", Formatador.FormatarTelefone(remetente.Telefone), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 24f, 16f, 18f });
				VerticalStack verticalStack = new VerticalStack(viewModel);
				verticalStack.Add(new DrawableBase[] { linhaCep, linhaEndereco, linhaFone });
				this.MainVerticalStack.Add(new DrawableBase[] { verticalStack });
			}
		}

		/// <summary>
		/// Same layout as CTe_BlocoRemetente, reading Vm_CTe.Destinatario.
		/// </summary>
		private class CTe_BlocoDestinatario : BlocoBase
		{
			public override string Cabecalho
			{
				get
				{
					return "Destinatario";
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoDestinatario(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				EmpresaViewModel destinatario = base.ViewModel.Vm_CTe.Destinatario;
				FlexibleLine linhaRazao = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Razão Social", destinatario.RazaoSocial, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaMunicipio = linhaRazao.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Município", string.Concat(destinatario.Municipio, "/", destinatario.EnderecoUf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaCep = (linhaMunicipio.ComElemento(new CampoAlinhadoSemBorda(viewModel, "CEP", Formatador.FormatarCEP(destinatario.EnderecoCep), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 26f, 11f });
				FlexibleLine linhaEndereco = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Endereço", destinatario.EnderecoLinhaCompletoSemCep_SemRegiao, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				}).ComLarguras(new float[] { 0f });
				FlexibleLine linhaDocumento = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Cpf/Cnpj", Formatador.FormatarCpfCnpj(destinatario.CnpjCpf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaIe = linhaDocumento.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Insc. Estadual", destinatario.Ie, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaPais = linhaIe.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Pais", destinatario.Pais, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaFone = (linhaPais.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Fone", Formatador.FormatarTelefone(destinatario.Telefone), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 24f, 16f, 18f });
				VerticalStack verticalStack = new VerticalStack(viewModel);
				verticalStack.Add(new DrawableBase[] { linhaCep, linhaEndereco, linhaFone });
				this.MainVerticalStack.Add(new DrawableBase[] { verticalStack });
			}
		}

		/// <summary>
		/// Same layout as CTe_BlocoRemetente, reading Vm_CTe.Expedidor.
		/// </summary>
		private class CTe_BlocoExpedidor : BlocoBase
		{
			public override string Cabecalho
			{
				get
				{
					return "Expedidor";
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoExpedidor(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				EmpresaViewModel expedidor = base.ViewModel.Vm_CTe.Expedidor;
				FlexibleLine linhaRazao = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Razão Social", expedidor.RazaoSocial, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaMunicipio = linhaRazao.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Município", string.Concat(expedidor.Municipio, "/", expedidor.EnderecoUf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaCep = (linhaMunicipio.ComElemento(new CampoAlinhadoSemBorda(viewModel, "CEP", Formatador.FormatarCEP(expedidor.EnderecoCep), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 26f, 11f });
				FlexibleLine linhaEndereco = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Endereço", expedidor.EnderecoLinhaCompletoSemCep_SemRegiao, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				}).ComLarguras(new float[] { 0f });
				FlexibleLine linhaDocumento = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Cpf/Cnpj", Formatador.FormatarCpfCnpj(expedidor.CnpjCpf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaIe = linhaDocumento.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Insc. Estadual", expedidor.Ie, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaPais = linhaIe.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Pais", expedidor.Pais, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaFone = (linhaPais.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Fone", Formatador.FormatarTelefone(expedidor.Telefone), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 24f, 16f, 18f });
				VerticalStack verticalStack = new VerticalStack(viewModel);
				verticalStack.Add(new DrawableBase[] { linhaCep, linhaEndereco, linhaFone });
				this.MainVerticalStack.Add(new DrawableBase[] { verticalStack });
			}
		}

		/// <summary>
		/// Same layout as CTe_BlocoRemetente, reading Vm_CTe.Recebedor.
		/// </summary>
		private class CTe_BlocoRecebedor : BlocoBase
		{
			public override string Cabecalho
			{
				get
				{
					return "Recebedor";
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoRecebedor(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				EmpresaViewModel recebedor = base.ViewModel.Vm_CTe.Recebedor;
				FlexibleLine linhaRazao = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Razão Social", recebedor.RazaoSocial, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaMunicipio = linhaRazao.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Município", string.Concat(recebedor.Municipio, "/", recebedor.EnderecoUf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaCep = (linhaMunicipio.ComElemento(new CampoAlinhadoSemBorda(viewModel, "CEP", Formatador.FormatarCEP(recebedor.EnderecoCep), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 26f, 11f });
				FlexibleLine linhaEndereco = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Endereço", recebedor.EnderecoLinhaCompletoSemCep_SemRegiao, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				}).ComLarguras(new float[] { 0f });
				FlexibleLine linhaDocumento = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Cpf/Cnpj", Formatador.FormatarCpfCnpj(recebedor.CnpjCpf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaIe = linhaDocumento.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Insc. Estadual", recebedor.Ie, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaPais = linhaIe.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Pais", recebedor.Pais, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaFone = (linhaPais.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Fone", Formatador.FormatarTelefone(recebedor.Telefone), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 24f, 16f, 18f });
				VerticalStack verticalStack = new VerticalStack(viewModel);
				verticalStack.Add(new DrawableBase[] { linhaCep, linhaEndereco, linhaFone });
				this.MainVerticalStack.Add(new DrawableBase[] { verticalStack });
			}
		}

		/// <summary>
		/// Same layout as CTe_BlocoRemetente, reading Vm_CTe.Tomador, which only the CT-e OS reader
		/// fills.
		/// </summary>
		private class CTe_BlocoTomador : BlocoBase
		{
			public override string Cabecalho
			{
				get
				{
					return "Tomador";
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public CTe_BlocoTomador(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				EmpresaViewModel tomador = base.ViewModel.Vm_CTe.Tomador;
				FlexibleLine linhaRazao = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Razão Social", tomador.RazaoSocial, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaMunicipio = linhaRazao.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Município", string.Concat(tomador.Municipio, "/", tomador.EnderecoUf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaCep = (linhaMunicipio.ComElemento(new CampoAlinhadoSemBorda(viewModel, "CEP", Formatador.FormatarCEP(tomador.EnderecoCep), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 26f, 11f });
				FlexibleLine linhaEndereco = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Endereço", tomador.EnderecoLinhaCompletoSemCep_SemRegiao, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				}).ComLarguras(new float[] { 0f });
				FlexibleLine linhaDocumento = (new FlexibleLine(viewModel)
				{
					Height = 3.5f
				}).ComElemento(new CampoAlinhadoSemBorda(viewModel, "Cpf/Cnpj", Formatador.FormatarCpfCnpj(tomador.CnpjCpf), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaIe = linhaDocumento.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Insc. Estadual", tomador.Ie, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaPais = linhaIe.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Pais", tomador.Pais, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				});
				FlexibleLine linhaFone = (linhaPais.ComElemento(new CampoAlinhadoSemBorda(viewModel, "Fone", Formatador.FormatarTelefone(tomador.Telefone), this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 6.75f
				})).ComLarguras(new float[] { 0f, 24f, 16f, 18f });
				VerticalStack verticalStack = new VerticalStack(viewModel);
				verticalStack.Add(new DrawableBase[] { linhaCep, linhaEndereco, linhaFone });
				this.MainVerticalStack.Add(new DrawableBase[] { verticalStack });
			}
		}

		private class CTe_BlocoCarga : BlocoBase
		{
			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return "INFORMAÇÕES DA CARGA";
				}
			}

			public CTe_BlocoCarga(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				// Fields are added only for orientations in Utils.OrientacaoA4; for others the
				// block has its header and no fields.
				if (Utils.OrientacaoA4.Contains<Orientacao>(base.ViewModel.Orientacao))
				{
					// The cargo value is printed with two decimals through FormatarCasaDecimal.
					this.AdicionarLinhaCampos().ComCampo("Produto Predominante", base.ViewModel.Vm_CTe.ProdutoPredominante, AlinhamentoHorizontal.Esquerda).ComCampo("Outras Caracteristicas da Carga", base.ViewModel.Vm_CTe.OutrasCaractDaCarga, AlinhamentoHorizontal.Esquerda).ComCampo("Valor Total da Mercadoria", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.ValorDaCarga, 2), AlinhamentoHorizontal.Direita).ComLarguras(new float[] { 0f, 30f, 18f });
					List<Campo> campos = new List<Campo>();
					foreach (QuantidadeValorViewModel cargaQtde in base.ViewModel.Vm_CTe.CargaQtdes)
					{
						// Each quantity prints as "code - measure => amount"; the "#,0.00##"
						// pattern keeps two to four decimals, so 10 shows two and 0.12345 is
						// rounded to four.
						campos.Add(new Campo(viewModel, "Unidade/Quantidade", string.Format("{0} - {1} => {2}", cargaQtde.CodigoDaUnidade, cargaQtde.TipoMedicao, Formatador.Formatar(cargaQtde.QtdeCarga, "#,0.00##")), this.Estilo, AlinhamentoHorizontal.Esquerda));
					}
					// All quantities share one row with equal widths, so two quantities each get
					// half of it.
					this.AdicionarLinhaCampos().ComCampos(campos).ComLargurasIguais();
				}
			}
		}

		private class CTe_BlocoComponentesValor : BlocoBase
		{
			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return "COMPONENTES DO VALOR DA PRESTAÇÃO DE SERVIÇO";
				}
			}

			/// <summary>
			/// Lays out ten numbered slots as five two-line columns followed by the totals column.
			/// Slot k shows component k−1, or blank when fewer exist: with one component slot 1 is
			/// filled and slots 2 to 10 are empty, and components past the tenth do not appear.
			/// </summary>
			public CTe_BlocoComponentesValor(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				List<VerticalStack> verticalStacks = new List<VerticalStack>();
				int quantidadeComponentes = 10;
				int indice = 0;
				// quantidadeComponentes / 2 gives five passes; indice advances by 2, so column i
				// holds slots 2i+1 and 2i+2.
				for (int i = 0; i < quantidadeComponentes / 2; i++)
				{
					FlexibleLine linhaPrimeira = (new LinhaCampos(base.ViewModel, this.Estilo)
					{
						Height = 6.75f
					}).ComCampo(string.Format("{0}. Nome => Valor", indice + 1), this.GetValueComposition(base.ViewModel.Vm_CTe.ComposicaoServico, indice), AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
					FlexibleLine linhaSegunda = (new LinhaCampos(base.ViewModel, this.Estilo)
					{
						Height = 6.75f
					}).ComCampo(string.Format("{0}. Nome => Valor", indice + 2), this.GetValueComposition(base.ViewModel.Vm_CTe.ComposicaoServico, indice + 1), AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 0f });
					VerticalStack verticalStack = new VerticalStack(viewModel);
					verticalStack.Add(new DrawableBase[] { linhaPrimeira, linhaSegunda });
					verticalStacks.Add(verticalStack);
					indice += 2;
				}
				Campo campoValorTotal = (new Campo(viewModel, "Valor Total do Serviço", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.ValorDoServico, 2), this.Estilo, AlinhamentoHorizontal.Direita)
				{
					Height = 6.75f
				});
				Campo campoValorReceber = (new Campo(viewModel, "Valor a Receber", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.ValorReceber, 2), this.Estilo, AlinhamentoHorizontal.Direita)
				{
					Height = 6.75f
				});
				VerticalStack pilhaTotais = new VerticalStack(viewModel);
				pilhaTotais.Add(new DrawableBase[] { campoValorTotal, campoValorReceber });
				// The loop yields five stacks, matching indices 0 to 4; five widths of 17 then the
				// totals column, with the row as tall as the two-field totals stack.
				this.MainVerticalStack.Add(new DrawableBase[] { (new FlexibleLine(viewModel)
				{
					Height = pilhaTotais.Height
				}).ComElemento(verticalStacks[0]).ComElemento(verticalStacks[1]).ComElemento(verticalStacks[2]).ComElemento(verticalStacks[3]).ComElemento(verticalStacks[4]).ComElemento(pilhaTotais).ComLarguras(new float[] { 17f, 17f, 17f, 17f, 17f, 0f }) });
			}

			/// <summary>
			/// Returns empty for an index at or past the list end; otherwise "Nome =&gt; value"
			/// with two decimals, so a component X of 120 gives "X =&gt; " followed by 120 at two
			/// decimals.
			/// </summary>
			private string GetValueComposition(List<QuantidadeValorViewModel> data, int index)
			{
				if (data.Count <= index)
				{
					return string.Empty;
				}
				return string.Concat(data[index].Nome, " => ", Formatador.FormatarCasaDecimal(data[index].Valor, 2));
			}
		}

		private class CTe_BlocoCalculoImposto : BlocoBase
		{
			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return "INFORMAÇÕES RELATIVAS AO IMPOSTO";
				}
			}

			/// <summary>
			/// One row of six fields from the values set by Impostos; fields the chosen ICMS group
			/// did not set are printed from whatever the model holds.
			/// </summary>
			public CTe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				this.AdicionarLinhaCampos().ComCampo("SITUAÇÂO TRIBUTARIA", base.ViewModel.Vm_CTe.SubstituicaoTributaria, AlinhamentoHorizontal.Esquerda).ComCampo("BASE DE CALCULO", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.BC_Icms, 2), AlinhamentoHorizontal.Direita).ComCampo("ALIQ. ICMS", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.Aliq_Icms, 2), AlinhamentoHorizontal.Direita).ComCampo("VALOR DO ICMS", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.Valor_Icms, 2), AlinhamentoHorizontal.Direita).ComCampo("% RED. BC.", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.Reducao_BC_Icms, 2), AlinhamentoHorizontal.Direita).ComCampo("ICMS ST", Formatador.FormatarCasaDecimal(base.ViewModel.Vm_CTe.ST_Icms, 2), AlinhamentoHorizontal.Direita).ComLarguras(new float[] { 0f, 15f, 5f, 15f, 5f, 15f });
			}
		}

		private class CTe_BlocoModal : BlocoBase
		{
			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Base;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return string.Concat("INFORMAÇÕES ESPECÍFICAS DO MODAL ", base.ViewModel.Vm_CTe.Modal);
				}
			}

			/// <summary>
			/// Mirrors the switch in CTe_ReadXml.Modal: codes other than 2 to 6 show the RNTC and a
			/// fixed note on road transport legislation, while codes 2 to 6 leave a block with only
			/// its header.
			/// </summary>
			public CTe_BlocoModal(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				switch (int.Parse(viewModel.Vm_CTe.IdModal))
				{
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
						break;
					default:
						this.AdicionarLinhaCampos().ComCampo("RNTRC DA EMPRESA", base.ViewModel.Vm_CTe.RNTC, AlinhamentoHorizontal.Esquerda).ComCampo(string.Empty, "ESTE CONHECIMENTO DE TRANSPORTE ATENDE À LEGISLAÇÃO DE TRANSPORTE RODOVIÁRIO EM VIGOR.", AlinhamentoHorizontal.Esquerda).ComLarguras(new float[] { 15f, 0f });
						break;
				}
			}
		}

		private class CTe_BlocoObservacoes : BlocoBase
		{
			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Base;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return "Observações Gerais";
				}
			}

			/// <summary>
			/// Shows Vm_CTe.Observacoes, which the reader sets to an empty string, as 7pt text in a
			/// 6.75-high area.
			/// </summary>
			public CTe_BlocoObservacoes(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				this.MainVerticalStack.Add(new DrawableBase[] { new TextoSimples(viewModel, this.Estilo, viewModel.Vm_CTe.Observacoes)
				{
					Height = 6.75f,
					AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
					AlinhamentoVertical = AlinhamentoVertical.Topo,
					TamanhoFonte = 7f
				} });
			}

			public override void Draw(Gfx gfx)
			{
				base.Draw(gfx);
			}
		}

		private class CTe_BlocoDadosAdicionais : BlocoBase
		{
			public const float AlturaMinima = 15f;

			private CampoMultilinha _cInfComplementares;

			private FlexibleLine _Linha;

			private CampoMultilinha _cReservadoFisco;

			/// <summary>
			/// The fields are null until the constructor body runs, so a Width assignment before
			/// then only updates the base. Afterwards a new width is passed to the row, the row is
			/// repositioned, and the complementary field and row heights are reset to 15.
			/// </summary>
			public override float Width
			{
				get
				{
					return base.Width;
				}
				set
				{
					base.Width = value;
					if (this._cInfComplementares != null && this._Linha != null)
					{
						this._Linha.Width = value;
						this._Linha.Posicionar();
						this._cInfComplementares.Height = 15f;
						this._Linha.Height = this._cInfComplementares.Height;
					}
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Base;
				}
			}

			public override bool VisivelSomentePrimeiraPagina
			{
				get
				{
					return false;
				}
			}

			public override string Cabecalho
			{
				get
				{
					return "Dados adicionais";
				}
			}

			/// <summary>
			/// Two 15-high multiline fields side by side, the fiscal one given width 50, followed
			/// by a footer.
			/// </summary>
			public CTe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				this._cInfComplementares = (new CampoMultilinha(viewModel, "Uso Exclusivo do Emissor do CT-e", viewModel.Vm_CTe.UsoExclusivoEmissor, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 15f
				});
				this._cReservadoFisco = (new CampoMultilinha(viewModel, "Reservado ao Fisco", viewModel.Vm_CTe.ReservadoAoFisco, this.Estilo, AlinhamentoHorizontal.Esquerda)
				{
					Height = 15f
				});
				this._Linha = (new FlexibleLine(viewModel)
				{
					Height = this._cInfComplementares.Height
				}).ComElemento(this._cInfComplementares).ComElemento(this._cReservadoFisco).ComLarguras(new float[] { 0f, 50f });
				this.MainVerticalStack.Add(new DrawableBase[] { this._Linha });
				// BoundingBox is read when the constructor runs, so the footer gets the box as it
				// stands then, not after later Width changes.
				this.MainVerticalStack.Add(new DrawableBase[] { Utils.CreateRodape(viewModel, this.BoundingBox.InflatedRetangle(0.75f), this.Estilo.CriarFonteNegrito(6f)) });
			}

			public override void Draw(Gfx gfx)
			{
				base.Draw(gfx);
			}
		}

		private class CTe_BlocoEventos : BlocoBase
		{
			public const float LarguraCampoChaveNFe = 93f;

			public const float AlturaLinha1 = 30f;

			private CTe_BlocoEventos.CTe_NumeroNfEventos ifdNfe;

			private CTe_BlocoEventos.CTe_IdentificacaoEventos idEvento;

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Topo;
				}
			}

			public override bool VisivelSomentePrimeiraPagina
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Delegates to ifdNfe, whose rectangle is set only while it draws.
			/// </summary>
			public override RectangleF? RetanguloNumeroFolhas
			{
				get
				{
					RectangleF? nullable;
					nullable = new RectangleF?(this.ifdNfe.RetanguloNumeroFolhas);
					return nullable;
				}
			}

			public CTe_BlocoEventos(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				this.idEvento = new CTe_BlocoEventos.CTe_IdentificacaoEventos(this.Estilo, base.ViewModel);
				this.ifdNfe = new CTe_BlocoEventos.CTe_NumeroNfEventos(this.Estilo, base.ViewModel);
				// The issuer on the left and the events title with the sheet number in a column
				// as wide as the key field on the right.
				this.MainVerticalStack.Add((new FlexibleLine(viewModel) { Height = AlturaLinha1 }).ComElemento(this.idEvento).ComElemento(this.ifdNfe).ComLarguras(new float[] { 0f, LarguraCampoChaveNFe * 100f / widhtFolha }));
			}

			internal class CTe_IdentificacaoEventos : ElementoBase
			{
				public CTe_IdentificacaoEventos(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
				}

				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					RectangleF area = this.BoundingBox.InflatedRetangle(0.75f);
					Fonte fonteFantasia = this.Estilo.CriarFonteNegrito(12f);
					Fonte fonteRazao = this.Estilo.CriarFonteNegrito(8f);
					Fonte fonteEndereco = this.Estilo.CriarFonteRegular(8f);
					// Without a logo a small title is printed and its line cut off the top; with
					// one the left square goes to the logo. Unlike the identification block, names
					// are not wrapped and the text is centered vertically.
					if (base.ViewModel.LogoMarca == null)
					{
						Fonte fonteTitulo = this.Estilo.CriarFonteRegular(6f);
						gfx.DrawString("IDENTIFICAÇÃO DO EMITENTE", area, fonteTitulo, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
						area = area.CutTop(fonteTitulo.AlturaLinha);
					}
					else
					{
						RectangleF areaLogo = new RectangleF(area.X, area.Y, area.Height, area.Height);
						area = area.CutLeft(area.Height);
						gfx.ShowXObject(Utils.LoadImageFile(base.ViewModel), areaLogo);
					}
					TextStack textStack = new TextStack(base.ViewModel, area)
					{
						LineHeightScale = 1f
					}.AddLine(base.ViewModel.Vm_CTe.Emitente.NomeFantasia, fonteFantasia).AddLine(Formatador.ToUpperFirstLetter(base.ViewModel.Vm_CTe.Emitente.RazaoSocial), fonteRazao).AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha1.Trim(), fonteEndereco).AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha2.Trim(), fonteEndereco).AddLine(base.ViewModel.Vm_CTe.Emitente.EnderecoLinha3.Trim(), fonteEndereco);
					textStack.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
					textStack.AlinhamentoVertical = AlinhamentoVertical.Centro;
					textStack.Draw(gfx);
				}
			}

			internal class CTe_NumeroNfEventos : ElementoBase
			{
				public RectangleF RetanguloNumeroFolhas
				{
					get;
					private set;
				}

				public CTe_NumeroNfEventos(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
				{
				}

				/// <summary>
				/// Title and two description lines go at the top; the number and series stack is
				/// moved to the bottom by giving it two number lines at 1.25 spacing plus one
				/// description line of height and setting Y up from area.Bottom. With line heights
				/// 3 and 3.2 that is 2 × 3 × 1.25 + 3.2 = 10.7.
				/// </summary>
				public override void Draw(Gfx gfx)
				{
					base.Draw(gfx);
					float margem = 2.5f;
					RectangleF area = this.BoundingBox.InflatedRetangle(1f, 0.5f, margem);
					RectangleF areaTexto = area;
					Fonte fonteTitulo = this.Estilo.CriarFonteNegrito(12f);
					float alturaLinha = fonteTitulo.AlturaLinha;
					gfx.DrawString("Eventos DF-e", areaTexto, fonteTitulo, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
					areaTexto = areaTexto.CutTop(alturaLinha + 0.5f);
					Fonte fonteDescricao = this.Estilo.CriarFonteRegular(8f);
					float alturaLinhaDescricao = fonteDescricao.AlturaLinha;
					(new TextStack(base.ViewModel, areaTexto)
					{
						AlinhamentoVertical = AlinhamentoVertical.Topo
					}).AddLine("Eventos de Documento", fonteDescricao).AddLine("Fiscal Eletrônico", fonteDescricao).Draw(gfx);
					Fonte fonteNumero = this.Estilo.FonteNumeroFolhas;
					float alturaLinhaNumero = this.Estilo.FonteNumeroFolhas.AlturaLinha;
					areaTexto.Height = 2f * alturaLinhaNumero * 1.25f + alturaLinhaDescricao;
					areaTexto.Y = area.Bottom - areaTexto.Height;
					(new TextStack(base.ViewModel, areaTexto)
					{
						AlinhamentoVertical = AlinhamentoVertical.Topo,
						AlinhamentoHorizontal = AlinhamentoHorizontal.Centro
					}).AddLine(string.Concat("Nº.: ", base.ViewModel.Vm_CTe.Numero.ToString("000\\.000\\.000")), fonteNumero).AddLine(string.Format("Série: {0}", base.ViewModel.Vm_CTe.Serie), fonteNumero).Draw(gfx);
					// The sheet-number rectangle is the last number-font line at the bottom of the
					// inset area.
					this.RetanguloNumeroFolhas = new RectangleF(area.Left, area.Bottom - this.Estilo.FonteNumeroFolhas.AlturaLinha, area.Width, this.Estilo.FonteNumeroFolhas.AlturaLinha);
				}
			}
		}

		private class CTe_BlocoDadosAdicionaisEventos : BlocoBase
		{
			public const float AlturaMinima = 25f;

			public const float InfComplementaresLarguraPorcentagem = 75f;

			/// <summary>
			/// Evaluated on every read; true when any event has TipoEvento 110110.
			/// </summary>
			private bool IsPossueCartaCorrecao
			{
				get
				{
					return base.ViewModel.Vm_CTe.Eventos.Any<EventosViewModel>((EventosViewModel a) => a.TipoEvento == 110110);
				}
			}

			public override PosicaoBloco Posicao
			{
				get
				{
					return PosicaoBloco.Base;
				}
			}

			public override bool VisivelSomentePrimeiraPagina
			{
				get
				{
					return false;
				}
			}

			public override string Cabecalho
			{
				get
				{
					// The header text appears only when IsPossueCartaCorrecao holds; otherwise it
					// is empty. The constructor adds no drawables of its own.
					if (!this.IsPossueCartaCorrecao)
					{
						return string.Empty;
					}
					return "CONDIÇÕES DE USO";
				}
			}

			public CTe_BlocoDadosAdicionaisEventos(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
			{
				bool isPossueCartaCorrecao = this.IsPossueCartaCorrecao;
			}

			public override void Draw(Gfx gfx)
			{
				base.Draw(gfx);
			}
		}

		/// <summary>
		/// Builds every row in the constructor and draws the table below its header.
		/// </summary>
		private class CTe_BlocoTabelaEventos : ElementoBase
		{
			public CabecalhoBloco CabecalhoBloco
			{
				get;
				private set;
			}

			public FenteDex.Framework.DFe.Blocos.Tabela Tabela
			{
				get;
				private set;
			}

			/// <summary>
			/// Recomputed from BoundingBox on each read, cutting the header height off the top.
			/// </summary>
			public RectangleF RetanguloTabela
			{
				get
				{
					return this.BoundingBox.CutTop(this.CabecalhoBloco.Height);
				}
			}

			public override bool CompletamenteDesenhada
			{
				get
				{
					// True once the table's LinhaAtual reaches the number of events.
					return this.Tabela.LinhaAtual == base.ViewModel.Vm_CTe.Eventos.Count;
				}
			}

			public CTe_BlocoTabelaEventos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
			{
				this.Tabela = new FenteDex.Framework.DFe.Blocos.Tabela(viewModel, this.Estilo);
				this.CabecalhoBloco = new CabecalhoBloco(viewModel, this.Estilo, "EVENTOS", AlinhamentoHorizontal.Esquerda);
				this.Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, new string[] { "EVENTO" }).ComColuna(8f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "SEQ." }).ComColuna(18f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "PROTOCOLO" }).ComColuna(18f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "DATA/HORA REGISTRO" });
				this.Tabela.AjustarLarguraColunas();
				foreach (EventosViewModel evento in base.ViewModel.Vm_CTe.Eventos)
				{
					// The first column joins type and description, adding ": correction" when the
					// correction is not blank: type 123, "X" and "Y" give "123 - X: Y".
					this.Tabela.AdicionarLinha(new List<string>()
					{
						string.IsNullOrWhiteSpace(evento.Correcao) ? evento.TipoEvento + " - " + evento.Descricao : evento.TipoEvento + " - " + evento.Descricao + ": " + evento.Correcao,
						evento.SequenciaEvento.ToString(),
						evento.Protocolo,
						Formatador.FormatarDataHora(evento.DataHoraRecibimento)
					});
				}
			}

			/// <summary>
			/// The table is drawn first in the area under the header, then the header at the
			/// element's top-left with its full width.
			/// </summary>
			public override void Draw(Gfx gfx)
			{
				base.Draw(gfx);
				this.Tabela.SetPosition(this.RetanguloTabela.Location);
				this.Tabela.SetSize(this.RetanguloTabela.Size);
				this.Tabela.Draw(gfx);
				this.CabecalhoBloco.SetPosition(base.X, base.Y);
				this.CabecalhoBloco.Width = base.Width;
				this.CabecalhoBloco.Draw(gfx);
			}
		}

		/// <summary>
		/// Lists Vm_CTe.Documentos in the order the reader appended them, under a header, in three
		/// columns.
		/// </summary>
		private class CTe_BlocoTabelaDocumentos : ElementoBase
		{
			public CabecalhoBloco CabecalhoBloco
			{
				get;
				private set;
			}

			public override FenteDex.Framework.DFe.Blocos.Tabela Tabela
			{
				get;
				set;
			}

			public RectangleF RetanguloTabela
			{
				get
				{
					return this.BoundingBox.CutTop(this.CabecalhoBloco.Height);
				}
			}

			public override bool CompletamenteDesenhada
			{
				get
				{
					// True once the table's LinhaAtual reaches the number of documents.
					return this.Tabela.LinhaAtual == base.ViewModel.Vm_CTe.Documentos.Count;
				}
			}

			public CTe_BlocoTabelaDocumentos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
			{
				this.Tabela = new FenteDex.Framework.DFe.Blocos.Tabela(viewModel, this.Estilo);
				this.CabecalhoBloco = new CabecalhoBloco(viewModel, this.Estilo, "DOCUMENTOS ORIGINÁRIOS", AlinhamentoHorizontal.Esquerda);
				// One flexible column for the type and two of width 15 for CPF/CNPJ and
				// series/number, then column widths are adjusted before rows are added.
				this.Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, new string[] { "TIPO DOCUMENTO" }).ComColuna(15f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "CNPJ/CPF EMIT." }).ComColuna(15f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "SÉRIE/NRO DOC." });
				this.Tabela.AjustarLarguraColunas();
				foreach (DocumentoViewModel documento in base.ViewModel.Vm_CTe.Documentos)
				{
					this.Tabela.AdicionarLinha(new List<string>()
					{
						documento.TipoDocumento,
						documento.CpfCnpj,
						documento.SerieNumeroDoc
					});
				}
			}

			/// <summary>
			/// Same drawing order as the events table: the table below the header first, then the
			/// header itself.
			/// </summary>
			public override void Draw(Gfx gfx)
			{
				base.Draw(gfx);
				this.Tabela.SetPosition(this.RetanguloTabela.Location);
				this.Tabela.SetSize(this.RetanguloTabela.Size);
				this.Tabela.Draw(gfx);
				this.CabecalhoBloco.SetPosition(base.X, base.Y);
				this.CabecalhoBloco.Width = base.Width;
				this.CabecalhoBloco.Draw(gfx);
			}
		}
	}
}

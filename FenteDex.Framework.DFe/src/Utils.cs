/*
 * Shared helpers for drawing fiscal-document PDFs: page and line-size constants, Times font styles
 * built on PDF Clown standard Type 1 fonts, blocks built by reflection, view-model fields read by
 * name, the logo turned into a PDF image object, and small helpers for XML, regex and image
 * streams. Reflection links blocks and view models. AdicionarBloco needs each block type to have a
 * constructor taking the view model, style, bool and float in that order. GetField_VM picks the
 * view model that matches the Documento value and then reads a property by name. The name lookups
 * and UnSerializer return default(T) on failure instead of throwing.
 */
namespace FenteDex.Framework.DFe;

using org.pdfclown.documents;
using org.pdfclown.documents.contents.fonts;
using org.pdfclown.documents.contents.xObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Modelo;
using Image = System.Drawing.Image;
using Encoder = System.Drawing.Imaging.Encoder;
using PdfImage = org.pdfclown.documents.contents.entities.Image;

internal static class Utils
{
    /// <summary>
    /// This is a public static mutable list, so anything added to it is seen by every caller.
    /// </summary>
    public static List<string> keysSearchFieldAdt = new List<string>()
    {
        "PLACA:", "KM:", "MEDIA:", "MOTORISTA:", "MD5:", "FRENTISTAS:", "FUNCIONARIOS:", "FEDERAL R", "VALOR APROXIMADO","REF DFE", "IRRF"
    };

    public const float CampoAltura = 6.75f;

    /// <summary>
    /// Each access builds a new two-element array, so a caller can change the returned array
    /// without affecting others.
    /// </summary>
    public static Orientacao[] Orientacao80mm => new Orientacao[2] { Orientacao.Continuo_80mm, Orientacao.Continuo_80mmEmA4 };

    public static Orientacao[] OrientacaoA4 => new Orientacao[2] { Orientacao.Retrato, Orientacao.Paisagem };

    /// <summary>
    /// An A4 sheet is 210 by 297 millimetres, so these page sizes are in millimetres.
    /// </summary>
    public const float A4Largura = 210f;

    public const float A4Altura = 297f;

    public const float Continuo80Largura = 74f;

    public const float Continuo80Altura = 10000f;

    public const float TamanhoLinhaPadrao = 3f;

    public const float TamanhoLinhaTextStack = 2.2224998f;

    public const float TamanhoLinhaTextStackPadSup = 0.75f;

    public const float TamanhoLinhaTextStackPadInf = 0.3f;

    public const float TamanhoLinhaTracejada = 1.5f;

    public const char DelimitadorQuebra = ';';

    public const char QuebraLinha = '\n';

    public static Estilo CriarEstiloNew(Document PdfDocument, bool IsFontGeralNegrito = false, float tFonteCampoCabecalho = 5.75f, float tFonteCampoConteudo = 8f)
    {
        // The regular font becomes bold when IsFontGeralNegrito is set. The bold font is always
        // bold, and the italic font follows the same bold flag.
        var font_regular = new StandardType1Font(PdfDocument, StandardType1Font.FamilyEnum.Times, IsFontGeralNegrito, false);
        var font_negrito = new StandardType1Font(PdfDocument, StandardType1Font.FamilyEnum.Times, true, false);
        var font_ItalicoNegrito = new StandardType1Font(PdfDocument, StandardType1Font.FamilyEnum.Times, IsFontGeralNegrito, true);
        return new Estilo(font_regular, font_negrito, font_ItalicoNegrito, tFonteCampoCabecalho, tFonteCampoConteudo);
    }

    public static Estilo CriarEstilo(StandardType1Font font_Regular, StandardType1Font font_Negrito, StandardType1Font font_Italico, float tFonteCampoCabecalho = 6f, float tFonteCampoConteudo = 8f)
    {
        return new Estilo(font_Regular, font_Negrito, font_Italico, tFonteCampoCabecalho, tFonteCampoConteudo);
    }

    public static T AdicionarBloco<T>(DanfeViewModel viewModel, Estilo estilo, float widhtFolha, bool isPaintLoop = true) where T : BlocoBase
    {
        // Arguments are matched by position, so T needs a public constructor taking (view model,
        // style, bool, float). Otherwise the call fails at runtime, not at compile time.
        return (T)Activator.CreateInstance(typeof(T), viewModel, estilo, isPaintLoop, widhtFolha);
    }

    public static TextStack CreateRodape(DanfeViewModel viewModel, RectangleF rp, Fonte fonteNegrito)
    {
        // The footer box starts 4 units from the left at rp.Y, with rp's width and a fixed height
        // of 7. Its three bold lines are centred both ways.
        TextStack rodape = new TextStack(viewModel, new RectangleF(4f, rp.Y, rp.Width, 7f))
        {
            LineHeightScale = 1f
        }.AddLine("BeltaDex", fonteNegrito).AddLine("Software de Gestão de Posto de Combustível", fonteNegrito).AddLine("www.software-posto.example / (00) 0000-0000", fonteNegrito);
        rodape.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
        rodape.AlinhamentoVertical = AlinhamentoVertical.Centro;
        return rodape;
    }

    public static float CalculeHeight(string text, int QtdeCaracteres)
    {
        string[] textList = text.Split(QuebraLinha);
        int lineNumberTotal = 0;
        foreach (string item in textList)
        {
            // Each newline-separated segment counts as ceil(length / QtdeCaracteres) lines, and an
            // empty segment counts as zero.
            float division = (float)item.Length / QtdeCaracteres;
            int divisionInt = (int)division;
            int lineNumberItem = divisionInt + ((division > divisionInt) ? 1 : 0);
            lineNumberTotal += lineNumberItem;
        }
        // A single line gets 6 units, and otherwise each line gets 4. For example,
        // "abcdefghij\nab" with 5 characters per line gives 2 + 1 = 3 lines, so 12. Empty text
        // gives 0.
        return ((lineNumberTotal == 1) ? 6f : 4f) * lineNumberTotal;
    }

    public static T GetField_VM<T>(DanfeViewModel value, string field)
    {
        // Document kinds with no case here, such as CTeOs, get default(T) without any lookup.
        return value.Documento switch
        {
            Documento.NFe or Documento.NFCe => GetAttribute<T, vm_NFeNFCe>(field, value.vm_NFeNFCe),
            Documento.NFSe => GetAttribute<T, vm_NFSe>(field, value.Vm_NFSe),
            Documento.Sat => GetAttribute<T, vm_Sat>(field, value.Vm_Sat),
            Documento.CTe => GetAttribute<T, vm_CTe>(field, value.Vm_CTe),
            Documento.MDFe => GetAttribute<T, vm_MDFe>(field, value.Vm_MDFe),
            _ => default(T),
        };
    }

    private static T GetAttribute<T, D>(string _name, object value)
    {
        try
        {
            // A missing property makes GetProperty return null, and the call on it throws. That
            // exception and a failed cast below are both caught.
            object propertyValue = typeof(D).GetProperty(_name).GetValue(value, null);
            if (propertyValue == null)
            {
                // For a value-type T, a failure gives the type's default, such as 0, which looks
                // the same as a real zero.
                return default(T);
            }

            return (T)propertyValue;
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    public static XObject LoadImageFile(DanfeViewModel value)
    {
        var source = Image.FromStream(value.LogoMarca);
        var encoderParameters = new EncoderParameters(3);
        encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
        encoderParameters.Param[1] = new EncoderParameter(Encoder.ScanMethod, (byte)EncoderValue.ScanMethodInterlaced);
        encoderParameters.Param[2] = new EncoderParameter(Encoder.RenderMethod, (byte)EncoderValue.RenderNonProgressive);
        MemoryStream memoryStream = new MemoryStream();
        ImageCodecInfo imageCodecInfo = null;
        ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
        // The loop does not stop early, so the last encoder with the JPEG MIME type is the one
        // used.
        for (int i = 0; i < imageEncoders.Length; i++)
        {
            if (imageEncoders[i].MimeType.Equals("image/jpeg"))
            {
                imageCodecInfo = imageEncoders[i];
            }
        }
        source.Save(memoryStream, imageCodecInfo, encoderParameters);
        // Save leaves the stream at its end, so it is rewound before PdfImage.Get reads it.
        memoryStream.Position = 0L;
        PdfImage image = PdfImage.Get(memoryStream);
        if (image == null)
        {
            throw new InvalidOperationException("O logotipo não pode ser carregado, certifique-se que a imagem esteja no formato JPEG não progressivo.");
        }

        // The image object belongs to the view model's auxiliary PDF document, so it is meant for
        // that document.
        return image.ToXObject(value.DocAuxiliar.PdfDocument);
    }

    public static bool StringContemChaveValor(string str, string chave, string valor)
    {
        if (string.IsNullOrWhiteSpace(chave))
        {
            // A blank key is rejected, because the pattern would then have an empty group.
            throw new ArgumentException("chave");
        }

        if (string.IsNullOrWhiteSpace(str))
        {
            return false;
        }

        // The key and value go into the pattern without escaping, so regex metacharacters in them
        // act as pattern syntax. With key "PLACA" and value "ABC", the text "placa:   abc"
        // matches, since the colon is optional and case is ignored.
        string pattern = $"({chave}):?\\s*{valor}";
        return Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase);
    }

    public static T UnSerializer<T>(string xml)
    {
        try
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            MemoryStream stream = new MemoryStream(StringToUtf8ByteArray(xml));
            // Malformed XML or a type mismatch falls into the catch below and gives default(T),
            // which is null for classes.
            return (T)xmlSerializer.Deserialize(stream);
        }
        catch (Exception)
        {
            return default(T);
        }
    }

    private static byte[] StringToUtf8ByteArray(string pXmlString)
    {
        return new UTF8Encoding().GetBytes(pXmlString);
    }

    public static string GetExtensionFile(byte[] byteArray)
    {
        using MemoryStream stream = new MemoryStream(byteArray);
        using Image image = Image.FromStream(stream);
        // Returns the MIME type of the encoder whose FormatID matches the decoded image's raw
        // format. First throws when no installed encoder matches, for example for formats that can
        // be decoded but not encoded.
        return ImageCodecInfo.GetImageEncoders().First((ImageCodecInfo codec) => codec.FormatID == image.RawFormat.Guid).MimeType;
    }

    public static byte[] StreamToByteArray(Stream stream)
    {
        using MemoryStream ms = new MemoryStream();
        // Copying starts at the stream's current position, so a stream that was already read
        // returns only what is left.
        stream.CopyTo(ms);
        var bytes = ms.ToArray();
        ms.Dispose();
        return bytes;
    }

    public static Stream ConvertImage(Stream originalStream, ImageFormat format)
    {
        using Image image = Image.FromStream(originalStream);
        MemoryStream memoryStream = new MemoryStream();
        image.Save(memoryStream, format);
        memoryStream.Position = 0L;
        // The new stream is rewound and handed to the caller, who must dispose of it. The decoded
        // image is disposed of here.
        return memoryStream;
    }
}

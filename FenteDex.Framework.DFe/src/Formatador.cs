/*
 * Turns raw values from the document model into display text. Numbers and dates use the shared
 * pt-BR culture. Identifiers are stripped to digits and grouped only when the digit count matches
 * a known shape; otherwise the input is returned as given. State and municipality names come from
 * lookup tables, and the municipality list is read from disk once and kept in a static field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Text formats of the printouts (pt-BR numbers and dates, CNPJ, CEP, phone, access key).
    /// </summary>
    public static class Formatador
    {
        /// <summary>
        /// pt-BR uses '.' for thousands and ',' for decimals, so every number formatted here
        /// follows that convention.
        /// </summary>
        public static readonly CultureInfo Cultura = new CultureInfo("pt-BR");

        /// <summary>
        /// Removes everything but 0-9, so "12.345-678" becomes "12345678". A null input becomes
        /// empty, which then fails every length check.
        /// </summary>
        private static string Digitos(string s) => s == null ? string.Empty : Regex.Replace(s, "[^0-9]", string.Empty);

        public static string Formatar(double? numero, string formato) => numero.HasValue ? numero.Value.ToString(formato, Cultura) : string.Empty;

        public static string Formatar(double numero, string formato) => numero.ToString(formato, Cultura);

        /// <summary>For example 1234.5 with 2 places gives "1.234,50"; null gives an empty string.</summary>
        public static string Formatar(DateTime? data) => FormatarData(data);

        /// <summary>
        /// Uses the standard N format, so thousand separators are added and the value is rounded to
        /// the given number of places.
        /// </summary>
        public static string FormatarCasaDecimal(this double? numero, int casas) => numero.HasValue ? numero.Value.ToString("N" + casas, Cultura) : string.Empty;

        public static string FormatarCasaDecimal(this double numero, int casas) => numero.ToString("N" + casas, Cultura);

        public static string FormatarDataHora(this DateTime? data) => data.HasValue ? data.Value.ToString("dd/MM/yyyy HH:mm:ss", Cultura) : string.Empty;

        public static string FormatarData(DateTime? data) => data.HasValue ? data.Value.ToString("dd/MM/yyyy", Cultura) : string.Empty;

        public static string FormatarCEP(string cep)
        {
            var d = Digitos(cep);
            // Only an 8-digit code gets a hyphen after its fifth digit; anything else, including
            // null, comes back unchanged.
            return d.Length == 8 ? d.Substring(0, 5) + "-" + d.Substring(5) : cep;
        }

        public static string FormatarCpfCnpj(string s)
        {
            var d = Digitos(s);
            // 14 digits are grouped as a CNPJ, 2.3.3/4-2, and 11 as a CPF, 3.3.3-2. For example,
            // 12345678000195 gives 12.345.678/0001-95.
            if (d.Length == 14)
                return string.Format("{0}.{1}.{2}/{3}-{4}", d.Substring(0, 2), d.Substring(2, 3), d.Substring(5, 3), d.Substring(8, 4), d.Substring(12));
            if (d.Length == 11)
                return string.Format("{0}.{1}.{2}-{3}", d.Substring(0, 3), d.Substring(3, 3), d.Substring(6, 3), d.Substring(9));
            return s;
        }

        public static string FormatarTelefone(string fone)
        {
            var d = Digitos(fone);
            // With 10 digits the area code takes 2, then 4 and 4. With 11 digits the middle part
            // takes 5, so 21912345678 gives (21) 91234-5678.
            if (d.Length == 10)
                return string.Format("({0}) {1}-{2}", d.Substring(0, 2), d.Substring(2, 4), d.Substring(6));
            if (d.Length == 11)
                return string.Format("({0}) {1}-{2}", d.Substring(0, 2), d.Substring(2, 5), d.Substring(7));
            return fone;
        }

        /// <summary>Groups the 44-digit access key in blocks of four digits.</summary>
        public static string FormatarChaveAcesso(this string chave)
        {
            var d = Digitos(chave);
            // (n + 3) / 4 groups are taken, and the last one is shorter when the count is not a
            // multiple of 4; for example, 10 digits give groups of 4, 4 and 2.
            return string.Join(" ", Enumerable.Range(0, (d.Length + 3) / 4).Select(i => d.Substring(i * 4, Math.Min(4, d.Length - i * 4))));
        }

        public static string FormatarPlaca(string placa)
        {
            if (string.IsNullOrWhiteSpace(placa)) return placa;
            placa = placa.Trim().ToUpper();
            // Only three letters followed by four digits get a hyphen, so ABC1234 becomes
            // ABC-1234. Other plates come back trimmed and upper-cased.
            return placa.Length == 7 && Regex.IsMatch(placa, "^[A-Z]{3}[0-9]{4}$") ? placa.Substring(0, 3) + "-" + placa.Substring(3) : placa;
        }

        /// <summary>"POSTO DO ZÉ" gives "Posto Do Zé".</summary>
        public static string ToUpperFirstLetter(this string texto)
        {
            if (string.IsNullOrEmpty(texto)) return texto;
            // Splitting on single spaces keeps repeated spaces as empty words, so the original
            // spacing is preserved.
            return string.Join(" ", texto.Split(' ').Select(p => p.Length == 0 ? p : char.ToUpper(p[0], Cultura) + p.Substring(1).ToLower(Cultura)));
        }

        /// <summary>Breaks the text with '\n' so that no line is longer than the given length.</summary>
        public static string ToLineBreaks(this string texto, int tamanho)
        {
            if (string.IsNullOrEmpty(texto)) return texto ?? string.Empty;
            var linhas = new List<string>();
            var atual = new StringBuilder();
            foreach (var palavra in texto.Split(' '))
            {
                // A word longer than the limit is never cut; it goes alone on its own line. For
                // example, "AB CD EF" with 5 gives "AB CD\nEF".
                if (atual.Length > 0 && atual.Length + 1 + palavra.Length > tamanho)
                {
                    linhas.Add(atual.ToString());
                    atual.Clear();
                }
                if (atual.Length > 0) atual.Append(' ');
                atual.Append(palavra);
            }
            linhas.Add(atual.ToString());
            return string.Join("\n", linhas);
        }

        private static readonly Dictionary<string, string> Estados = new Dictionary<string, string>
        {
            ["AC"] = "Acre", ["AL"] = "Alagoas", ["AP"] = "Amapá", ["AM"] = "Amazonas", ["BA"] = "Bahia", ["CE"] = "Ceará",
            ["DF"] = "Distrito Federal", ["ES"] = "Espírito Santo", ["GO"] = "Goiás", ["MA"] = "Maranhão", ["MT"] = "Mato Grosso",
            ["MS"] = "Mato Grosso do Sul", ["MG"] = "Minas Gerais", ["PA"] = "Pará", ["PB"] = "Paraíba", ["PR"] = "Paraná",
            ["PE"] = "Pernambuco", ["PI"] = "Piauí", ["RJ"] = "Rio de Janeiro", ["RN"] = "Rio Grande do Norte",
            ["RS"] = "Rio Grande do Sul", ["RO"] = "Rondônia", ["RR"] = "Roraima", ["SC"] = "Santa Catarina", ["SP"] = "São Paulo",
            ["SE"] = "Sergipe", ["TO"] = "Tocantins",
        };

        /// <summary>
        /// Accepts the two-letter code in any case and with surrounding spaces, and returns the
        /// full name upper-cased; an unknown code comes back as given.
        /// </summary>
        public static string GetNomeUF(string uf) => uf != null && Estados.TryGetValue(uf.Trim().ToUpper(), out var nome) ? nome.ToUpper(Cultura) : uf;

        private static List<Cidades> _municipios;

        /// <summary>
        /// Finds the municipality by its IBGE code in Municipios.xml (a ListaMunicipios document)
        /// beside the assembly. Without that list, or for an unknown code, the city name is left
        /// empty and the state is the one given or, without one, the one the code starts with.
        /// </summary>
        public static Cidades GetNomeMunicipio(string uf, string codigoMunicipio)
        {
            // The list is loaded on the first call only. A missing file, or a document without
            // municipalities, caches an empty list, and the file is not read again.
            if (_municipios == null)
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Municipios.xml");
                _municipios = File.Exists(path) ? (Utils.UnSerializer<CidadesViewModel>(File.ReadAllText(path))?.Municipios ?? new List<Cidades>()) : new List<Cidades>();
            }
            // Codes are compared as exact strings, so surrounding spaces or different padding make
            // the lookup miss.
            return _municipios.FirstOrDefault(c => c.ibge == codigoMunicipio)
                ?? new Cidades { ibge = codigoMunicipio, UF = string.IsNullOrWhiteSpace(uf) ? GetUFDoCodigoIbge(codigoMunicipio) : uf, Cidade = string.Empty };
        }

        private static readonly Dictionary<string, string> UfPorCodigo = new Dictionary<string, string>
        {
            ["11"] = "RO", ["12"] = "AC", ["13"] = "AM", ["14"] = "RR", ["15"] = "PA", ["16"] = "AP", ["17"] = "TO",
            ["21"] = "MA", ["22"] = "PI", ["23"] = "CE", ["24"] = "RN", ["25"] = "PB", ["26"] = "PE", ["27"] = "AL",
            ["28"] = "SE", ["29"] = "BA", ["31"] = "MG", ["32"] = "ES", ["33"] = "RJ", ["35"] = "SP", ["41"] = "PR",
            ["42"] = "SC", ["43"] = "RS", ["50"] = "MS", ["51"] = "MT", ["52"] = "GO", ["53"] = "DF",
        };

        /// <summary>The state of an IBGE municipality code, from its first two digits ("5201405" gives GO).</summary>
        private static string GetUFDoCodigoIbge(string codigo) =>
            codigo != null && codigo.Length >= 2 && UfPorCodigo.TryGetValue(codigo.Substring(0, 2), out var uf) ? uf : string.Empty;
    }
}

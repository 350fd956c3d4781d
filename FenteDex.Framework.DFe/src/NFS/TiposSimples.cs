/*
 * Defines the numbered option sets that municipal service invoices and their provisional receipts
 * use, and builds the service catalogue as a flat list of category rows and item rows. The enums
 * do not depend on each other or on the catalogue, and nothing in this class converts between
 * them. Every enum here starts at 1, so default(T), or a 0 read from elsewhere, is never a defined
 * member of any of them. The catalogue getter keeps no state between calls and runs its whole
 * sequence of Add calls on every read. A row is found by its IdServico string, by IdIndex together
 * with IsPai, or by walking the list in the order it was built.
 */
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.NFS
{
    /// <summary>
    /// Holds the fixed option sets and the service catalogue for municipal service invoices. Every
    /// enum gives its members explicit numbers, so the number is the value, not the member's
    /// position in the list.
    /// </summary>
    public static class TiposSimples
    {
        /// <summary>
        /// Reasons for cancelling an invoice, numbered from 1 to 5. No member has the value 0, so
        /// default(EnumTsCodigoCancelamentoNfse) is not a defined reason, and a field that was
        /// never set is not a valid choice.
        /// </summary>
        public enum EnumTsCodigoCancelamentoNfse
        {
            /// <summary>
            /// Casting an int that lies outside 1 to 5 into this enum does not throw. For example,
            /// (EnumTsCodigoCancelamentoNfse)0 and (EnumTsCodigoCancelamentoNfse)6 both compile and
            /// run, and Enum.IsDefined returns false for each. Check a number that comes from
            /// outside with Enum.IsDefined or a switch with a default branch before you treat it as
            /// a reason.
            /// </summary>
            ErroNaEmissao = 1,
            ServicoNaoPrestado = 2,
            /// <summary>
            /// The values are written out, not left to the compiler, so moving a line does not
            /// change any number. Changing a number does change the meaning of every value already
            /// saved or compared under that number.
            /// </summary>
            ErroDeAssinatura = 3,
            DuplicidadeDaNota = 4,
            /// <summary>
            /// ErroDeProcessamento has the highest value, 5. A new reason needs an unused number,
            /// and any range check written as value &gt;= 1 &amp;&amp; value &lt;= 5 has to change
            /// with it.
            /// </summary>
            ErroDeProcessamento = 5
        }

        /// <summary>
        /// Whether and how the service tax applies, numbered from 1 to 7. The two suspension cases
        /// are separate members, one for a court decision and one for an administrative process, so
        /// code that checks for suspension has to test both.
        /// </summary>
        public enum EnumTsExigibilidadeISS
        {
            /// <summary>
            /// Exigivel is 1. A test like value != Exigivel selects all six other members, and that
            /// includes both suspension members, 6 and 7. Name the members a branch is meant to
            /// cover instead of relying on the complement.
            /// </summary>
            Exigivel = 1,
            NaoIncidencia = 2,
            Isencao = 3,
            Exportacao = 4,
            Imunidade = 5,
            /// <summary>
            /// The two suspension members have the two highest numbers, 6 and 7. A test like value
            /// &gt;= ExigibilidadeSuspensaPorDecisaoJudicial therefore matches both for now, but it
            /// stops being exact once any member numbered 8 or higher is added. A test written as
            /// value == 6 || value == 7 stays exact.
            /// </summary>
            ExigibilidadeSuspensaPorDecisaoJudicial = 6,
            ExigibilidadeSuspensaPorProcessoAdministrativo = 7
        }

        /// <summary>
        /// Special tax regimes, numbered from 1 to 6. No member has the value 0, so "no special
        /// regime" has no member here and needs its own representation, such as a nullable field.
        /// </summary>
        public enum EnumTsRegimeEspecialTributacao
        {
            /// <summary>
            /// The values run from 1 to 6 with no gaps, so each number in that range maps to
            /// exactly one member. For example, 3 gives SociedadeDeProfissionais. Casting 0 gives
            /// an undefined value, not an exception, so a stored 0 reaches code that expects a
            /// regime without any error being raised.
            /// </summary>
            MicroempresaMunicipal = 1,
            Estimativa = 2,
            SociedadeDeProfissionais = 3,
            Cooperativa = 4,
            /// <summary>
            /// MicroempresarioIndividualMEI (5) and MicroempresarioEmpresaDePequenoPorteMeEPP (6)
            /// are separate members. A check meant to cover both has to compare against both
            /// numbers.
            /// </summary>
            MicroempresarioIndividualMEI = 5,
            MicroempresarioEmpresaDePequenoPorteMeEPP = 6
        }

        /// <summary>
        /// Who withholds the tax when it is withheld. No member has the value 0, so
        /// default(EnumTsResponsavelRetencao) does not mean "nobody".
        /// </summary>
        public enum EnumTsResponsavelRetencao
        {
            /// <summary>
            /// Tomador is 1 and Intermediario is 2. This enum does not say whether the tax is
            /// withheld at all, so that yes/no answer has to come from a separate value.
            /// </summary>
            Tomador = 1,
            /// <summary>
            /// The enum has only two members, so a cast from 0, or from 3 or higher, gives a value
            /// outside it. In a switch, such a value reaches the default branch.
            /// </summary>
            Intermediario = 2
        }

        /// <summary>
        /// A yes/no flag stored as Sim = 1 and Nao = 2, not as 1 and 0. Converting a bool with a
        /// plain cast gives 1 or 0, and 0 is not a member, so map each case explicitly.
        /// </summary>
        public enum EnumTsSimNao
        {
            /// <summary>
            /// A mapping such as b ? EnumTsSimNao.Sim : EnumTsSimNao.Nao sends true to 1 and false
            /// to 2. By contrast, (EnumTsSimNao)Convert.ToInt32(false) gives 0, and Enum.IsDefined
            /// returns false for 0.
            /// </summary>
            Sim = 1,
            /// <summary>
            /// When reading a value back into a bool, compare it with Sim instead of testing the
            /// number against zero. (int)Nao is 2, which is nonzero, so a check like value != 0 is
            /// true for both members.
            /// </summary>
            Nao = 2
        }

        /// <summary>
        /// Processing state of a batch of provisional receipts. The numbers run from not received
        /// (1) to processed successfully (4), and only 4 is a success state.
        /// </summary>
        public enum EnumTsSituacaoLoteRps
        {
            /// <summary>
            /// The numbers rise from 1 to 4, so the number shows how far a batch has moved but not
            /// how it ended. Both 3 and 4 are above NaoProcessado.
            /// </summary>
            NaoRecebido = 1,
            NaoProcessado = 2,
            /// <summary>
            /// A test such as state &gt; NaoProcessado is true for both 3 and 4, so it cannot tell
            /// an error from a success. When the outcome matters, compare directly with
            /// ProcessadoComSucesso or with ProcessadoComErro.
            /// </summary>
            ProcessadoComErro = 3,
            ProcessadoComSucesso = 4
        }

        /// <summary>
        /// Invoice status. Only Normal (1) and Cancelado (2) exist, and 0 is not a member.
        /// </summary>
        public enum EnumTsStatus
        {
            /// <summary>
            /// Only 1 and 2 are defined. A check like value == Cancelado selects 2, and every other
            /// number, including the undefined 0, goes to the other side of a plain if/else.
            /// </summary>
            Normal = 1,
            Cancelado = 2
        }

        /// <summary>
        /// Kind of provisional receipt, numbered from 1 to 3.
        /// </summary>
        public enum EnumTsTipoRps
        {
            /// <summary>
            /// The values run from 1 to 3 with no gaps. A switch that handles all three members
            /// still needs a default branch, because a cast from an outside number such as 4 gives
            /// a value that no case matches.
            /// </summary>
            ReciboProvisorioDeServicos = 1,
            RPS_NotaFiscalConjugadaMista = 2,
            Cupom = 3
        }

        /// <summary>
        /// The service catalogue in a flat list. Each category row (IsPai = true) comes first and
        /// its items (IsPai = false) follow it. Item codes within a category are not always
        /// consecutive, so a lookup must search by code and must not compute a position from the
        /// code.
        /// </summary>
        public static List<ListaServico> TsListaServicos
        {
            // Each read builds and returns a new list, so changes a caller makes do not affect
            // other callers. It also means every read allocates about two hundred objects again,
            // so keep the result in a variable when you use it more than once.
            get
            {
                // The list is filled in display order, and it has no key or uniqueness check.
                // Adding an entry with an existing IdServico gives two matches for that code.
                var listaRetorno = new List<ListaServico>();
                // Category rows use the bare number as the code ("1"), while item rows use two
                // digits, a dot and two digits ("01.01"). Codes are compared as strings, so "1"
                // never matches "01", and category "1" is not written as "01".
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = true,
                    IdServico = "1",
                    Servico = "Serviços de informática e congêneres."
                });
                // Item codes pad the category to two digits. For example, category 1 item 1 is
                // "01.01" and category 10 item 1 is "10.01", so the codes sort in the same order
                // as numbers.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.01",
                    Servico = "Análise e desenvolvimento de sistemas."
                });
                // IdIndex stays 1 on every item of this category and equals the IdIndex of the
                // category row. IdIndex therefore identifies the category, not the row. Filtering
                // on IdIndex == 1 alone returns the category row "1" plus its eight items, and
                // adding !IsPai to the filter leaves only the eight items.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.02",
                    Servico = "Programação."
                });
                // Category 1 runs from 01.01 to 01.08 without a gap, so here each item number
                // equals the item's position after the category row. Categories 3, 7, 13 and 17
                // have gaps in their item codes, which is why that shortcut does not hold for the
                // whole list.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.03",
                    Servico = "Processamento de dados e congêneres."
                });
                // Descriptions keep their accented letters, as in "Elaboração" here. An ordinal
                // search for the unaccented spelling finds nothing, so matching typed text against
                // Servico needs a comparison that ignores accents, or a search by IdServico
                // instead.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.04",
                    Servico = "Elaboração de programas de computadores, inclusive de jogos eletrônicos."
                });
                // Servico holds the whole sentence, including its closing period. Text built from
                // it should not add a second period, and a comparison against the same words
                // without the period does not match.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.05",
                    Servico = "Licenciamento ou cessão de direito de uso de programas de computação."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.06",
                    Servico = "Assessoria e consultoria em informática."
                });
                // This description has commas inside the sentence, so any code that writes rows as
                // comma-separated values must quote Servico. Later descriptions also contain
                // semicolons and parentheses.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.07",
                    Servico = "Suporte técnico em informática, inclusive instalação, configuração e manutenção de programas de computação e bancos de dados."
                });
                // This is the last item of category 1. The next Add is the category row "2", and
                // that row is the only marker in the list of where category 1 ends. Code that
                // walks the list in order closes a group when it meets the next row with IsPai
                // set.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 1,
                    IsPai = false,
                    IdServico = "01.08",
                    Servico = "Planejamento, confecção, manutenção e atualização de páginas eletrônicas."
                });
                // In this category and in many later ones, the only item repeats the category's
                // description word for word. A description therefore does not identify one row, so
                // use IdServico together with IsPai to tell the category and the item apart.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 2,
                    IsPai = true,
                    IdServico = "2",
                    Servico = "Serviços de pesquisas e desenvolvimento de qualquer natureza."
                });
                // This row is at list index 10. The category row "1" is index 0, its eight items
                // take indexes 1 to 8, and "2" is index 9. This shows how early in the list the
                // positions and the codes stop lining up.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 2,
                    IsPai = false,
                    IdServico = "02.01",
                    Servico = "Serviços de pesquisas e desenvolvimento de qualquer natureza."
                });
                // The category row "3" is at list index 11, so its first item, "03.02", is at
                // index 12. A formula that adds the category and item numbers, or any fixed
                // offset, gives the wrong index from this point on.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 3,
                    IsPai = true,
                    IdServico = "3",
                    Servico = "Serviços prestados mediante locação, cessão de direito de uso e congêneres."
                });
                // This category starts at item 03.02, and no 03.01 entry is built. A search for
                // "03.01" finds nothing, so handle that result instead of assuming every category
                // starts at .01.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 3,
                    IsPai = false,
                    IdServico = "03.02",
                    Servico = "Cessão de direito de uso de marcas e de sinais de propaganda."
                });
                // 03.03 is the second item of its category even though its code ends in 03,
                // because the category begins at 03.02. A running counter over the items gives 2
                // here, not 3.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 3,
                    IsPai = false,
                    IdServico = "03.03",
                    Servico = "Exploração de salões de festas, centro de convenções, escritórios virtuais, stands, quadras esportivas, estádios, ginásios, auditórios, casas de espetáculos, parques de diversões, canchas e congêneres, para realização de eventos ou negócios de qualquer natureza."
                });
                // To link an item back to its category, split the code on the dot. int.Parse on
                // the two parts of "03.04" gives 3 and 4. The text before the dot, "03", does not
                // equal the category's IdServico, "3", but the parsed number does equal IdIndex.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 3,
                    IsPai = false,
                    IdServico = "03.04",
                    Servico = "Locação, sublocação, arrendamento, direito de passagem ou permissão de uso, compartilhado ou não, de ferrovia, rodovia, postes, cabos, dutos e condutos de qualquer natureza."
                });
                // This is the last item of category 3, which therefore has four items, 03.02 to
                // 03.05. Last item number minus first plus one also gives 4 here, but only because
                // the gap comes before the first item and not inside the range.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 3,
                    IsPai = false,
                    IdServico = "03.05",
                    Servico = "Cessão de andaimes, palcos, coberturas e outras estruturas de uso temporário."
                });
                // The category row "4" is followed by 23 items, 04.01 to 04.23, with no gap. Take
                // the number of items in a category from the rows themselves, not from a fixed
                // size per category.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = true,
                    IdServico = "4",
                    Servico = "Serviços de saúde, assistência médica e congêneres."
                });
                // Every item code in this list has five characters, two digits, a dot and two
                // digits. Category codes have one or two characters. Length therefore separates
                // the two kinds of row here, but IsPai states the difference directly and does not
                // depend on the code format.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.01",
                    Servico = "Medicina e biomedicina."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.02",
                    Servico = "Análises clínicas, patologia, eletricidade médica, radioterapia, quimioterapia, ultra-sonografia, ressonância magnética, radiologia, tomografia e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.03",
                    Servico = "Hospitais, clínicas, laboratórios, sanatórios, manicômios, casas de saúde, prontos-socorros, ambulatórios e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.04",
                    Servico = "Instrumentação cirúrgica."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.05",
                    Servico = "Acupuntura."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.06",
                    Servico = "Enfermagem, inclusive serviços auxiliares."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.07",
                    Servico = "Serviços farmacêuticos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.08",
                    Servico = "Terapia ocupacional, fisioterapia e fonoaudiologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.09",
                    Servico = "Terapias de qualquer espécie destinadas ao tratamento físico, orgânico e mental."
                });
                // Because the item part is padded, ordinal order stays numeric inside a category.
                // "04.09" sorts before "04.10" because '0' is less than '1' at the fourth
                // character. Unpadded codes such as "4.9" and "4.10" would sort the other way
                // round.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.10",
                    Servico = "Nutrição."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.11",
                    Servico = "Obstetrícia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.12",
                    Servico = "Odontologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.13",
                    Servico = "Ortóptica."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.14",
                    Servico = "Próteses sob encomenda."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.15",
                    Servico = "Psicanálise."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.16",
                    Servico = "Psicologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.17",
                    Servico = "Casas de repouso e de recuperação, creches, asilos e congêneres."
                });
                // A dictionary keyed on Servico cannot hold both this row and 05.04.
                // Dictionary.Add and ToDictionary throw on the second row, and the indexer keeps
                // only the last row written. Key the rows by IdServico instead.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.18",
                    Servico = "Inseminação artificial, fertilização in vitro e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.19",
                    Servico = "Bancos de sangue, leite, pele, olhos, óvulos, sêmen e congêneres."
                });
                // A Distinct over the descriptions drops one of this row and 05.06. The result
                // then has fewer descriptions than there are codes.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.20",
                    Servico = "Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie."
                });
                // This row is added before 05.07, which has the same text. A First query on
                // Servico therefore returns this row and never reaches the item in category 5.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.21",
                    Servico = "Unidade de atendimento, assistência ou tratamento móvel e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.22",
                    Servico = "Planos de medicina de grupo ou individual e convênios para prestação de assistência médica, hospitalar, odontológica e congêneres."
                });
                // This is the last item of category 4. With 04.01 to 04.23 present and no gap, the
                // item count is 23, and the category row "5" comes right after it.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 4,
                    IsPai = false,
                    IdServico = "04.23",
                    Servico = "Outros planos de saúde que se cumpram através de serviços de terceiros contratados, credenciados, cooperados ou apenas pagos pelo operador do plano mediante indicação do beneficiário."
                });
                // Category "5" has nine items, 05.01 to 05.09. Three of them have text identical
                // to an item in category 4, so grouping the list by description would merge rows
                // from two categories.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = true,
                    IdServico = "5",
                    Servico = "Serviços de medicina e assistência veterinária e congêneres."
                });
                // This item has IdIndex 5, the same as the category row. A query for IsPai &&
                // IdIndex == item.IdIndex finds exactly one row, because each category row has its
                // own IdIndex from 1 to 40.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.01",
                    Servico = "Medicina veterinária e zootecnia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.02",
                    Servico = "Hospitais, clínicas, ambulatórios, prontos-socorros e congêneres, na área veterinária."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.03",
                    Servico = "Laboratórios de análise na área veterinária."
                });
                // This text is the same as item 04.18 in another category. Matching on Servico
                // would return both rows, so search by IdServico.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.04",
                    Servico = "Inseminação artificial, fertilização in vitro e congêneres."
                });
                // This text is close to 04.19 but not the same, because the words after "Bancos de
                // sangue" differ. An exact-match search is not affected, but a prefix or Contains
                // search for "Bancos de sangue" returns both rows.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.05",
                    Servico = "Bancos de sangue e de órgãos e congêneres."
                });
                // Same description as 04.20. The code is what tells the two apart.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.06",
                    Servico = "Coleta de sangue, leite, tecidos, sêmen, órgãos e materiais biológicos de qualquer espécie."
                });
                // Same description as 04.21. The code is what tells the two apart.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.07",
                    Servico = "Unidade de atendimento, assistência ou tratamento móvel e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.08",
                    Servico = "Guarda, tratamento, amestramento, embelezamento, alojamento e congêneres."
                });
                // This is the last item of category 5, and the list then moves to category "6".
                // There is no separator entry here or at any other category boundary, only the
                // next row with IsPai set.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 5,
                    IsPai = false,
                    IdServico = "05.09",
                    Servico = "Planos de atendimento e assistência médico-veterinária."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = true,
                    IdServico = "6",
                    Servico = "Serviços de cuidados pessoais, estética, atividades físicas e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = false,
                    IdServico = "06.01",
                    Servico = "Barbearia, cabeleireiros, manicuros, pedicuros e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = false,
                    IdServico = "06.02",
                    Servico = "Esteticistas, tratamento de pele, depilação e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = false,
                    IdServico = "06.03",
                    Servico = "Banhos, duchas, sauna, massagens e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = false,
                    IdServico = "06.04",
                    Servico = "Ginástica, dança, esportes, natação, artes marciais e demais atividades físicas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 6,
                    IsPai = false,
                    IdServico = "06.05",
                    Servico = "Centros de emagrecimento, spa e congêneres."
                });
                // Category "7" has twenty items, 07.01 to 07.13 and 07.16 to 07.22. The highest
                // item number, 22, is larger than the count, so an array sized by the last item
                // number has two slots that stay empty.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = true,
                    IdServico = "7",
                    Servico = "Serviços relativos a engenharia, arquitetura, geologia, urbanismo, construção civil, manutenção, limpeza, meio ambiente, saneamento e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.01",
                    Servico = "Engenharia, agronomia, agrimensura, arquitetura, geologia, urbanismo, paisagismo e congêneres."
                });
                // This is one of the longest descriptions, several hundred characters long, with
                // commas and a parenthesised clause before the final period. Code that puts
                // Servico into a fixed-width field or a single table cell has to expect text of
                // this length.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.02",
                    Servico = "Execução, por administração, empreitada ou subempreitada, de obras de construção civil, hidráulica ou elétrica e de outras obras semelhantes, inclusive sondagem, perfuração de poços, escavação, drenagem e irrigação, terraplanagem, pavimentação, concretagem e a instalação e montagem de produtos, peças e equipamentos (exceto o fornecimento de mercadorias produzidas pelo prestador de serviços fora do local da prestação dos serviços, que fica sujeito ao ICMS)."
                });
                // This text contains a semicolon, so a semicolon-delimited export has to quote or
                // escape Servico. Items 09.01, 15.06 and several others contain semicolons as
                // well.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.03",
                    Servico = "Elaboração de planos diretores, estudos de viabilidade, estudos organizacionais e outros, relacionados com obras e serviços de engenharia; elaboração de anteprojetos, projetos básicos e projetos executivos para trabalhos de engenharia."
                });
                // This is one of the shortest descriptions, a single word and a period.
                // Descriptions in this list range from one word to several clauses.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.04",
                    Servico = "Demolição."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.05",
                    Servico = "Reparação, conservação e reforma de edifícios, estradas, pontes, portos e congêneres (exceto o fornecimento de mercadorias produzidas pelo prestador dos serviços, fora do local da prestação dos serviços, que fica sujeito ao ICMS)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.06",
                    Servico = "Colocação e instalação de tapetes, carpetes, assoalhos, cortinas, revestimentos de parede, vidros, divisórias, placas de gesso e congêneres, com material fornecido pelo tomador do serviço."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.07",
                    Servico = "Recuperação, raspagem, polimento e lustração de pisos e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.08",
                    Servico = "Calafetação."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.09",
                    Servico = "Varrição, coleta, remoção, incineração, tratamento, reciclagem, separação e destinação final de lixo, rejeitos e outros resíduos quaisquer."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.10",
                    Servico = "Limpeza, manutenção e conservação de vias e logradouros públicos, imóveis, chaminés, piscinas, parques, jardins e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.11",
                    Servico = "Decoração e jardinagem, inclusive corte e poda de árvores."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.12",
                    Servico = "Controle e tratamento de efluentes de qualquer natureza e de agentes físicos, químicos e biológicos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.13",
                    Servico = "Dedetização, desinfecção, desinsetização, imunização, higienização, desratização, pulverização e congêneres."
                });
                // The numbering jumps from 07.13 to 07.16 here, so the next code is not always the
                // previous code plus one.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.16",
                    Servico = "Florestamento, reflorestamento, semeadura, adubação e congêneres."
                });
                // Counting from 07.01, this is the fifteenth item of the category even though its
                // code ends in 17. The two missing codes before 07.16 account for the difference.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.17",
                    Servico = "Escoramento, contenção de encostas e serviços congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.18",
                    Servico = "Limpeza e dragagem de rios, portos, canais, baías, lagos, lagoas, represas, açudes e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.19",
                    Servico = "Acompanhamento e fiscalização da execução de obras de engenharia, arquitetura e urbanismo."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.20",
                    Servico = "Aerofotogrametria (inclusive interpretação), cartografia, mapeamento, levantamentos topográficos, batimétricos, geográficos, geodésicos, geológicos, geofísicos e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.21",
                    Servico = "Pesquisa, perfuração, cimentação, mergulho, perfilagem, concretação, testemunhagem, pescaria, estimulação e outros serviços relacionados com a exploração e explotação de petróleo, gás natural e de outros recursos minerais."
                });
                // This is the last item of category 7. Its item number, 22, is larger than the
                // category's item count, 20, by the two codes that are not built.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 7,
                    IsPai = false,
                    IdServico = "07.22",
                    Servico = "Nucleação e bombardeamento de nuvens e congêneres."
                });
                // An ordinal sort of all IdServico values puts "8" after every code that begins
                // with "0", for example after "09.03". Sorting the whole list by code therefore
                // separates categories 1 to 9 from their items. Keep the order the rows were built
                // in, or sort by IdIndex, then with category rows first, then by IdServico.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 8,
                    IsPai = true,
                    IdServico = "8",
                    Servico = "Serviços de educação, ensino, orientação pedagógica e educacional, instrução, treinamento e avaliação pessoal de qualquer grau ou natureza."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 8,
                    IsPai = false,
                    IdServico = "08.01",
                    Servico = "Ensino regular pré-escolar, fundamental, médio e superior."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 8,
                    IsPai = false,
                    IdServico = "08.02",
                    Servico = "Instrução, treinamento, orientação pedagógica e educacional, avaliação de conhecimentos de qualquer natureza."
                });
                // "9" is the last single-digit category code. From "10" on, the category code and
                // the part of each item code before the dot are the same text, as in "10" and
                // "10.01".
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 9,
                    IsPai = true,
                    IdServico = "9",
                    Servico = "Serviços relativos a hospedagem, turismo, viagens e congêneres."
                });
                // This is one of the longest descriptions, with a semicolon between two clauses
                // and a parenthesised remark at the end. The whole string is the value, so cutting
                // the text at the first punctuation mark would lose part of the wording.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 9,
                    IsPai = false,
                    IdServico = "09.01",
                    Servico = "Hospedagem de qualquer natureza em hotéis, apart-service condominiais, flat, apart-hotéis, hotéis residência, residence-service, suite service, hotelaria marítima, motéis, pensões e congêneres; ocupação por temporada com fornecimento de serviço (o valor da alimentação e gorjeta, quando incluído no preço da diária, fica sujeito ao Imposto Sobre Serviços)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 9,
                    IsPai = false,
                    IdServico = "09.02",
                    Servico = "Agenciamento, organização, promoção, intermediação e execução de programas de turismo, passeios, viagens, excursões, hospedagens e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 9,
                    IsPai = false,
                    IdServico = "09.03",
                    Servico = "Guias de turismo."
                });
                // For two-digit categories, the text before the dot equals IdServico, so
                // "10.05".StartsWith("10") matches this category's items. The same test with "1"
                // matches "10.05", "11.01" and every other code that begins with 1, and it matches
                // no "01.xx" item. A prefix search therefore needs the dot, as in "10.".
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = true,
                    IdServico = "10",
                    Servico = "Serviços de intermediação e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.01",
                    Servico = "Agenciamento, corretagem ou intermediação de câmbio, de seguros, de cartões de crédito, de planos de saúde e de planos de previdência privada."
                });
                // string.Contains(string) is case-sensitive. A Contains search for "Agenciamento"
                // matches 09.02 and 10.01 to 10.08, but not 15.06 or 17.04, where the word is in
                // lower case.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.02",
                    Servico = "Agenciamento, corretagem ou intermediação de títulos em geral, valores mobiliários e contratos quaisquer."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.03",
                    Servico = "Agenciamento, corretagem ou intermediação de direitos de propriedade industrial, artística ou literária."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.04",
                    Servico = "Agenciamento, corretagem ou intermediação de contratos de arrendamento mercantil (leasing), de franquia (franchising) e de faturização (factoring)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.05",
                    Servico = "Agenciamento, corretagem ou intermediação de bens móveis ou imóveis, não abrangidos em outros itens ou subitens, inclusive aqueles realizados no âmbito de Bolsas de Mercadorias e Futuros, por quaisquer meios."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.06",
                    Servico = "Agenciamento marítimo."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.07",
                    Servico = "Agenciamento de notícias."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.08",
                    Servico = "Agenciamento de publicidade e propaganda, inclusive o agenciamento de veiculação por quaisquer meios."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.09",
                    Servico = "Representação de qualquer natureza, inclusive comercial."
                });
                // Item number 10 uses both digits of the item part, so "10.10" and "10.01" are
                // different codes. When an item number is parsed and then formatted back, it needs
                // two-digit padding, for example n.ToString("00").
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 10,
                    IsPai = false,
                    IdServico = "10.10",
                    Servico = "Distribuição de bens de terceiros."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 11,
                    IsPai = true,
                    IdServico = "11",
                    Servico = "Serviços de guarda, estacionamento, armazenamento, vigilância e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 11,
                    IsPai = false,
                    IdServico = "11.01",
                    Servico = "Guarda e estacionamento de veículos terrestres automotores, de aeronaves e de embarcações."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 11,
                    IsPai = false,
                    IdServico = "11.02",
                    Servico = "Vigilância, segurança ou monitoramento de bens e pessoas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 11,
                    IsPai = false,
                    IdServico = "11.03",
                    Servico = "Escolta, inclusive de veículos e cargas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 11,
                    IsPai = false,
                    IdServico = "11.04",
                    Servico = "Armazenamento, depósito, carga, descarga, arrumação e guarda de bens de qualquer espécie."
                });
                // Category "12" has seventeen items, 12.01 to 12.17, with no gap.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = true,
                    IdServico = "12",
                    Servico = "Serviços de diversões, lazer, entretenimento e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.01",
                    Servico = "Espetáculos teatrais."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.02",
                    Servico = "Exibições cinematográficas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.03",
                    Servico = "Espetáculos circenses."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.04",
                    Servico = "Programas de auditório."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.05",
                    Servico = "Parques de diversões, centros de lazer e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.06",
                    Servico = "Boates, taxi-dancing e congêneres."
                });
                // This wording overlaps 12.13 and 12.16, which also list shows, concerts and
                // similar events. They are separate codes with different text, so choose by code
                // and not by a keyword search, which returns several of them.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.07",
                    Servico = "Shows, ballet, danças, desfiles, bailes, óperas, concertos, recitais, festivais e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.08",
                    Servico = "Feiras, exposições, congressos e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.09",
                    Servico = "Bilhares, boliches e diversões eletrônicas ou não."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.10",
                    Servico = "Corridas e competições de animais."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.11",
                    Servico = "Competições esportivas ou de destreza física ou intelectual, com ou sem a participação do espectador."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.12",
                    Servico = "Execução de música."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.13",
                    Servico = "Produção, mediante ou sem encomenda prévia, de eventos, espetáculos, entrevistas, shows, ballet, danças, desfiles, bailes, teatros, óperas, concertos, recitais, festivais e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.14",
                    Servico = "Fornecimento de música para ambientes fechados ou não, mediante transmissão por qualquer processo."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.15",
                    Servico = "Desfiles de blocos carnavalescos ou folclóricos, trios elétricos e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.16",
                    Servico = "Exibição de filmes, entrevistas, musicais, espetáculos, shows, concertos, desfiles, óperas, competições esportivas, de destreza intelectual ou congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 12,
                    IsPai = false,
                    IdServico = "12.17",
                    Servico = "Recreação e animação, inclusive em festas e eventos de qualquer natureza."
                });
                // Category "13" has four items, 13.02 to 13.05.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 13,
                    IsPai = true,
                    IdServico = "13",
                    Servico = "Serviços relativos a fonografia, fotografia, cinematografia e reprografia."
                });
                // This category starts at 13.02, and no 13.01 entry is built, so a lookup for
                // "13.01" finds nothing.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 13,
                    IsPai = false,
                    IdServico = "13.02",
                    Servico = "Fonografia ou gravação de sons, inclusive trucagem, dublagem, mixagem e congêneres."
                });
                // This is the second item of category 13 even though its code ends in 03.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 13,
                    IsPai = false,
                    IdServico = "13.03",
                    Servico = "Fotografia e cinematografia, inclusive revelação, ampliação, cópia, reprodução, trucagem e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 13,
                    IsPai = false,
                    IdServico = "13.04",
                    Servico = "Reprografia, microfilmagem e digitalização."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 13,
                    IsPai = false,
                    IdServico = "13.05",
                    Servico = "Composição gráfica, fotocomposição, clicheria, zincografia, litografia, fotolitografia."
                });
                // Category "14" runs from 14.01 to 14.13 with no gap, thirteen items in all.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = true,
                    IdServico = "14",
                    Servico = "Serviços relativos a bens de terceiros."
                });
                // The parenthesised exception is part of the stored text. 14.03 ends with the same
                // parenthesised clause, so that clause alone does not identify one row.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.01",
                    Servico = "Lubrificação, limpeza, lustração, revisão, carga e recarga, conserto, restauração, blindagem, manutenção e conservação de máquinas, veículos, aparelhos, equipamentos, motores, elevadores ou de qualquer objeto (exceto peças e partes empregadas, que ficam sujeitas ao ICMS)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.02",
                    Servico = "Assistência técnica."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.03",
                    Servico = "Recondicionamento de motores (exceto peças e partes empregadas, que ficam sujeitas ao ICMS)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.04",
                    Servico = "Recauchutagem ou regeneração de pneus."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.05",
                    Servico = "Restauração, recondicionamento, acondicionamento, pintura, beneficiamento, lavagem, secagem, tingimento, galvanoplastia, anodização, corte, recorte, polimento, plastificação e congêneres, de objetos quaisquer."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.06",
                    Servico = "Instalação e montagem de aparelhos, máquinas e equipamentos, inclusive montagem industrial, prestados ao usuário final, exclusivamente com material por ele fornecido."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.07",
                    Servico = "Colocação de molduras e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.08",
                    Servico = "Encadernação, gravação e douração de livros, revistas e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.09",
                    Servico = "Alfaiataria e costura, quando o material for fornecido pelo usuário final, exceto aviamento."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.10",
                    Servico = "Tinturaria e lavanderia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.11",
                    Servico = "Tapeçaria e reforma de estofamentos em geral."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.12",
                    Servico = "Funilaria e lanternagem."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 14,
                    IsPai = false,
                    IdServico = "14.13",
                    Servico = "Carpintaria e serralheria."
                });
                // Category "15" has eighteen items, 15.01 to 15.18, with no gap.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = true,
                    IdServico = "15",
                    Servico = "Serviços relacionados ao setor bancário ou financeiro, inclusive aqueles prestados por instituições financeiras autorizadas a funcionar pela União ou por quem de direito."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.01",
                    Servico = "Administração de fundos quaisquer, de consórcio, de cartão de crédito ou débito e congêneres, de carteira de clientes, de cheques pré-datados e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.02",
                    Servico = "Abertura de contas em geral, inclusive conta corrente, conta de investimentos e aplicação e caderneta de poupança, no País e no exterior, bem como a manutenção das referidas contas ativas e inativas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.03",
                    Servico = "Locação e manutenção de cofres particulares, de terminais eletrônicos, de terminais de atendimento e de bens e equipamentos em geral."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.04",
                    Servico = "Fornecimento ou emissão de atestados em geral, inclusive atestado de idoneidade, atestado de capacidade financeira e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.05",
                    Servico = "Cadastro, elaboração de ficha cadastral, renovação cadastral e congêneres, inclusão ou exclusão no Cadastro de Emitentes de Cheques sem Fundos (CCF) ou em quaisquer outros bancos cadastrais."
                });
                // This text has several clauses separated by semicolons. Splitting Servico on ';'
                // would turn this one catalogue entry into several pieces.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.06",
                    Servico = "Emissão, reemissão e fornecimento de avisos, comprovantes e documentos em geral; abono de firmas; coleta e entrega de documentos, bens e valores; comunicação com outra agência ou com a administração central; licenciamento eletrônico de veículos; transferência de veículos; agenciamento fiduciário ou depositário; devolução de bens em custódia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.07",
                    Servico = "Acesso, movimentação, atendimento e consulta a contas em geral, por qualquer meio ou processo, inclusive por telefone, fac-símile, Internet e telex, acesso a terminais de atendimento, inclusive vinte e quatro horas; acesso a outro banco e a rede compartilhada; fornecimento de saldo, extrato e demais informações relativas a contas em geral, por qualquer meio ou processo."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.08",
                    Servico = "Emissão, reemissão, alteração, cessão, substituição, cancelamento e registro de contrato de crédito; estudo, análise e avaliação de operações de crédito; emissão, concessão, alteração ou contratação de aval, fiança, anuência e congêneres; serviços relativos a abertura de crédito, para quaisquer fins."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.09",
                    Servico = "Arrendamento mercantil (leasing) de quaisquer bens, inclusive cessão de direitos e obrigações, substituição de garantia, alteração, cancelamento e registro de contrato, e demais serviços relacionados ao arrendamento mercantil (leasing)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.10",
                    Servico = "Serviços relacionados a cobranças, recebimentos ou pagamentos em geral, de títulos quaisquer, de contas ou carnês, de câmbio, de tributos e por conta de terceiros, inclusive os efetuados por meio eletrônico, automático ou por máquinas de atendimento; fornecimento de posição de cobrança, recebimento ou pagamento; emissão de carnês, fichas de compensação, impressos e documentos em geral."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.11",
                    Servico = "Devolução de títulos, protesto de títulos, sustação de protesto, manutenção de títulos, reapresentação de títulos, e demais serviços a eles relacionados."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.12",
                    Servico = "Custódia em geral, inclusive de títulos e valores mobiliários."
                });
                // This is a long text with many clauses joined by semicolons, stored as one
                // string. Shortening it for display means cutting it at a length, because the
                // clause boundaries do not mark separate entries.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.13",
                    Servico = "Serviços relacionados a operações de câmbio em geral, edição, alteração, prorrogação, cancelamento e baixa de contrato de câmbio; emissão de registro de exportação ou de crédito; cobrança ou depósito no exterior; emissão, fornecimento e cancelamento de cheques de viagem; fornecimento, transferência, cancelamento e demais serviços relativos a carta de crédito de importação, exportação e garantias recebidas; envio e recebimento de mensagens em geral relacionadas a operações de câmbio."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.14",
                    Servico = "Fornecimento, emissão, reemissão, renovação e manutenção de cartão magnético, cartão de crédito, cartão de débito, cartão salário e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.15",
                    Servico = "Compensação de cheques e títulos quaisquer; serviços relacionados a depósito, inclusive depósito identificado, a saque de contas quaisquer, por qualquer meio ou processo, inclusive em terminais eletrônicos e de atendimento."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.16",
                    Servico = "Emissão, reemissão, liquidação, alteração, cancelamento e baixa de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo; serviços relacionados à transferência de valores, dados, fundos, pagamentos e similares, inclusive entre contas em geral."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.17",
                    Servico = "Emissão, fornecimento, devolução, sustação, cancelamento e oposição de cheques quaisquer, avulso ou por talão."
                });
                // This is the last item of category 15, and the category row "16" comes right
                // after it.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 15,
                    IsPai = false,
                    IdServico = "15.18",
                    Servico = "Serviços relacionados a crédito imobiliário, avaliação e vistoria de imóvel ou obra, análise técnica e jurídica, emissão, reemissão, alteração, transferência e renegociação de contrato, emissão e reemissão do termo de quitação e demais serviços relacionados a crédito imobiliário."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 16,
                    IsPai = true,
                    IdServico = "16",
                    Servico = "Serviços de transporte de natureza municipal."
                });
                // Single-item category: the item's text matches the category's text, and the row
                // differs only in IsPai and in the padded code.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 16,
                    IsPai = false,
                    IdServico = "16.01",
                    Servico = "Serviços de transporte de natureza municipal."
                });
                // Category "17" has twenty-three items: 17.01 to 17.06 and 17.08 to 17.24.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = true,
                    IdServico = "17",
                    Servico = "Serviços de apoio técnico, administrativo, jurídico, contábil, comercial e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.01",
                    Servico = "Assessoria ou consultoria de qualquer natureza, não contida em outros itens desta lista; análise, exame, pesquisa, coleta, compilação e fornecimento de dados e informações de qualquer natureza, inclusive cadastro e similares."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.02",
                    Servico = "Datilografia, digitação, estenografia, expediente, secretaria em geral, resposta audível, redação, edição, interpretação, revisão, tradução, apoio e infra-estrutura administrativa e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.03",
                    Servico = "Planejamento, coordenação, programação ou organização técnica, financeira ou administrativa."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.04",
                    Servico = "Recrutamento, agenciamento, seleção e colocação de mão-de-obra."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.05",
                    Servico = "Fornecimento de mão-de-obra, mesmo em caráter temporário, inclusive de empregados ou trabalhadores, avulsos ou temporários, contratados pelo prestador de serviço."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.06",
                    Servico = "Propaganda e publicidade, inclusive promoção de vendas, planejamento de campanhas ou sistemas de publicidade, elaboração de desenhos, textos e demais materiais publicitários."
                });
                // The numbering jumps from 17.06 to 17.08, so "17.07" finds nothing.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.08",
                    Servico = "Franquia (franchising)."
                });
                // This is the eighth item of category 17 even though its code ends in 09, because
                // of the gap just before 17.08.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.09",
                    Servico = "Perícias, laudos, exames técnicos e análises técnicas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.10",
                    Servico = "Planejamento, organização e administração de feiras, exposições, congressos e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.11",
                    Servico = "Organização de festas e recepções; bufê (exceto o fornecimento de alimentação e bebidas, que fica sujeito ao ICMS)."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.12",
                    Servico = "Administração em geral, inclusive de bens e negócios de terceiros."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.13",
                    Servico = "Leilão e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.14",
                    Servico = "Advocacia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.15",
                    Servico = "Arbitragem de qualquer espécie, inclusive jurídica."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.16",
                    Servico = "Auditoria."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.17",
                    Servico = "Análise de Organização e Métodos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.18",
                    Servico = "Atuária e cálculos técnicos de qualquer natureza."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.19",
                    Servico = "Contabilidade, inclusive serviços técnicos e auxiliares."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.20",
                    Servico = "Consultoria e assessoria econômica ou financeira."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.21",
                    Servico = "Estatística."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.22",
                    Servico = "Cobrança em geral."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.23",
                    Servico = "Assessoria, análise, avaliação, atendimento, consulta, cadastro, seleção, gerenciamento de informações, administração de contas a receber ou a pagar e em geral, relacionados a operações de faturização (factoring)."
                });
                // This is the last item of category 17. Its item number, 24, is one more than the
                // category's item count, 23.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 17,
                    IsPai = false,
                    IdServico = "17.24",
                    Servico = "Apresentação de palestras, conferências, seminários e congêneres."
                });
                // This category's text and its only item's text are identical, and each holds
                // three clauses joined by semicolons.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 18,
                    IsPai = true,
                    IdServico = "18",
                    Servico = "Serviços de regulação de sinistros vinculados a contratos de seguros; inspeção e avaliação de riscos para cobertura de contratos de seguros; prevenção e gerência de riscos seguráveis e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 18,
                    IsPai = false,
                    IdServico = "18.01",
                    Servico = "Serviços de regulação de sinistros vinculados a contratos de seguros; inspeção e avaliação de riscos para cobertura de contratos de seguros; prevenção e gerência de riscos seguráveis e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 19,
                    IsPai = true,
                    IdServico = "19",
                    Servico = "Serviços de distribuição e venda de bilhetes e demais produtos de loteria, bingos, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 19,
                    IsPai = false,
                    IdServico = "19.01",
                    Servico = "Serviços de distribuição e venda de bilhetes e demais produtos de loteria, bingos, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres."
                });
                // Unlike the single-item categories around it, category "20" has three items, and
                // none of them repeats the category's text. The category description therefore
                // cannot be derived from an item.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 20,
                    IsPai = true,
                    IdServico = "20",
                    Servico = "Serviços portuários, aeroportuários, ferroportuários, de terminais rodoviários, ferroviários e metroviários."
                });
                // A search for "movimentação de passageiros" returns all three items of category
                // 20 but not the category row, because the category text does not contain those
                // words.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 20,
                    IsPai = false,
                    IdServico = "20.01",
                    Servico = "Serviços portuários, ferroportuários, utilização de porto, movimentação de passageiros, reboque de embarcações, rebocador escoteiro, atracação, desatracação, serviços de praticagem, capatazia, armazenagem de qualquer natureza, serviços acessórios, movimentação de mercadorias, serviços de apoio marítimo, de movimentação ao largo, serviços de armadores, estiva, conferência, logística e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 20,
                    IsPai = false,
                    IdServico = "20.02",
                    Servico = "Serviços aeroportuários, utilização de aeroporto, movimentação de passageiros, armazenagem de qualquer natureza, capatazia, movimentação de aeronaves, serviços de apoio aeroportuários, serviços acessórios, movimentação de mercadorias, logística e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 20,
                    IsPai = false,
                    IdServico = "20.03",
                    Servico = "Serviços de terminais rodoviários, ferroviários, metroviários, movimentação de passageiros, mercadorias, inclusive suas operações, logística e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 21,
                    IsPai = true,
                    IdServico = "21",
                    Servico = "Serviços de registros públicos, cartorários e notariais."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 21,
                    IsPai = false,
                    IdServico = "21.01",
                    Servico = "Serviços de registros públicos, cartorários e notariais."
                });
                // This category text ends with a space after the period, and that space counts in
                // its length. An exact comparison with a trimmed string fails, so apply Trim
                // before comparing or displaying. The text is also much shorter than the text of
                // item 22.01.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 22,
                    IsPai = true,
                    IdServico = "22",
                    Servico = "Serviços de exploração de rodovia. "
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 22,
                    IsPai = false,
                    IdServico = "22.01",
                    Servico = "Serviços de exploração de rodovia mediante cobrança de preço ou pedágio aos usuários, envolvendo execução de serviços de conservação, manutenção, melhoramentos para adequação de capacidade e segurança de trânsito, operação, monitoração, assistência aos usuários e outros serviços definidos em contratos, atos de concessão ou de permissão ou em normas oficiais."
                });
                // This text matches item 23.01 except for the space after the period. A check that
                // the category and its only item have the same description returns false here
                // unless both strings are trimmed.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 23,
                    IsPai = true,
                    IdServico = "23",
                    Servico = "Serviços de programação e comunicação visual, desenho industrial e congêneres. "
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 23,
                    IsPai = false,
                    IdServico = "23.01",
                    Servico = "Serviços de programação e comunicação visual, desenho industrial e congêneres."
                });
                // This is the same case as category 23: the text differs from 24.01 only by the
                // trailing space.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 24,
                    IsPai = true,
                    IdServico = "24",
                    Servico = "Serviços de chaveiros, confecção de carimbos, placas, sinalização visual, banners, adesivos e congêneres. "
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 24,
                    IsPai = false,
                    IdServico = "24.01",
                    Servico = "Serviços de chaveiros, confecção de carimbos, placas, sinalização visual, banners, adesivos e congêneres."
                });
                // This text also ends with a space. Category "25" has four items, 25.01 to 25.04,
                // and none of them repeats the category's text.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 25,
                    IsPai = true,
                    IdServico = "25",
                    Servico = "Serviços funerários. "
                });
                // This text has several clauses joined by semicolons, while the other three items
                // of category 25 are single short sentences.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 25,
                    IsPai = false,
                    IdServico = "25.01",
                    Servico = "Funerais, inclusive fornecimento de caixão, urna ou esquifes; aluguel de capela; transporte de corpo cadavérico; fornecimento de flores, coroas e outros paramentos; desembaraço de certidão de óbito; fornecimento de véu, essa e outros adornos; embalsamento, embelezamento, conservação ou restauração de cadáveres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 25,
                    IsPai = false,
                    IdServico = "25.02",
                    Servico = "Cremação de corpos e partes de corpos cadavéricos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 25,
                    IsPai = false,
                    IdServico = "25.03",
                    Servico = "Planos ou convênio funerários."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 25,
                    IsPai = false,
                    IdServico = "25.04",
                    Servico = "Manutenção e conservação de jazigos e cemitérios."
                });
                // From here through category 38, each category has one item, numbered .01, whose
                // text equals the category's text exactly, with no trailing space.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 26,
                    IsPai = true,
                    IdServico = "26",
                    Servico = "Serviços de coleta, remessa ou entrega de correspondências, documentos, objetos, bens ou valores, inclusive pelos correios e suas agências franqueadas; courrier e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 26,
                    IsPai = false,
                    IdServico = "26.01",
                    Servico = "Serviços de coleta, remessa ou entrega de correspondências, documentos, objetos, bens ou valores, inclusive pelos correios e suas agências franqueadas; courrier e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 27,
                    IsPai = true,
                    IdServico = "27",
                    Servico = "Serviços de assistência social."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 27,
                    IsPai = false,
                    IdServico = "27.01",
                    Servico = "Serviços de assistência social."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 28,
                    IsPai = true,
                    IdServico = "28",
                    Servico = "Serviços de avaliação de bens e serviços de qualquer natureza."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 28,
                    IsPai = false,
                    IdServico = "28.01",
                    Servico = "Serviços de avaliação de bens e serviços de qualquer natureza."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 29,
                    IsPai = true,
                    IdServico = "29",
                    Servico = "Serviços de biblioteconomia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 29,
                    IsPai = false,
                    IdServico = "29.01",
                    Servico = "Serviços de biblioteconomia."
                });
                // Two rows with identical Servico sit next to each other here, as they do in every
                // category from 26 to 38. Removing duplicates by description would drop either the
                // category row or its item without any error.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 30,
                    IsPai = true,
                    IdServico = "30",
                    Servico = "Serviços de biologia, biotecnologia e química."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 30,
                    IsPai = false,
                    IdServico = "30.01",
                    Servico = "Serviços de biologia, biotecnologia e química."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 31,
                    IsPai = true,
                    IdServico = "31",
                    Servico = "Serviços técnicos em edificações, eletrônica, eletrotécnica, mecânica, telecomunicações e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 31,
                    IsPai = false,
                    IdServico = "31.01",
                    Servico = "Serviços técnicos em edificações, eletrônica, eletrotécnica, mecânica, telecomunicações e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 32,
                    IsPai = true,
                    IdServico = "32",
                    Servico = "Serviços de desenhos técnicos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 32,
                    IsPai = false,
                    IdServico = "32.01",
                    Servico = "Serviços de desenhos técnicos."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 33,
                    IsPai = true,
                    IdServico = "33",
                    Servico = "Serviços de desembaraço aduaneiro, comissários, despachantes e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 33,
                    IsPai = false,
                    IdServico = "33.01",
                    Servico = "Serviços de desembaraço aduaneiro, comissários, despachantes e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 34,
                    IsPai = true,
                    IdServico = "34",
                    Servico = "Serviços de investigações particulares, detetives e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 34,
                    IsPai = false,
                    IdServico = "34.01",
                    Servico = "Serviços de investigações particulares, detetives e congêneres."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 35,
                    IsPai = true,
                    IdServico = "35",
                    Servico = "Serviços de reportagem, assessoria de imprensa, jornalismo e relações públicas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 35,
                    IsPai = false,
                    IdServico = "35.01",
                    Servico = "Serviços de reportagem, assessoria de imprensa, jornalismo e relações públicas."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 36,
                    IsPai = true,
                    IdServico = "36",
                    Servico = "Serviços de meteorologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 36,
                    IsPai = false,
                    IdServico = "36.01",
                    Servico = "Serviços de meteorologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 37,
                    IsPai = true,
                    IdServico = "37",
                    Servico = "Serviços de artistas, atletas, modelos e manequins."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 37,
                    IsPai = false,
                    IdServico = "37.01",
                    Servico = "Serviços de artistas, atletas, modelos e manequins."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 38,
                    IsPai = true,
                    IdServico = "38",
                    Servico = "Serviços de museologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 38,
                    IsPai = false,
                    IdServico = "38.01",
                    Servico = "Serviços de museologia."
                });
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 39,
                    IsPai = true,
                    IdServico = "39",
                    Servico = "Serviços de ourivesaria e lapidação."
                });
                // Unlike most single-item categories, this item's description adds a condition
                // that the parent row lacks, so the parent's and the item's descriptions cannot be
                // assumed to be equal.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 39,
                    IsPai = false,
                    IdServico = "39.01",
                    Servico = "Serviços de ourivesaria e lapidação (quando o material for fornecido pelo tomador do serviço)."
                });
                // "40" is the last category row and has the highest IdIndex, 40. Category codes
                // run from "1" to "40" with none missing, so for every n from 1 to 40 there is
                // exactly one row with IsPai set and IdIndex n.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 40,
                    IsPai = true,
                    IdServico = "40",
                    Servico = "Serviços relativos a obras de arte sob encomenda."
                });
                // This is the final entry. Its text leaves out the opening words of the category's
                // text, so the item's description is not a copy of the category's description, and
                // code that needs both has to read both rows.
                listaRetorno.Add(new ListaServico
                {
                    IdIndex = 40,
                    IsPai = false,
                    IdServico = "40.01",
                    Servico = "Obras de arte sob encomenda."
                });
                // The caller receives a new list that it owns. Later reads of the property return
                // another new list and do not reflect anything added to or removed from this one.
                return listaRetorno;
            }
        }
    }
}

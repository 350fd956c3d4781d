/*
 * Groups automation models from enum_Automacao_SmModelo into int arrays, so a caller can test a
 * model's int value against a feature set, such as the IdentFID variants or the price-reading
 * group. Each property builds a new array on every read.
 */
namespace FenteDex.SuperManager.Automacao
{
    /// <summary>
    /// Selecao específica referente para cada automacao quando querem algums campos para TwC ou PW
    /// </summary>
    public static class EnumsAutomation
    {
         /// <summary>
         /// Holds two members, the IdentFID variants of HORUSTECH and CBC. Because every read
         /// returns a new array, a caller that edits it changes nothing for other callers.
         /// </summary>
         public static int[] AutomacaoProdutoTwc { get { return new int[]{(int)enum_Automacao_SmModelo.HORUSTECH_IdentFID,(int)enum_Automacao_SmModelo.CBC_IdentFID}; }
        }

        /// <summary>
        /// Automacoes que permitem ler em modo simples o platformado
        /// </summary>
        public static int[] AutomacaoPrice { get { return new int[] { (int)enum_Automacao_SmModelo.CBC, (int)enum_Automacao_SmModelo.CBC_IdentFID, (int)enum_Automacao_SmModelo.FUSION_IdentiFID, (int)enum_Automacao_SmModelo.FUSION }; }
        }

        public static int[] AutomacaoVwTech { get { return new int[] { (int)enum_Automacao_SmModelo.VWTECH }; } }

        public static int[] AutomacaoFusion { get { return new int[] { (int)enum_Automacao_SmModelo.FUSION_IdentiFID, (int)enum_Automacao_SmModelo.FUSION }; } 
        }

        public static int[] AutomacaoCompany { get { return new int[] { (int)enum_Automacao_SmModelo.CBC, (int)enum_Automacao_SmModelo.CBC_IdentFID, (int)enum_Automacao_SmModelo.HORUSTECH,(int)enum_Automacao_SmModelo.HORUSTECH_IdentFID }; } 
        }


        public static int[] AutomacaoHorustech { get { return new int[] { (int)enum_Automacao_SmModelo.CBC, (int)enum_Automacao_SmModelo.CBC_IdentFID }; }
        }

        public static int[] AutomacaoHiro { get { return new int[] { (int)enum_Automacao_SmModelo.HIRO, (int)enum_Automacao_SmModelo.HIRO_IdentFID }; } 
        }

        /// <summary>
        /// Holds the IdentFID variant of each of four model families, so it overlaps
        /// AutomacaoProdutoTwc and AutomacaoFusion.
        /// </summary>
        public static int[] AutomacoesIdentifid { get { return new int[] { (int)enum_Automacao_SmModelo.HORUSTECH_IdentFID, (int)enum_Automacao_SmModelo.CBC_IdentFID, (int)enum_Automacao_SmModelo.FUSION_IdentiFID, (int)enum_Automacao_SmModelo.HIRO_IdentFID }; }
        }
      

    }
}

namespace FenteDex.SuperManager.Automacao
{
    /// <summary>
    /// Selecao específica referente para cada automacao quando querem algums campos para TwC ou PW
    /// </summary>
    public static class EnumsAutomation
    {
         /// <summary>
         /// Model lists used in membership checks. Each property builds a new array on every call.
         /// </summary>
         public static int[] AutomacaoProdutoTwc { get { return new int[]{(int)enum_Automacao_SmModelo.CBC_Best_Protocolo,(int)enum_Automacao_SmModelo.CBC_IdentFID}; }
        }

        /// <summary>
        /// Automacoes que permitem ler em modo simples o platformado
        /// </summary>
        public static int[] AutomacaoPrice { get { return new int[] { (int)enum_Automacao_SmModelo.ACE, (int)enum_Automacao_SmModelo.CBC_Best_Protocolo, (int)enum_Automacao_SmModelo.SYSPDV, (int)enum_Automacao_SmModelo.FUSION }; }
        }

        public static int[] AutomacaoVwTech { get { return new int[] { (int)enum_Automacao_SmModelo.PIX }; } }

        public static int[] AutomacaoFusion { get { return new int[] { (int)enum_Automacao_SmModelo.SYSPDV, (int)enum_Automacao_SmModelo.FUSION }; } 
        }

        public static int[] AutomacaoCompany { get { return new int[] { (int)enum_Automacao_SmModelo.CBC, (int)enum_Automacao_SmModelo.CBC_IdentFID, (int)enum_Automacao_SmModelo.ACE,(int)enum_Automacao_SmModelo.CBC_Best_Protocolo }; } 
        }


        /// <summary>
        /// These are the models that this protocol class supports.
        /// </summary>
        public static int[] AutomacaoHorustech { get { return new int[] { (int)enum_Automacao_SmModelo.CBC, (int)enum_Automacao_SmModelo.CBC_IdentFID }; }
        }

        public static int[] AutomacaoHiro { get { return new int[] { (int)enum_Automacao_SmModelo.BEST3, (int)enum_Automacao_SmModelo.BEST4 }; } 
        }

        public static int[] AutomacoesIdentifid { get { return new int[] { (int)enum_Automacao_SmModelo.CBC_Best_Protocolo, (int)enum_Automacao_SmModelo.CBC_IdentFID, (int)enum_Automacao_SmModelo.FUSION, (int)enum_Automacao_SmModelo.BEST4 }; }
        }
      

    }
}

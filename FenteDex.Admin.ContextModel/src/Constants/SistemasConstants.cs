/*
 * Holds fixed system identifiers as static read-only properties: four GUIDs and five integer
 * codes, two of which are pairs of codes held in arrays.
 */
namespace FenteDex.Admin.ContextModel.Constants
{
    using System;
    public static class SistemasConstants
    {
        /// <summary>
        /// Every read parses the literal again, so each access returns an equal but newly built
        /// Guid.
        /// </summary>
        public static Guid Const_BeltaDex { get => Guid.Parse("f71400c8-6a16-407a-9aca-163668a40fe1"); }
        public static Guid Const_TechConveniencia { get => Guid.Parse("04b44b1a-aeb8-466a-9882-ddb85be539bb"); }
        public static Guid Const_TpPlusServer { get => Guid.Parse("86f2b69f-e3df-4897-9846-ad40898b2cce"); }
        public static Guid Const_TpPlusClient { get => Guid.Parse("3e88d71f-b04f-4ef9-8257-e3bfb2aaf416"); }
        /// <summary>
        /// Every read builds a new array, so a caller that changes its copy does not affect later
        /// reads. It includes the value of Const_SistemaTpPlus.
        /// </summary>
        public static int[] Const_SoftwareTpPlus { get => new[]{17, 20};  }
        /// <summary>
        /// Holds the same two values as Const_SistemaBeltaDex and Const_SistemaTechConv.
        /// </summary>
        public static int[] Const_SoftwareFenteDex { get => new[] {1, 2 }; }
        public static int Const_SistemaTpPlus { get => 17; }
        public static int Const_SistemaBeltaDex { get => 1; }
        public static int Const_SistemaTechConv { get => 2; }
    }
    
}

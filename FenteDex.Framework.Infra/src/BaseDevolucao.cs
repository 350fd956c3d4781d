/*
 * Keeps a list of Proxy_ItemDevolucao entries in a BaseSettings subclass, starts that list empty,
 * and passes Save and Load straight to the base class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.Infra
{
    [Serializable]
    public class BaseDevolucao : BaseSettings
    {
        public BaseDevolucao() : base(false)
        {
            ListaNsuEstorno = new List<Proxy_ItemDevolucao>();
        }

        /// <summary>
        /// With XmlElement on a list, each item is serialized as its own repeated ListaNsuEstorno
        /// element, with no wrapping array element around them.
        /// </summary>
        [XmlElement]
        public List<Proxy_ItemDevolucao> ListaNsuEstorno { get; set; }

        public override BaseSettings Save()
        {
            return base.Save();
        }

        public override BaseSettings Load()
        {
            return base.Load();
        }
    }
}

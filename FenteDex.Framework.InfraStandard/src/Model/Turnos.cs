using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de Turnos
    /// </summary>
    public class Turnos
    {
        /// <summary>
        /// The collection starts empty so employee entries can be added without a null check.
        /// </summary>
        public Turnos()
        {
            this.Funcionarios = new HashSet<R013_ControleTurnoPorFuncionario>();
        }

        /// <summary>
        /// Codigo do Turno
        /// </summary>
        public string Codigo { get; set; }

        /// <summary>
        /// Hora em que o Turno Termina
        /// </summary>
        public Nullable<System.DateTime> Hora_Final { get; set; }

        /// <summary>
        /// Hora que o Turno se inicia
        /// </summary>
        public Nullable<System.DateTime> Hora_Inicial { get; set; }

        /// <summary>
        /// Flag para Marcar como Desativado
        /// </summary>
        public Nullable<bool> Desativado { get; set; }

        /// <summary>
        /// These three flags are nullable, so null must be handled apart from false.
        /// </summary>
        public Nullable<bool> RespeitarHorarioAbertura { get; set; }

        public Nullable<bool> RespeitarHorarioFechamento { get; set; }

        public Nullable<bool> RestritoAdministrador { get; set; }

        /// <summary>
        /// Plain string with no length limit.
        /// </summary>
        public string MultiCaixa_Bicos { get; set; }

        /// <summary>
        /// Identifica se esse turno exige controle para individualizar o caixa para cada funcionario
        /// </summary>
        public bool IsIndividualizado { get; set; }

        /// <summary>
        /// Identifica se esse turno pode ser assumido por Caixeiros (exemplo: atendente de loja de conveniencia)
        /// </summary>
        public bool IsCaixeiro { get; set; }

        /// <summary>
        /// Despite the name, this holds R013_ControleTurnoPorFuncionario rows, not employee
        /// entities.
        /// </summary>
        public virtual ICollection<R013_ControleTurnoPorFuncionario> Funcionarios { get; set; }
    }
}

/*
 * Declares seven get-only string properties that an implementer must supply; values are set and
 * checked elsewhere.
 */
namespace FenteDex.DatabaseConversion.ViewModel
{
    public interface IModel
    {
        string Grupos { get; }
        string SubGrupos { get; }
        string Funcionarios { get; }
        string Fornecedores { get; }
        string Clientes { get; }
        string UnidadesMedida { get; }
        string Produtos { get; }
    }
}

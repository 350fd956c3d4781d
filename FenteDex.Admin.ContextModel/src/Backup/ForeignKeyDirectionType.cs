/*
 * Defines two foreign key directions, stored as numbers: import is 0 and export is 1.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace FenteDex.Admin.ContextModel.Backup
{
    public enum ForeignKeyDirectionType
    {
        import = 0,
        export = 1,
    }
}

/*
 * During model finalizing, gives each table-mapped entity type a trigger declaration unless it
 * already has one for that table. The SQL Server provider then treats the table as having triggers
 * and avoids the OUTPUT clause when saving changes, for example declaring Bombas_Trigger for the
 * Bombas table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace FenteDex.Framework.Model
{
    public class BlankTriggerAddingConvention : IModelFinalizingConvention
    {
        public virtual void ProcessModelFinalizing(
            IConventionModelBuilder modelBuilder,
            IConventionContext<IConventionModelBuilder> context)
        {
            foreach (var entityType in modelBuilder.Metadata.GetEntityTypes())
            {
                // Create yields null for entity types with no table mapping, and the check below
                // then skips them.
                var table = StoreObjectIdentifier.Create(entityType, StoreObjectType.Table);

                if (table != null &&
                    entityType
                        .GetDeclaredTriggers()
                        .All(t => t.GetDatabaseName(table.Value) == null))
                {
                    entityType.Builder.HasTrigger(table.Value.Name + "_Trigger");
                }

                // Tables reached through entity splitting are handled the same way; a fragment on
                // table Extra gets a trigger named Extra_Trigger.
                foreach (var fragment in entityType.GetMappingFragments(StoreObjectType.Table))
                {
                    if (entityType
                            .GetDeclaredTriggers()
                            .All(t => t.GetDatabaseName(fragment.StoreObject) == null))
                    {
                        entityType.Builder.HasTrigger(fragment.StoreObject.Name + "_Trigger");
                    }
                }
            }
        }
    }
}

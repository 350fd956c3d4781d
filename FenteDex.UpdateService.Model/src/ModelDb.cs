/*
 * Maps the update service's SQL Server tables to entity classes through an Entity Framework 6
 * code-first context. The context opens the connection string named ModelDb, and each DbSet is one
 * queryable, saveable table. OnModelCreating runs when EF first builds the model. It gives every
 * DateTime the SQL DateTime type, pins table names where the class name would produce the wrong
 * table, and stores many strings as non-Unicode or fixed-length. It also wires relationships with
 * cascade delete mostly turned off, so deletes of referenced rows fail unless their dependents are
 * removed first.
 */
namespace FenteDex.UpdateService.Model
{
    using System;
    using System.Data.Entity;

    /// <summary>
    /// Everything is reached through the DbSets below, so a new entity needs a property here and
    /// usually mapping entries in OnModelCreating.
    /// </summary>
    public class ModelDb : DbContext
    {        

        /// <summary>
        /// The "name=" form makes EF require a ModelDb entry in the application's configuration.
        /// Without that entry it throws instead of falling back to a database chosen by convention.
        /// </summary>
        public ModelDb()
            : base("name=ModelDb")
        {
        }

        /// <summary>
        /// The sets are virtual so they can be overridden, for example by test doubles. Property
        /// names don't always match table names, and the table used is the one mapped in
        /// OnModelCreating or chosen by EF's convention.
        /// </summary>
        public virtual DbSet<C001_City> C001Cities { get; set; }
        public virtual DbSet<C002_Address> C002Addresses { get; set; }
        public virtual DbSet<C003_Entity> C003Entities { get; set; }

        public virtual DbSet<C021_Vehicles> C021_Vehicles { get; set; }
        public virtual DbSet<C022_Supplies> C022_Supplies { get; set; }
        public virtual DbSet<C023_Inspection> C023_Inspection { get; set; }
        public virtual DbSet<C024_Reviews> C024_Reviews { get; set; }
        public virtual DbSet<C025_Fines> C025_Fines { get; set; }
        public virtual DbSet<C026_Vehicle_Control> C026_Vehicle_Control { get; set; }

        /// <summary>
        /// Software catalog entity, related both to system status rows and to itself through a
        /// parent link configured below.
        /// </summary>
        public virtual DbSet<C006_SoftwaresComercializados> C006_SoftwaresComercializados { get; set; }

        /// <summary>
        /// L001 shares its key with C003 (see the one-to-zero-or-one mapping below), so a host
        /// address can't exist without its entity.
        /// </summary>
        public virtual DbSet<L001EntityHostAddress> L001EntityHostAddress { get; set; }
        public virtual DbSet<L004_DownloadQueue> L004DownloadQueue { get; set; }
        public virtual DbSet<L005_ReleaseTelemetry> L005ReleasesTelemetry { get; set; }

        /// <summary>
        /// These sets back link entities, such as R012 joining timeline entries to entities through
        /// required foreign keys on both sides.
        /// </summary>
        public virtual DbSet<R001_C002XC003> R001_C002XC003 { get; set; }
        public virtual DbSet<R004_C003XC006> R004_C003XC006 { get; set; }
        public virtual DbSet<R008_ER_SC_Modules> R008_ER_SC_Modules { get; set; }        
        public virtual DbSet<R012_S015xC003> R012_S015xC003 { get; set; }

        public virtual DbSet<S001_UF> S001_UF { get; set; }
        public virtual DbSet<S004_Releases> S004Releases { get; set; }
        /// <summary>
        /// The property is named S005ReleasesAnexos, but the table it reaches is
        /// S005_Releases_Anexos, set by ToTable below.
        /// </summary>
        public virtual DbSet<S005_ReleasesAttachs> S005ReleasesAnexos { get; set; }
        public virtual DbSet<S006_ReleasesExceptions> S006ReleasesExcecoes { get; set; }
        public virtual DbSet<S007_AlteracoesCredenciais> S007AlteracoesCredenciais { get; set; }
        public virtual DbSet<S008_Clientes_ServidorInfo> S008ClientesServidorInfo { get; set; }
        public virtual DbSet<S009_Clientes_EstacoesInfo> S009ClientesEstacoesInfo { get; set; }
        public virtual DbSet<S010_ReleasesChuncks> S010ReleasesChuncks { get; set; }
        public virtual DbSet<S014_Timeline_Grupo> S014_Timeline_Grupo { get; set; }
        public virtual DbSet<S015_Timeline> S015_Timeline { get; set; }
        public virtual DbSet<S016_Sistema_Status> S016_Sistema_Status { get; set; }
        public virtual DbSet<S017_Backup_Restore_Status> S017_Backup_Restore_Status { get; set; }
        public virtual DbSet<S020_ServicosSefaz> S020_ServicosSefaz { get; set; }
        public virtual DbSet<S021_ANP_Produto> S021_ANP_Produtos { get; set; }
        public virtual DbSet<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }
        public virtual DbSet<T004_AtivacoesDeProdutos> T004AtivacoesDeProdutos { get; set; }
        public virtual DbSet<S022_RelatorioGalonamento> S022_RelatorioGalonamento { get; set; }
        /// <summary>
        /// This entity lives in the POCO namespace, unlike the rest, and is required to belong to a
        /// C003 entity.
        /// </summary>
        public virtual DbSet<POCO.S023_Equipment> S023_Equipamento { get; set; }
        

        /// <summary>
        /// EF calls this once while building the model and reuses the result for later contexts, so
        /// changes here don't reach an already running process.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // This applies to every DateTime property of every entity. SQL DateTime starts in
            // 1753, so an unset DateTime.MinValue fails on save.
            modelBuilder.Properties<DateTime>()
                .Configure(c => c.HasColumnType("DateTime"));

            // Explicit names stop EF's pluralizing convention from deriving table names from class
            // names. For example, S005_ReleasesAttachs would otherwise not reach
            // S005_Releases_Anexos.
            modelBuilder.Entity<S004_Releases>().ToTable("S004_Releases", "dbo");
            modelBuilder.Entity<S005_ReleasesAttachs>().ToTable("S005_Releases_Anexos", "dbo");
            modelBuilder.Entity<S006_ReleasesExceptions>().ToTable("S006_Releases_Excecoes", "dbo");
            modelBuilder.Entity<S007_AlteracoesCredenciais>().ToTable("S007_AlteracoesCredenciais", "dbo");
            modelBuilder.Entity<S008_Clientes_ServidorInfo>().ToTable("S008_Clientes_ServidorInfo", "dbo");
            modelBuilder.Entity<S009_Clientes_EstacoesInfo>().ToTable("S009_Clientes_EstacoesInfo", "dbo");
            modelBuilder.Entity<S010_ReleasesChuncks>().ToTable("S010_ReleasesChuncks", "dbo");
            modelBuilder.Entity<L001EntityHostAddress>().ToTable("L001_EntityHostAddress", "dbo");
            modelBuilder.Entity<S014_Timeline_Grupo>().ToTable("S014_Timeline_Grupo", "dbo");
            modelBuilder.Entity<S015_Timeline>().ToTable("S015_Timeline", "dbo");            
            
            modelBuilder.Entity<S020_ServicosSefaz>().ToTable("S020_ServicosSefaz", "dbo");

            // Fixed length plus non-Unicode gives a char column. SQL Server pads shorter values
            // with trailing spaces, so the values read back have the column's full length.
            modelBuilder.Entity<C001_City>()
                .Property(e => e.C001_CEP)
                .IsFixedLength()
                .IsUnicode(false);

            modelBuilder.Entity<C001_City>()
                .Property(e => e.S001_Acronym)
                .IsFixedLength()
                .IsUnicode(false);

            // Every address needs a city. With cascade off, deleting a city that still has
            // addresses is rejected rather than removing them.
            modelBuilder.Entity<C001_City>()
                .HasMany(e => e.C002_Address)
                .WithRequired(e => e.C001_City)
                .WillCascadeOnDelete(false);
            
            // This is a one-to-zero-or-one link. EF6 uses the host address's primary key as its
            // foreign key to the entity, so both rows carry the same key value.
            modelBuilder.Entity<C003_Entity>()
                .HasOptional(e => e.L001EntityHostAddress)
                .WithRequired(l => l.C003Entity)
                .WillCascadeOnDelete(false);

            // Cascades are disabled on C003's links because several dependents reach C003 by more
            // than one path. For example, C022 points at C003 twice and also at C021, and SQL
            // Server refuses foreign keys that form multiple cascade paths.
            modelBuilder.Entity<C003_Entity>()
               .HasMany(e => e.R012_S015xC003)
               .WithRequired(e => e.C003_Entity)
               .HasForeignKey(e => e.C003_ID)
               .WillCascadeOnDelete(false);

            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.S016_Sistema_Status)
                .WithRequired(e => e.C003_Entity)
                .HasForeignKey(e => e.C003_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.S018_Backup_Restore_Clientes)
                .WithRequired(e => e.C003_Entity)
                .HasForeignKey(e => e.C003_ID)
                .WillCascadeOnDelete(false);

            // C022 has two foreign keys to C003, so each navigation pair names its own key.
            // Without this, EF could not tell which collection belongs to employee and which to
            // fuel station.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C022_Supplies_Employeen)
                .WithRequired(e => e.C003_Entity_Employee)
                .HasForeignKey(e => e.C003_ID_Employee)
                .WillCascadeOnDelete(false);
            
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C022_Supplies_Fuel_Station)
                .WithRequired(e => e.C003_Entity_Fuel_Station)
                .HasForeignKey(e => e.C003_ID_Fuel_Station)
                .WillCascadeOnDelete(false);

            // C023 also links to C003 twice, once for condutor and once for responsible, so it
            // uses the same explicit key pairing.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C023_Inspection_Condutor)
                .WithRequired(e => e.C003_Entity_Condutor)
                .HasForeignKey(e => e.C003_ID_Condutor)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C023_Inspection_Responsible)
                .WithRequired(e => e.C003_Entity_Responsible)
                .HasForeignKey(e => e.C003_ID_Responsible)
                .WillCascadeOnDelete(false);

            // C024 links to C003 as responsible and as supplier, which are two separate keys.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C024_Reviews_Responsible)
                .WithRequired(e => e.C003_Entity_Responsible)
                .HasForeignKey(e => e.C003_ID_Responsible)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C024_Reviews_Supplier)
                .WithRequired(e => e.C003_Entity_Supplier)
                .HasForeignKey(e => e.C003_ID_Supplier)
                .WillCascadeOnDelete(false);

            // C025 has a single C003 link, the employee, alongside its required vehicle link.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C025_Fines)
                .WithRequired(e => e.C003_Entity_Employee)
                .HasForeignKey(e => e.C003_ID_Employee)
                .WillCascadeOnDelete(false);

            // C026 links to C003 as driver and as responsible, each with its own key and no
            // cascade.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C026_Vehicle_Control_Driver)
                .WithRequired(e => e.C003_Entity_Driver)
                .HasForeignKey(e => e.C003_ID_Driver)
                .WillCascadeOnDelete(false);
            
            modelBuilder.Entity<C003_Entity>()
                .HasMany(e => e.C026_Vehicle_Control_Responsible)
                .WithRequired(e => e.C003_Entity_Responsible)
                .HasForeignKey(e => e.C003_ID_Responsible)
                .WillCascadeOnDelete(false);

            // A status row needs both a software (C006_ID) and an entity (C003_ID), so neither can
            // be deleted while status rows point at it.
            modelBuilder.Entity<C006_SoftwaresComercializados>()
                .HasMany(e => e.S016_Sistema_Status)
                .WithRequired(e => e.C006_SoftwaresComercializados)
                .HasForeignKey(e => e.C006_ID)
                .WillCascadeOnDelete(false);

            // This is a self-reference: C006_Parent collects the rows whose nullable
            // C006_Parent_ID points at this row, and rows with a null value have no parent. SQL
            // Server rejects cascading a self-referencing key, so cascade is off.
            modelBuilder.Entity<C006_SoftwaresComercializados>()
                .HasMany(e => e.C006_Parent)
                .WithOptional(e => e.C006_Softwares)
                .HasForeignKey(e => e.C006_Parent_ID)
                .WillCascadeOnDelete(false);

            // Supplies, inspections, reviews, fines and control entries all require a vehicle.
            // With cascade off, a vehicle can be deleted only after all of them are gone.
            modelBuilder.Entity<C021_Vehicles>()
                .HasMany(e => e.C022_Supplies)
                .WithRequired(e => e.C021_Vehicles)
                .HasForeignKey(e => e.C021_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C021_Vehicles>()
                .HasMany(e => e.C023_Inspection)
                .WithRequired(e => e.C021_Vehicles)
                .HasForeignKey(e => e.C021_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C021_Vehicles>()
                .HasMany(e => e.C024_Reviews)
                .WithRequired(e => e.C021_Vehicles)
                .HasForeignKey(e => e.C021_ID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<C021_Vehicles>()
                .HasMany(e => e.C025_Fines)
                .WithRequired(e => e.C021_Vehicles)
                .HasForeignKey(e => e.C021_ID)
                .WillCascadeOnDelete(false);
            
            modelBuilder.Entity<C021_Vehicles>()
                .HasMany(e => e.C026_Vehicle_Control)
                .WithRequired(e => e.C021_Vehicles)
                .HasForeignKey(e => e.C021_ID)
                .WillCascadeOnDelete(false);

            // IsUnicode(false) makes these varchar columns, so characters outside the database
            // code page are not stored as written.
            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Cap_Pot_Cil)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Chassis)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Color)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Engine)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Fuel_Type)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Mark)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Model)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Observations)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Plate)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Renavam)
                .IsUnicode(false);

            modelBuilder.Entity<C021_Vehicles>()
                .Property(e => e.C021_Vehicle_Type)
                .IsUnicode(false);

            // Uses decimal(18,3), which allows 15 digits before the point and 3 after. For
            // example, 1234.5678 litres does not fit exactly.
            modelBuilder.Entity<C022_Supplies>()
                .Property(e => e.C022_Quantity)
                .HasPrecision(18, 3);

            // The mapped property is named C003_Comments even though it belongs to C023.
            modelBuilder.Entity<C023_Inspection>()
                .Property(e => e.C003_Comments)
                .IsUnicode(false);

            modelBuilder.Entity<C024_Reviews>()
                .Property(e => e.C024_Comments)
                .IsUnicode(false);

            modelBuilder.Entity<C024_Reviews>()
                .Property(e => e.C024_Description)
                .IsUnicode(false);

            modelBuilder.Entity<C026_Vehicle_Control>()
                .Property(e => e.C026_Itinerary)
                .IsUnicode(false);
            
            // The host address is stored as fixed-length char, so shorter addresses come back
            // padded with trailing spaces.
            modelBuilder.Entity<L001EntityHostAddress>()
                .Property(l => l.L001HostAddress)
                .IsFixedLength()
                .IsUnicode(false);

            // Unlike L001's host address, this one is varchar, so no padding is added.
            modelBuilder.Entity<L004_DownloadQueue>()
                .Property(e => e.L004HostAddress)
                .IsUnicode(false);

            modelBuilder.Entity<S004_Releases>()
                .Property(e => e.S004_Name)
                .IsUnicode(false);

            modelBuilder.Entity<S004_Releases>()
                .Property(e => e.S004_Version)
                .IsUnicode(false);
            
            // Attachments and exceptions are the only cascading dependents of a release. Deleting
            // a release removes them too, and EF also deletes any of them already loaded in the
            // context.
            modelBuilder.Entity<S004_Releases>()
                .HasMany(e => e.S005_Releases_Anexos)
                .WithRequired(e => e.S004_Releases)
                .WillCascadeOnDelete(true);

            modelBuilder.Entity<S004_Releases>()
                .HasMany(e => e.S006_Releases_Excecoes)
                .WithRequired(e => e.S004_Releases)
                .WillCascadeOnDelete(true);

            // Type, name, parameters and hash of an attachment are all stored as varchar.
            modelBuilder.Entity<S005_ReleasesAttachs>()
                .Property(e => e.S005_Type)
                .IsUnicode(false);

            modelBuilder.Entity<S005_ReleasesAttachs>()
                .Property(e => e.S005_Name)
                .IsUnicode(false);

            modelBuilder.Entity<S005_ReleasesAttachs>()
                .Property(e => e.S005_Parameters)
                .IsUnicode(false);
            
            modelBuilder.Entity<S005_ReleasesAttachs>()
                .Property(e => e.S005_Hash)
                .IsUnicode(false);            

            modelBuilder.Entity<S006_ReleasesExceptions>()
                .Property(e => e.S006_Exception)
                .IsUnicode(false);

            // Credential change status is stored as varchar.
            modelBuilder.Entity<S007_AlteracoesCredenciais>()
                .Property(e => e.S007_Status)
                .IsUnicode(false);

            // Server info columns, including version, server name, IP and database name, are
            // varchar.
            modelBuilder.Entity<S008_Clientes_ServidorInfo>()
                .Property(e => e.S008_Versao)
                .IsUnicode(false);

            modelBuilder.Entity<S008_Clientes_ServidorInfo>()
                .Property(e => e.S008_ServerVersion)
                .IsUnicode(false);

            modelBuilder.Entity<S008_Clientes_ServidorInfo>()
                .Property(e => e.S008_ServerName)
                .IsUnicode(false);

            modelBuilder.Entity<S008_Clientes_ServidorInfo>()
                .Property(e => e.S008_ServerIp)
                .IsUnicode(false);

            modelBuilder.Entity<S008_Clientes_ServidorInfo>()
                .Property(e => e.S008_DatabaseName)
                .IsUnicode(false);

            // Workstation info columns, from name through domain, are varchar.
            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
                .Property(e => e.S009_Nome)
                .IsUnicode(false);

            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
                .Property(e => e.S009_SO)
                .IsUnicode(false);

            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
                .Property(e => e.S009_SOArquitetura)
                .IsUnicode(false);

            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
                .Property(e => e.S009_Processador)
                .IsUnicode(false);

            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
                .Property(e => e.S009_IP)
                .IsUnicode(false);

            modelBuilder.Entity<S009_Clientes_EstacoesInfo>()
               .Property(e => e.S009_Dominio)
               .IsUnicode(false);

            // Deleting a group cascades to its timeline entries. Because R012 rows don't cascade
            // from S015, the delete still fails if any of those entries is linked to an entity.
            modelBuilder.Entity<S014_Timeline_Grupo>()
                .HasMany(e => e.S015_Timeline)
                .WithRequired(e => e.S014_Timeline_Grupo)
                .HasForeignKey(e => e.S014GrupoID)
                .WillCascadeOnDelete(true);

            // Removing a timeline entry first needs its R012 links to entities deleted.
            modelBuilder.Entity<S015_Timeline>()
                .HasMany(e => e.R012_S015xC003)
                .WithRequired(e => e.S015_Timeline)
                .HasForeignKey(e => e.S015_ID)
                .WillCascadeOnDelete(false);
            
            // A backup/restore client row needs both a status (S017_ID) and an entity (C003_ID),
            // and cascade is off on both sides.
            modelBuilder.Entity<S017_Backup_Restore_Status>()
                .HasMany(e => e.S018_Backup_Restore_Clientes)
                .WithRequired(e => e.S017_Backup_Restore_Status)
                .HasForeignKey(e => e.S017_ID)
                .WillCascadeOnDelete(false);

            // No WillCascadeOnDelete here, so EF6's convention for required relationships applies:
            // deleting a C003 entity also deletes its S023 equipment rows, unlike its other
            // dependents.
            modelBuilder.Entity<C003_Entity>()
                .HasMany(a => a.S023_Equipamentos)
                .WithRequired(a => a.C003Entity)
                .HasForeignKey(a => a.C003_Id);

            // Equipment model, communication type and equipment type are stored as varchar.
            modelBuilder.Entity<POCO.S023_Equipment>()
                .Property(a => a.S023_AutomationModel)
                .IsUnicode(false);

            modelBuilder.Entity<POCO.S023_Equipment>()
                .Property(a => a.S023_ComunicationType)
                .IsUnicode(false);

            modelBuilder.Entity<POCO.S023_Equipment>()
                .Property(a => a.S023_EquipmentType)
                .IsUnicode(false);
        }
    }
}

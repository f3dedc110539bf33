/*
 * Records the EF Core model of `NpgsqlEFContext` in schema "dbo": six entities with their column
 * types, keys, constraint names and one index. It also records four required links to Platform,
 * each with cascade delete. EF compares the current model with this snapshot when it creates the
 * next migration. Editing it by hand changes what the next migration believes already exists in
 * the database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

#pragma warning disable 219, 612, 618

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    /// <summary>
    /// This attribute ties the snapshot to `NpgsqlEFContext`, which is how migration tooling finds
    /// it for that context.
    /// </summary>
    [DbContext(typeof(NpgsqlEFContext))]
    class NpgsqlEFContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // 63 is PostgreSQL's identifier length limit, so longer key or index names would be
            // truncated.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.10")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Integer keys marked as generated on add become identity columns generated by
            // default. Only `PlatformVersionHistoryManager.Id` is marked that way here. The byte
            // keys are not, so callers supply them.
            NpgsqlModelBuilderExtensions.UseIdentityByDefaultColumns(modelBuilder);

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.CustomSetting", b =>
                {
                    // PostgreSQL has no one-byte integer, so byte properties map to smallint.
                    // Every value from 0 to 255 fits.
                    b.Property<byte>("Key")
                        .HasColumnType("smallint");

                    b.Property<string>("Value")
                        .HasColumnType("text");

                    // Primary key names are given explicitly in the form "PK_dbo.<Table>" rather
                    // than left to EF's naming convention.
                    b.HasKey("Key")
                        .HasName("PK_dbo.CustomSettings");

                    b.ToTable("CustomSettings", "dbo");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.FileHashKey", b =>
                {
                    b.Property<byte>("PlatformId")
                        .HasColumnType("smallint");

                    b.Property<string>("PlatformVersion")
                        .HasColumnType("text");

                    b.Property<byte>("Number")
                        .HasColumnType("smallint");

                    b.Property<string>("FileName")
                        .HasColumnType("text");

                    b.Property<byte[]>("HashCode")
                        .HasColumnType("bytea");

                    // Composite key: one row per file number within a platform version. Because
                    // Number is a byte, one platform and version pair holds at most 256 file
                    // hashes, numbered 0 to 255.
                    b.HasKey("PlatformId", "PlatformVersion", "Number")
                        .HasName("PK_dbo.FileHashKeys");

                    b.ToTable("FileHashKeys", "dbo");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.Platform", b =>
                {
                    b.Property<byte>("Id")
                        .HasColumnType("smallint");

                    b.Property<string>("Name")
                        .HasColumnType("text");

                    b.HasKey("Id")
                        .HasName("PK_dbo.Platforms");

                    // The unique index makes inserting a second platform with an existing Name
                    // fail in the database.
                    b.HasIndex(new[] { "Name" }, "Platforms_IX_Name")
                        .IsUnique();

                    b.ToTable("Platforms", "dbo");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformHashKey", b =>
                {
                    b.Property<byte>("PlatformId")
                        .HasColumnType("smallint");

                    b.Property<byte[]>("HashCode")
                        .HasColumnType("bytea");

                    // Because the hash bytes are part of the key, storing the same hash twice for
                    // one platform is rejected. Different platforms may share a hash.
                    b.HasKey("PlatformId", "HashCode")
                        .HasName("PK_dbo.PlatformHashKeys");

                    b.ToTable("PlatformHashKeys", "dbo");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformVersion", b =>
                {
                    b.Property<byte>("PlatformId")
                        .HasColumnType("smallint");

                    b.Property<string>("Version")
                        .HasColumnType("text");

                    b.Property<int>("Created")
                        .HasColumnType("integer");

                    b.Property<bool>("IsAllowed")
                        .HasColumnType("boolean");

                    // Each platform has at most one row per Version string.
                    b.HasKey("PlatformId", "Version")
                        .HasName("PK_dbo.PlatformVersions");

                    b.ToTable("PlatformVersions", "dbo");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformVersionHistoryManager", b =>
                {
                    // `Id` is the only value generated on add in this model. The database assigns
                    // it, so new history rows leave it unset.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("integer");

                    NpgsqlPropertyBuilderExtensions.UseIdentityByDefaultColumn(b.Property<int>("Id"));

                    b.Property<int>("Created")
                        .HasColumnType("integer");

                    b.Property<byte>("PlatformId")
                        .HasColumnType("smallint");

                    b.Property<string>("Reason")
                        .HasColumnType("text");

                    b.Property<Guid>("UserId")
                        .HasColumnType("uuid");

                    b.Property<string>("Version")
                        .HasColumnType("text");

                    b.HasKey("Id")
                        .HasName("PK_dbo.PlatformVersionHistoryManagers");

                    // Only history rows get a separate `PlatformId` index. In the other
                    // dependents, `PlatformId` is already the first column of the primary key,
                    // which serves lookups by platform.
                    b.HasIndex("PlatformId");

                    b.ToTable("PlatformVersionHistoryManagers", "dbo");
                });

            // Relationships are declared apart from the entity properties. All four dependents use
            // the same pattern: a required `PlatformId` pointing to Platform, and `WithMany()`
            // without a collection on Platform.
            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.FileHashKey", b =>
                {
                    // With cascade delete, removing a Platform also removes its file hashes, hash
                    // keys, versions and history rows.
                    b.HasOne("Sellerix.PlatformVersions.DAL.Models.Platform", "Platform")
                        .WithMany()
                        .HasForeignKey("PlatformId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Platform");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformHashKey", b =>
                {
                    b.HasOne("Sellerix.PlatformVersions.DAL.Models.Platform", "Platform")
                        .WithMany()
                        .HasForeignKey("PlatformId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Platform");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformVersion", b =>
                {
                    // Versions link only to Platform. `FileHashKey`'s `PlatformVersion` column has
                    // no foreign key to `PlatformVersions` in this model.
                    b.HasOne("Sellerix.PlatformVersions.DAL.Models.Platform", "Platform")
                        .WithMany()
                        .HasForeignKey("PlatformId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Platform");
                });

            modelBuilder.Entity("Sellerix.PlatformVersions.DAL.Models.PlatformVersionHistoryManager", b =>
                {
                    b.HasOne("Sellerix.PlatformVersions.DAL.Models.Platform", "Platform")
                        .WithMany()
                        .HasForeignKey("PlatformId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The history navigation is required, so every history row must name an
                    // existing platform.
                    b.Navigation("Platform");
                });
#pragma warning restore 612, 618
        }
    }
}

/*
 * Creates schema dbo and six tables: CustomSettings, Platforms, and four tables that hang off
 * Platforms through PlatformId with cascade delete. Byte properties map to smallint because
 * PostgreSQL has no one-byte integer type, so those columns can hold values above 255 that the
 * byte properties could not. Up then adds a unique index on platform names and an index on the
 * history table's PlatformId. Down drops the dependent tables before Platforms and leaves schema
 * dbo in place.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.DBHelpers;

#nullable disable

namespace Sellerix.PlatformVersions.DAL.Repository.NpgsqlEF.Migrations
{
    /// <summary> Creates the tables in schema dbo as NpgsqlEFContextModelSnapshot records them </summary>
    [DbContext(typeof(NpgsqlEFContext))]
    [Migration("20261218095413_Initial")]
    public partial class Initial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Npgsql creates the schema only if it is absent, so a database that already has dbo
            // does not fail here.
            migrationBuilder.EnsureSchema(
                name: "dbo");

            // Settings are keyed by a byte Key, which allows at most 256 rows, and each Value may
            // be null.
            migrationBuilder.CreateTable(
                name: "CustomSettings",
                schema: "dbo",
                columns: table => new
                {
                    Key = table.Column<byte>(type: "smallint", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // The "dbo." in the constraint name is part of the name string, not a schema
                    // qualifier.
                    table.PrimaryKey("PK_dbo.CustomSettings", x => x.Key);
                });

            // Platform ids carry no value-generation annotation, unlike the history table's Id, so
            // the caller supplies every id.
            migrationBuilder.CreateTable(
                name: "Platforms",
                schema: "dbo",
                columns: table => new
                {
                    Id = table.Column<byte>(type: "smallint", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbo.Platforms", x => x.Id);
                });

            // Each file row is identified by its platform, version string and a byte Number. One
            // platform version can therefore hold up to 256 numbered files.
            migrationBuilder.CreateTable(
                name: "FileHashKeys",
                schema: "dbo",
                columns: table => new
                {
                    PlatformId = table.Column<byte>(type: "smallint", nullable: false),
                    PlatformVersion = table.Column<string>(type: "text", nullable: false),
                    Number = table.Column<byte>(type: "smallint", nullable: false),
                    FileName = table.Column<string>(type: "text", nullable: true),
                    HashCode = table.Column<byte[]>(type: "bytea", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_dbo.FileHashKeys", x => new { x.PlatformId, x.PlatformVersion, x.Number });
                    // The foreign key points only at Platforms, not at PlatformVersions, so a
                    // PlatformVersion value here does not have to match a PlatformVersions row.
                    table.ForeignKey(
                        name: "FK_FileHashKeys_Platforms_PlatformId",
                        column: x => x.PlatformId,
                        principalSchema: "dbo",
                        principalTable: "Platforms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both columns form the key, so a given byte sequence can appear once per platform but
            // under several platforms.
            migrationBuilder.CreateTable(
                name: "PlatformHashKeys",
                schema: "dbo",
                columns: table => new
                {
                    PlatformId = table.Column<byte>(type: "smallint", nullable: false),
                    HashCode = table.Column<byte[]>(type: "bytea", nullable: false)
                },
                constraints: table =>
                {
                    // A second insert of the same platform and bytes violates this key. Saving the
                    // same pair twice therefore has to reuse the existing row.
                    table.PrimaryKey("PK_dbo.PlatformHashKeys", x => new { x.PlatformId, x.HashCode });
                    table.ForeignKey(
                        name: "FK_PlatformHashKeys_Platforms_PlatformId",
                        column: x => x.PlatformId,
                        principalSchema: "dbo",
                        principalTable: "Platforms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // IdentityByDefaultColumn lets the database generate Id when none is given while still
            // accepting explicit values. Created is a plain integer, not a timestamp column.
            migrationBuilder.CreateTable(
                name: "PlatformVersionHistoryManagers",
                schema: "dbo",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    PlatformId = table.Column<byte>(type: "smallint", nullable: false),
                    Version = table.Column<string>(type: "text", nullable: true),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    Created = table.Column<int>(type: "integer", nullable: false),
                    Reason = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Unlike the other platform tables, the key here is a generated Id, so one
                    // platform can have any number of history rows.
                    table.PrimaryKey("PK_dbo.PlatformVersionHistoryManagers", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PlatformVersionHistoryManagers_Platforms_PlatformId",
                        column: x => x.PlatformId,
                        principalSchema: "dbo",
                        principalTable: "Platforms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "PlatformVersions",
                schema: "dbo",
                columns: table => new
                {
                    PlatformId = table.Column<byte>(type: "smallint", nullable: false),
                    Version = table.Column<string>(type: "text", nullable: false),
                    Created = table.Column<int>(type: "integer", nullable: false),
                    IsAllowed = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    // One row per platform and version string. Deleting a platform cascades to its
                    // versions.
                    table.PrimaryKey("PK_dbo.PlatformVersions", x => new { x.PlatformId, x.Version });
                    table.ForeignKey(
                        name: "FK_PlatformVersions_Platforms_PlatformId",
                        column: x => x.PlatformId,
                        principalSchema: "dbo",
                        principalTable: "Platforms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Two platforms cannot share a name. In PostgreSQL a unique index still allows several
            // NULL names.
            migrationBuilder.CreateIndex(
                name: "Platforms_IX_Name",
                schema: "dbo",
                table: "Platforms",
                column: "Name",
                unique: true);

            // The other child tables need no separate index because the index of their primary key
            // already begins with PlatformId.
            migrationBuilder.CreateIndex(
                name: "IX_PlatformVersionHistoryManagers_PlatformId",
                schema: "dbo",
                table: "PlatformVersionHistoryManagers",
                column: "PlatformId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // CustomSettings has no foreign keys, so it can go first. The rest are dropped before
            // Platforms because their foreign keys reference it.
            migrationBuilder.DropTable(
                name: "CustomSettings",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "FileHashKeys",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "PlatformHashKeys",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "PlatformVersionHistoryManagers",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "PlatformVersions",
                schema: "dbo");

            migrationBuilder.DropTable(
                name: "Platforms",
                schema: "dbo");
        }
    }
}

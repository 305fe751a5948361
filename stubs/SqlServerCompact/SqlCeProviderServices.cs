// Stand-in for SQL Server Compact 4.0's EF6 provider (System.Data.Entity.SqlServerCompact), which
// is Windows-only and served by no registry. It keeps the provider name "System.Data.SqlServerCe.4.0"
// and the database file that the SQL CE connection string names, and hands the work to SQLite
// (System.Data.SQLite.EF6). SQLite alters no column in place: an AlterColumnOperation adds the
// column anew under a temporary name, copies the values into it, drops the old column and gives
// the new one its name (so the column moves to the end of the table).
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe.4.0";

        public static readonly SqlCeProviderServices Instance = new();

        private static readonly DbProviderServices _sqlite =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        private SqlCeProviderServices()
        {
            AddDependencyResolver(new SingletonDependencyResolver<IDbConnectionFactory>(new SqlCeConnectionFactory()));
            AddDependencyResolver(new SingletonDependencyResolver<DbProviderFactory>(SQLiteFactory.Instance, ProviderInvariantName));
            AddDependencyResolver(new SingletonDependencyResolver<IProviderInvariantName>(
                new InvariantName(), key => key is SQLiteFactory));
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new SqliteMigrationSqlGenerator(), ProviderInvariantName));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            _sqlite.CreateCommandDefinition(providerManifest, commandTree);

        /// <summary>
        /// SQLite's token is the connection string; the one of no particular file keeps the path
        /// out of the models that the migrations store.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) =>
            _sqlite.GetProviderManifestToken(new SQLiteConnection("BinaryGUID=False"));

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) =>
            _sqlite.GetProviderManifest(manifestToken);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            File.Exists(FileOf(connection));

        /// <summary>
        /// Makes the empty database file; the migrations create the tables in it.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            SQLiteConnection.CreateFile(FileOf(connection));

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(FileOf(connection));
        }

        private static string FileOf(DbConnection connection) => ((SQLiteConnection)connection).FileName ??
            new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;

        private sealed class InvariantName : IProviderInvariantName
        {
            public string Name => ProviderInvariantName;
        }
    }

    /// <summary>
    /// Gives EF a SQLite connection to the file that a SQL CE connection string names.
    /// </summary>
    public sealed class SqlCeConnectionFactory : IDbConnectionFactory
    {
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            var sqlCe = new DbConnectionStringBuilder { ConnectionString = nameOrConnectionString };
            var sqlite = new SQLiteConnectionStringBuilder
            {
                DataSource = (string)sqlCe["Data Source"],
                BinaryGUID = false
            };
            return new SQLiteConnection(sqlite.ConnectionString);
        }
    }

    /// <summary>
    /// SQLite SQL for the migration operations that the plug-in's migrations and EF's history
    /// table use. History rows come as command trees; their values are written in as literals.
    /// </summary>
    public sealed class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken) =>
            migrationOperations.Select(Generate).Select(sql => new MigrationStatement { Sql = sql }).ToList();

        private static string Generate(MigrationOperation operation) => operation switch
        {
            CreateTableOperation create => CreateTable(create),
            AddColumnOperation add => $"ALTER TABLE {Name(add.Table)} ADD COLUMN {Column(add.Column, false)}",
            DropColumnOperation drop => $"ALTER TABLE {Name(drop.Table)} DROP COLUMN [{drop.Name}]",
            AlterColumnOperation alter => AlterColumn(Name(alter.Table), alter.Column),
            HistoryOperation history => string.Join(";\n", history.CommandTrees.Select(History)),
            _ => throw new NotSupportedException(operation.GetType().Name)
        };

        private static string AlterColumn(string table, ColumnModel column)
        {
            var name = column.Name;
            var altered = name + "_altered";
            return $"ALTER TABLE {table} ADD COLUMN {Column(column, false, altered)};\n" +
                   $"UPDATE {table} SET [{altered}] = [{name}];\n" +
                   $"ALTER TABLE {table} DROP COLUMN [{name}];\n" +
                   $"ALTER TABLE {table} RENAME COLUMN [{altered}] TO [{name}]";
        }

        private static string CreateTable(CreateTableOperation create)
        {
            var columns = create.Columns.Select(c => Column(c, true)).ToList();
            if (!create.Columns.Any(c => c.IsIdentity) && create.PrimaryKey != null)
            {
                columns.Add($"PRIMARY KEY ({string.Join(", ", create.PrimaryKey.Columns.Select(c => $"[{c}]"))})");
            }
            return $"CREATE TABLE {Name(create.Name)} ({string.Join(", ", columns)})";
        }

        /// <summary>
        /// An identity column is SQLite's row id; a new NOT NULL column gets its type's default,
        /// since SQLite adds none without one.
        /// </summary>
        private static string Column(ColumnModel column, bool inCreate, string name = null)
        {
            name ??= column.Name;
            if (column.IsIdentity)
            {
                return $"[{name}] INTEGER PRIMARY KEY AUTOINCREMENT";
            }
            var sql = $"[{name}] {StoreType(column)}";
            if (column.IsNullable == false)
            {
                sql += " NOT NULL";
                if (!inCreate)
                {
                    sql += " DEFAULT " + Literal(column.DefaultValue ?? column.ClrDefaultValue);
                }
            }
            return sql;
        }

        private static string StoreType(ColumnModel column) => column.Type switch
        {
            PrimitiveTypeKind.Guid => "uniqueidentifier",
            PrimitiveTypeKind.Boolean => "bit",
            PrimitiveTypeKind.String => column.MaxLength.HasValue ? $"nvarchar({column.MaxLength})" : "nvarchar",
            PrimitiveTypeKind.Binary => "blob",
            PrimitiveTypeKind.Int32 or PrimitiveTypeKind.Int64 or PrimitiveTypeKind.Int16 or PrimitiveTypeKind.Byte => "integer",
            _ => column.Type.ToString().ToLowerInvariant()
        };

        private static string History(DbModificationCommandTree tree)
        {
            var table = Name(((DbScanExpression)tree.Target.Expression).Target.Table);
            return tree switch
            {
                DbInsertCommandTree insert =>
                    $"INSERT INTO {table} ({string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(s => Property(s.Property)))}) " +
                    $"VALUES ({string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(s => Literal(((DbConstantExpression)s.Value).Value)))})",
                DbDeleteCommandTree delete => $"DELETE FROM {table} WHERE {Predicate(delete.Predicate)}",
                _ => throw new NotSupportedException(tree.GetType().Name)
            };
        }

        private static string Predicate(DbExpression expression) => expression switch
        {
            DbAndExpression and => $"({Predicate(and.Left)} AND {Predicate(and.Right)})",
            DbComparisonExpression { ExpressionKind: DbExpressionKind.Equals } equals =>
                $"{Predicate(equals.Left)} = {Predicate(equals.Right)}",
            DbPropertyExpression property => Property(property),
            DbConstantExpression constant => Literal(constant.Value),
            _ => throw new NotSupportedException(expression.ExpressionKind.ToString())
        };

        private static string Property(DbExpression property) => $"[{((DbPropertyExpression)property).Property.Name}]";

        private static string Name(string name) => $"[{name.Substring(name.IndexOf('.') + 1)}]";

        private static string Literal(object value) => value switch
        {
            null => "NULL",
            string text => $"'{text.Replace("'", "''")}'",
            byte[] bytes => $"X'{Convert.ToHexString(bytes)}'",
            bool flag => flag ? "1" : "0",
            Guid guid => $"'{guid}'",
            IFormattable number => number.ToString(null, CultureInfo.InvariantCulture),
            _ => throw new NotSupportedException(value.GetType().Name)
        };
    }
}

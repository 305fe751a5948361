/*
 * Sets up Entity Framework migrations for PluginDbContext. The schema changes only through
 * explicit migration classes, and migration history rows are keyed by the context's full type
 * name.
 */
using System.Data.Entity.Migrations;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    using System.Data.Entity;

    internal sealed class Configuration : DbMigrationsConfiguration<PluginDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            ContextKey = typeof(PluginDbContext).FullName;
        }

        /// <summary>
        /// Nothing is inserted after migrating.
        /// </summary>
        protected override void Seed(PluginDbContext context)
        {
        }
    }
}

using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.5.1")]
    public sealed partial class MappedOrderId : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MappedOrderId));

        string IMigrationMetadata.Id
        {
            get { return "202610050626350_MappedOrderId"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}

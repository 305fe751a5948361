/*
 * Creates the Receipts table with an identity integer key, non-null ChequeTaskId and RemoteOrderId
 * Guids, a non-null IsSocial flag and an optional HmacResponse string of up to 4000 characters.
 * Down drops the whole table.
 */
using System.Data.Entity.Migrations;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    public partial class InitialCreate : DbMigration
    {
        public override void Up()
        {
            // Later migrations here change ChequeTaskId to a string and add MappedOrderId.
            CreateTable(
                "dbo.Receipts",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ChequeTaskId = c.Guid(nullable: false),
                        RemoteOrderId = c.Guid(nullable: false),
                        IsSocial = c.Boolean(nullable: false),
                        HmacResponse = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);

        }

        public override void Down()
        {
            DropTable("dbo.Receipts");
        }
    }
}

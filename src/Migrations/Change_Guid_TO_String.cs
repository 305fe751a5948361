/*
 * Changes Receipts.ChequeTaskId from a non-null Guid column to a string of up to 4000 characters.
 * Down turns it back into a non-null Guid.
 */
using System.Data.Entity.Migrations;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    public partial class Change_Guid_TO_String : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Receipts", "ChequeTaskId", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Receipts", "ChequeTaskId", c => c.Guid(nullable: false));
        }
    }
}

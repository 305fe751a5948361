/*
 * Reshapes the Receipts table that stores receipts by order. Up replaces three old columns with
 * three new ones. Down drops the new columns and adds the old ones back, so values held in dropped
 * columns are lost in either direction.
 */
using System.Data.Entity.Migrations;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    public partial class ReceiptOrderInvoiceColumns : DbMigration
    {
        /// <summary>
        /// Takes Receipts to the columns of Receipt: the order id, the invoice flag and the
        /// customer's details replace RemoteOrderId, IsSocial and HmacResponse.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.Receipts", "OrderId", c => c.Guid(nullable: false));
            AddColumn("dbo.Receipts", "Invoice", c => c.Boolean(nullable: false));
            AddColumn("dbo.Receipts", "CustomerDetailsInfo", c => c.String(maxLength: 4000));
            DropColumn("dbo.Receipts", "RemoteOrderId");
            DropColumn("dbo.Receipts", "IsSocial");
            DropColumn("dbo.Receipts", "HmacResponse");
        }

        /// <summary>
        /// Reverses Up in the opposite order. The restored columns come back without their earlier
        /// values.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.Receipts", "HmacResponse", c => c.String(maxLength: 4000));
            AddColumn("dbo.Receipts", "IsSocial", c => c.Boolean(nullable: false));
            AddColumn("dbo.Receipts", "RemoteOrderId", c => c.Guid(nullable: false));
            DropColumn("dbo.Receipts", "CustomerDetailsInfo");
            DropColumn("dbo.Receipts", "Invoice");
            DropColumn("dbo.Receipts", "OrderId");
        }
    }
}

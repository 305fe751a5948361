/*
 * Persists receipt records in the plugin's local database. Each call opens its own PluginDbContext
 * and disposes it before returning. One lock object serializes all four operations within this
 * instance, which the DI container registers as a singleton. A receipt can later be linked to a
 * newer order id, and both lookups match either the original id or the mapped id.
 */
using System;
using System.Linq;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages
{
    internal sealed class Storage : IStorage
    {
        private readonly ILog _log;
        
        /// <summary>
        /// Guards only calls made through this instance.
        /// </summary>
        private readonly object _lock;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public Storage(IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;

            _lock = new object();
        }
        
        public void SaveReceipt(Guid orderId, string? chequeTaskId, bool invoice, string? customerDetailsInfo)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log, "orderId is", orderId);
                // Creating the context sets the migration initializer and creates the database
                // file if it is absent, so the first call can take longer.
                using var context = new PluginDbContext();
                var receipt = Receipt.Create(orderId, chequeTaskId, invoice, customerDetailsInfo);
                PluginLog.DebugInfo(_log, "receipt", receipt);
                
                context.Receipts.Add(receipt);
                // No check for an existing receipt is made, so saving twice for one order stores
                // two rows.
                context.SaveChanges();
                
                PluginLog.FinishMethod(_log);
            }
        }

        public void MapPastOrderIdToCurrent(Guid orderId, Guid pastOrderId)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log, "orderId is", orderId);
                using var context = new PluginDbContext();
                // Only the first receipt stored for pastOrderId is updated. If none exists, the
                // method returns without saving or logging FinishMethod.
                var receipt = context.Receipts.FirstOrDefault(x => x.OrderId == pastOrderId);
                if (receipt == null)
                {
                    return;
                }
                
                receipt.MapPastOrderIdToCurrent(orderId);
                
                PluginLog.DebugInfo(_log, "receipt", receipt);
                // The receipt is tracked by this context, so SaveChanges writes the changed
                // MappedOrderId.
                context.SaveChanges();
                
                PluginLog.FinishMethod(_log);
            }
        }

        public Receipt? GetReceiptByOrderId(Guid orderId)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log);
                using var context = new PluginDbContext();
                // The query runs before the context is disposed, and the returned receipt is no
                // longer tracked, so later changes to it are not saved. For example, after mapping
                // order A to B, a lookup by either A or B finds the same row.
                return context.Receipts
                    .FirstOrDefault(x => x.OrderId == orderId || x.MappedOrderId == orderId);
            }
        }

        public bool IsInvoiceExistByOrderId(Guid orderId)
        {
            lock (_lock)
            {
                PluginLog.StartMethod(_log);
                using var context = new PluginDbContext();
                // True only for an invoice receipt that matches either id; a matching receipt that
                // is not an invoice yields false.
                return context.Receipts
                    .Any(x => x.Invoice && (x.OrderId == orderId || x.MappedOrderId == orderId));
            }
        }
    }
}

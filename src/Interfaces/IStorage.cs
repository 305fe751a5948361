using System;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    /// <summary>
    /// The receipts kept for later refunds, by order id.
    /// </summary>
    internal interface IStorage
    {
        void SaveReceipt(Guid orderId, string? chequeTaskId, bool invoice, string? customerDetailsInfo);
        void MapPastOrderIdToCurrent(Guid orderId, Guid pastOrderId);
        Receipt? GetReceiptByOrderId(Guid orderId);
        bool IsInvoiceExistByOrderId(Guid orderId);
    }
}

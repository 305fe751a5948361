/*
 * Declares the operations that build one fiscal document on the device: giving it an id, opening
 * it with a transaction type, and adding body text, items, references, discounts, prepayments, a
 * total and payments. The payment part and then the document are closed, and closing the document
 * returns a string. The interface also covers pay-ins, reading the cash totals and printing a
 * receipt copy.
 */
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface IFiskalProTransactionOperation
    {
        void InitializationDocumentId(string guid);
        void OpenTransaction(TransactionType transactionType);
        void AddTextToBody(string text);
        void AddItem(TransactionType transactionType, decimal sum, decimal discountSum, decimal increaseSum, string name, decimal amount, decimal vat, string measureUnit = "", string barcode = "", string goodsNumber = "", string referenceReturn = "");
        void AddReferenceInvoice(string reference);
        void AddDiscount(string text, decimal discountValue);
        void AddTotal(decimal total);
        void AddPayment(short typePayment, decimal sum, TransactionType transactionType, string namePayment, string cardReference);
        void AddPrePayment(short typePayment, decimal sum, string namePayment);
        void ClosePayment();
        void DoPayIn(string guid, decimal total, TransactionType transactionType);
        string CloseTransaction();
        TotalCashResult GetTotal();
        void PrintReceiptCopy();
    }
}

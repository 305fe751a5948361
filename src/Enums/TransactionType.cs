namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums
{
    /// <summary>
    /// The document type, sent as FTOPEN followed by its number.
    /// </summary>
    internal enum TransactionType
    {
        SalesDocument = 1,
        Return = 2,
        Invoice = 3,
        StornoInvoice = 4,
        MoneyIn = 5,
        MoneyOut = 6
    }
}

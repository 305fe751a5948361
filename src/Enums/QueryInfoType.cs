namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums
{
    /// <summary>
    /// Direct commands; each but QueryInfo is reported with the resource text of its name.
    /// </summary>
    internal enum QueryInfoType
    {
        QueryInfo,
        PrintReceiptCopy
    }
}

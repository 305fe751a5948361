namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    /// <summary>
    /// Cancellation reason codes of CancelBillModel.
    /// </summary>
    internal enum ReceiptReport
    {
    }

    /// <summary>
    /// Cancellation reason codes of CancelReceiptModel.
    /// </summary>
    internal enum ReportType
    {
    }

    /// <summary>
    /// Operation marks of the cancel models.
    /// </summary>
    internal enum OperationType
    {
    }
}

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums
{
    /// <summary>
    /// The payment index sent to the device; each name is a resource key.
    /// </summary>
    internal enum PaymentMode
    {
        Cash = 1,
        Card = 2,
        Voucher = 3
    }
}

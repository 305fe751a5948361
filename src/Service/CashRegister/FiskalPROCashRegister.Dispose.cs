/*
 * Dispose only stops the device connection through Stop.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void Dispose()
        {
            Stop();
        }
    }
}

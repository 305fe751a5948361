/*
 * Stopping closes the device connection through the FiskalPRO driver, with start and finish
 * logging.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void Stop()
        {
            _log.StartMethod();

            _fiskalPRO.Stop();

            _log.FinishMethod();
        }
    }
}

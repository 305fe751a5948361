/*
 * Customer display text tasks are accepted and do nothing; no text is sent to any display.
 */
using Resto.Front.Api.Data.Device.Tasks;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void CustomerDisplayText(CustomerDisplayTextTask task)
        {

        }
    }
}

/*
 * Returns a new, empty CashRegisterStatus for every status task without asking the device.
 */
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public CashRegisterStatus GetCashRegisterStatus(GetCashRegisterStatusTask task)
        {
            return new CashRegisterStatus();
        }
    }
}

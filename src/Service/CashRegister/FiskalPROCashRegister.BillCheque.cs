/*
 * Answers a bill task with the current register data from GetCashRegisterData; neither the task
 * nor the view manager is read, and no device document is opened here.
 */
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
	internal sealed partial class FiskalPROCashRegister
    {
        public CashRegisterResult DoBillCheque(BillTask billTask, IViewManager viewManager)
        {
            return GetCashRegisterData();
        }
    }
}

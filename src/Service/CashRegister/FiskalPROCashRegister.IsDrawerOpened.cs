/*
 * Always reports the cash drawer as closed; the device is not asked.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public bool IsDrawerOpened()
        {
            return false;
        }
    }
}

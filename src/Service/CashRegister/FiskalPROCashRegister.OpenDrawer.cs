/*
 * Opening the drawer is accepted and does nothing; neither the cashier nor the view manager is
 * used.
 */
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void OpenDrawer(IUser cashier, IViewManager viewManager) { }
    }
}

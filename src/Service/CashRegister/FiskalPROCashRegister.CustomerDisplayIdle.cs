/*
 * Customer display idle requests are accepted and do nothing; the timeout is not used.
 */
using System;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void CustomerDisplayIdle(TimeSpan timeToIdle)
        {

        }
    }
}

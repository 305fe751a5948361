/*
 * Prints an X report through the report operation, then returns the register data read after
 * printing.
 */
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public CashRegisterResult DoXReport(XReportTask task, IUser cashier, IViewManager viewManager)
        {
            PrintReport(true);
            return GetCashRegisterData();
        }
        /// <summary>
        /// True prints an X report and false a Z report; DoXReport passes true and DoZReport passes
        /// false.
        /// </summary>
        public void PrintReport(bool xReport)
        {
            if (xReport)
            {
                _fiskalProReportOperation.PrintXReportDocument();
            }
            else
            {
                _fiskalProReportOperation.PrintZReportDocument();
            }
        }

    }
}

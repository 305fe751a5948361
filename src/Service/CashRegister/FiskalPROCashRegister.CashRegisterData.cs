/*
 * Reports the register's state to the host. GetCashRegisterData turns the device's running totals
 * into the CashRegisterResult that the operations return once they finish.
 * GetCashRegisterDriverParameters declares what this driver can print and which tasks it accepts.
 * GetDeviceInfo maps the connection check to Ok or Shutdown. Totals are read fresh from the
 * transaction operation on each call, so the result reflects the device after the last completed
 * command.
 */
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using System;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {

        public CashRegisterResult GetCashRegisterData()
        {
            // Only the cash part of the device total is used here; card and other payment fields
            // are left out.
            decimal newSum = GetTotalIncomeSum();
            // Both cash fields get that amount. Counters are zero and identifiers empty. The shift
            // number is the current local time as text in the current culture, so it differs on
            // every call.
            return new CashRegisterResult(
                cashSum: newSum,
                cashIncomeSum: newSum,
                cashOperationNumber: 0,
                otp: "",
                revenue: 0,
                totalEarnings: 0,
                moneyInOutSum: 0,
                shiftNumber: DateTime.Now.ToString(),
                serialNumber: "",
                drawerId: "",
                drawerClosed: false
                );
        }

        /// <summary>
        /// Reads the device totals through the transaction operation, logs the whole
        /// TotalCashResult and returns only its cash amount.
        /// </summary>
        public decimal GetTotalIncomeSum()
        {
            _log.StartMethod();
            TotalCashResult total = _transactionOperation.GetTotal();
            _log.FinishMethod("TotalCashResult", total);
            return total.CashAmount;
        }

        public CashRegisterDriverParameters GetCashRegisterDriverParameters()
        {

            // These capabilities are fixed: no cancellation, no register status and no font sizes.
            // Bill tasks are declared supported and are answered by DoBillCheque.
            return new CashRegisterDriverParameters

            {
                CanPrintText = true,
                CanPrintBarcode = true,
                CanPrintLogo = true,
                CanPrintQRCode = true,
                CanUseFontSizes = false,
                Font0Width = 44,
                Font1Width = 42,
                Font2Width = 22,

                IsCancellationSupported = false,

                ZeroCashOnClose = false,
                IsBillTaskSupported = true,
                IsRegisterStatusSupported = false,
                SupportsPayInAfterSessionClose = false,
                PrintNonFiscalPrepayCheque = false,
                PrintDetailedChequeWithPrepay = true,
                IsCustomDuplicateCheckSupported = true
            };
        }

        public Data.Device.Results.DeviceInfo GetDeviceInfo()
        {
            // The device is asked once, and that one answer sets both State and Comment; the
            // Comment text is the enum name.
            var isWorking = _fiskalPRO.IsWorking();
            return new Data.Device.Results.DeviceInfo
            {
                State = isWorking ? Data.Device.State.Ok : Data.Device.State.Shutdown,
                Comment = isWorking ? Data.Device.State.Ok.ToString() : Data.Device.State.Shutdown.ToString(),
                Settings = _settings.DeviceSettings
            };
        }

        public QueryInfoResult GetQueryInfo()
        {
            return _queryInfoManager.GetQueryInfoResult();
        }

    }
}

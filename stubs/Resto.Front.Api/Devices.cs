// Stand-in for the host's device API: Resto.Front.Api.Devices and Resto.Front.Api.Data.Device
// with its Tasks, Results and Settings, only as far as the plug-in calls or implements them.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.Devices
{
    public interface ICashRegisterFactory
    {
        string FactoryCode { get; }
        string Description { get; }
        DeviceSettings DefaultDeviceSettings { get; }
        ICashRegister Create(Guid deviceId, CashRegisterSettings settings);
    }

    public interface ICashRegister : IDisposable
    {
        Guid DeviceId { get; }
        string DeviceName { get; }
        void Setup(DeviceSettings deviceSettings);
        void Start();
        void Stop();
        void RemoveDevice();
        DeviceInfo GetDeviceInfo();
        CashRegisterResult DoCheque(ChequeTask chequeTask, IViewManager viewManager, IOperationDataContext context, IOperationService operationService);
        CashRegisterResult DoBillCheque(BillTask billTask, IViewManager viewManager);
        CashRegisterResult DoPayIn(PayInTask task, IUser cashier, IViewManager viewManager);
        CashRegisterResult DoPayOut(PayOutTask task, IUser cashier, IViewManager viewManager);
        CashRegisterResult DoXReport(XReportTask task, IUser cashier, IViewManager viewManager);
        CashRegisterResult DoZReport(ICafeSession cafeSession, ZReportTask task, IUser cashier, IViewManager viewManager);
        CashRegisterResult DoOpenSession(OpenSessionTask task, IUser cashier, IViewManager viewManager);
        CashRegisterResult GetCashRegisterData();
        CashRegisterDriverParameters GetCashRegisterDriverParameters();
        CashRegisterStatus GetCashRegisterStatus(GetCashRegisterStatusTask task);
        DirectIoResult DirectIo(DirectIoTask task, IUser cashier, IViewManager viewManager);
        QueryInfoResult GetQueryInfo();
        bool IsDrawerOpened();
        void OpenDrawer(IUser cashier, IViewManager viewManager);
        void CustomerDisplayText(CustomerDisplayTextTask task);
        void CustomerDisplayIdle(TimeSpan timeToIdle);
    }

    /// <summary>
    /// Lets a repeated operation see the data that an earlier try of the same operation stored.
    /// </summary>
    public interface IOperationDataContext
    {
        string GetCustomData();
        void SetCustomData(string data);
    }

    public interface IChequeTaskProcessor
    {
        bool IsPrimary { get; }
        BeforeDoChequeActionResult BeforeDoChequeAction(ChequeTask chequeTask, ICashRegisterInfo device, CashRegisterChequeExtensions chequeExtensions, IViewManager viewManager);
        void AfterDoChequeAction(ChequeTask chequeTask, PostResult result, ICashRegisterInfo device, IOperationService operationService, IViewManager viewManager);
        BeforeDoChequeActionResult BeforeDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, ICashRegisterInfo device, IViewManager viewManager);
        void AfterDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, PostResult result, ICashRegisterInfo device, IOperationService operationService, IViewManager viewManager);
        void BeforeOpenSession(ICashRegisterInfo device, IUser authUser, IViewManager viewManager);
        void AfterOpenSession(ICashRegisterInfo device, PostResult result, IViewManager viewManager);
        void BeforePayIn(ICashRegisterInfo device, decimal sumToPayIn, bool isCloseSession, IUser cashier, IViewManager viewManager);
        void AfterPayIn(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager);
        void BeforePayOut(ICashRegisterInfo device, decimal availableSum, ref decimal sumToPayOut, bool isCloseSession, IUser cashier, IViewManager viewManager);
        void AfterPayOut(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager);
        void BeforeXReport(ICashRegisterInfo device, IUser authUser, IViewManager viewManager);
        void AfterXReport(ICashRegisterInfo device, PostResult result, IViewManager viewManager);
        void BeforeZReport(ICashRegisterInfo device, decimal cashRest, IUser authUser, IViewManager viewManager);
        void AfterZReport(ICashRegisterInfo device, PostResult result, IUser authUser, IViewManager viewManager);
    }
}

namespace Resto.Front.Api.Data.Device
{
    public enum State
    {
        Shutdown,
        Ok
    }

    public interface ICashRegisterInfo
    {
    }

    /// <summary>
    /// Empty in this stub, while the host's cafe session carries the session's number and times.
    /// </summary>
    public interface ICafeSession
    {
    }
}

namespace Resto.Front.Api.Data.Device.Settings
{
    public class DeviceSetting
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }

    public class DeviceStringSetting : DeviceSetting
    {
        public string Value { get; set; }
        public int MaxLength { get; set; }
    }

    public enum DeviceNumberSettingKind
    {
        Integer,
        Decimal
    }

    public class DeviceNumberSetting : DeviceSetting
    {
        public decimal? Value { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public DeviceNumberSettingKind SettingKind { get; set; }
    }

    public class DeviceCustomEnumSettingValue
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// A choice among values; the chosen one is marked IsDefault.
    /// </summary>
    public class DeviceCustomEnumSetting : DeviceSetting
    {
        public bool IsList { get; set; }
        public List<DeviceCustomEnumSettingValue> Values { get; set; }
    }

    public class DeviceSettings
    {
        public List<DeviceSetting> Settings { get; set; }
    }

    public class FiscalRegisterPaymentType
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class FiscalRegisterTaxItem
    {
        public FiscalRegisterTaxItem(string id, bool isEnabled, bool isDefault, decimal taxPercent, string name)
        {
            Id = id;
            IsEnabled = isEnabled;
            IsDefault = isDefault;
            TaxPercent = taxPercent;
            Name = name;
        }

        public string Id { get; }
        public bool IsEnabled { get; }
        public bool IsDefault { get; }
        public decimal TaxPercent { get; }
        public string Name { get; }
    }

    public class CashRegisterSettings : DeviceSettings
    {
        public string FactoryCode { get; set; }
        public string Description { get; set; }
        public string FriendlyName { get; set; }
        public DeviceNumberSetting Font0Width { get; set; }
        public DeviceCustomEnumSetting OfdProtocolVersion { get; set; }
        public List<FiscalRegisterPaymentType> FiscalRegisterPaymentTypes { get; set; }
        public List<FiscalRegisterTaxItem> FiscalRegisterTaxItems { get; set; }
    }
}

namespace Resto.Front.Api.Data.Device.Tasks
{
    public enum ChequeTransferType
    {
        ToMerchant
    }

    /// <summary>
    /// The default, None, is a cheque that is no invoice.
    /// </summary>
    public enum EInvoiceType
    {
        None,
        Recommended,
        Auto
    }

    public class MeasuringUnit
    {
        public string Name { get; set; }
    }

    public class ChequeSale
    {
        public ChequeSale() { }

        public ChequeSale(string name, string code, decimal? price, decimal? amount, string guestName, int section,
            decimal? vat, decimal? discountSum, decimal? increaseSum, decimal? sum, string taxId, ChequeTransferType transferType)
        {
            Name = name;
            Code = code;
            Price = price;
            Amount = amount;
            GuestName = guestName;
            Section = section;
            Vat = vat;
            DiscountSum = discountSum;
            IncreaseSum = increaseSum;
            Sum = sum;
            TaxId = taxId;
            TransferType = transferType;
        }

        public string Name { get; set; }
        public string Code { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public string GuestName { get; set; }
        public int Section { get; set; }
        public decimal? Vat { get; set; }
        public decimal? DiscountSum { get; set; }
        public decimal? IncreaseSum { get; set; }
        public decimal? Sum { get; set; }
        public string TaxId { get; set; }
        public ChequeTransferType TransferType { get; set; }
        public Guid ProductId { get; set; }
        public MeasuringUnit MeasuringUnit { get; set; }
        /// <summary>
        /// The product's codes, printed as their text.
        /// </summary>
        public string Codes { get; set; }
    }

    public class ChequeCardPayment
    {
        public string Name { get; set; }
        public decimal Sum { get; set; }
        public string PaymentRegisterId { get; set; }
    }

    public class ChequeTask
    {
        public Guid? Id { get; set; }
        public Guid OrderId { get; set; }
        public bool IsRefund { get; set; }
        public EInvoiceType EInvoiceType { get; set; }
        public List<ChequeSale> Sales { get; set; } = new();
        public decimal ResultSum { get; set; }
        public decimal? DiscountSum { get; set; }
        public decimal CashPayment { get; set; }
        public List<ChequeCardPayment> CardPayments { get; set; } = new();
        public decimal ConsiderationSum { get; set; }
        public decimal PrepaymentSum { get; set; }
        public Resto.Front.Api.Data.Payments.OrganizationDetailsInfo CustomerDetailsInfo { get; set; }
    }

    /// <summary>
    /// What the host knows of a cheque beside the task: a refund's past order.
    /// </summary>
    public class CashRegisterChequeExtensions
    {
        public Guid? PastOrderId { get; set; }
    }

    public class PayInTask
    {
        public Guid? Id { get; set; }
        public decimal Sum { get; set; }
    }

    public class PayOutTask
    {
        public Guid? Id { get; set; }
        public decimal Sum { get; set; }
    }

    public class DirectIoTask
    {
        public string CommandCode { get; set; }
    }

    /// <summary>
    /// These task classes are empty in this stub, while the host's tasks carry the data of each
    /// operation, so a register here gets nothing from them.
    /// </summary>
    public class BillTask { }
    public class XReportTask { }
    public class ZReportTask { }
    public class OpenSessionTask { }
    public class GetCashRegisterStatusTask { }
    public class CustomerDisplayTextTask { }
    public class Ffd11CorrectionTask { }
}

namespace Resto.Front.Api.Data.Device.Results
{
    public class CashRegisterResult
    {
        public CashRegisterResult(decimal? cashSum, decimal? cashIncomeSum, int? cashOperationNumber, string otp,
            decimal? revenue, decimal? totalEarnings, decimal? moneyInOutSum, string shiftNumber, string serialNumber,
            string drawerId, bool drawerClosed)
        {
            CashSum = cashSum;
            CashIncomeSum = cashIncomeSum;
            CashOperationNumber = cashOperationNumber;
            Otp = otp;
            Revenue = revenue;
            TotalEarnings = totalEarnings;
            MoneyInOutSum = moneyInOutSum;
            ShiftNumber = shiftNumber;
            SerialNumber = serialNumber;
            DrawerId = drawerId;
            DrawerClosed = drawerClosed;
        }

        public decimal? CashSum { get; }
        public decimal? CashIncomeSum { get; }
        public int? CashOperationNumber { get; }
        public string Otp { get; }
        public decimal? Revenue { get; }
        public decimal? TotalEarnings { get; }
        public decimal? MoneyInOutSum { get; }
        public string ShiftNumber { get; }
        public string SerialNumber { get; }
        public string DrawerId { get; }
        public bool DrawerClosed { get; }
    }

    public class CashRegisterDriverParameters
    {
        public bool CanPrintText { get; set; }
        public bool CanPrintBarcode { get; set; }
        public bool CanPrintLogo { get; set; }
        public bool CanPrintQRCode { get; set; }
        public bool CanUseFontSizes { get; set; }
        public int Font0Width { get; set; }
        public int Font1Width { get; set; }
        public int Font2Width { get; set; }
        public bool IsCancellationSupported { get; set; }
        public bool ZeroCashOnClose { get; set; }
        public bool IsBillTaskSupported { get; set; }
        public bool IsRegisterStatusSupported { get; set; }
        public bool SupportsPayInAfterSessionClose { get; set; }
        public bool PrintNonFiscalPrepayCheque { get; set; }
        public bool PrintDetailedChequeWithPrepay { get; set; }
        public bool IsCustomDuplicateCheckSupported { get; set; }
    }

    /// <summary>
    /// Empty in this stub, while the host's status reports the register's session state.
    /// </summary>
    public class CashRegisterStatus
    {
    }

    public class DeviceInfo
    {
        public State State { get; set; }
        public string Comment { get; set; }
        public DeviceSettings Settings { get; set; }
    }

    public class SupportedCommand
    {
        public SupportedCommand(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; }
        public string Name { get; }
    }

    public class QueryInfoResult
    {
        public List<SupportedCommand> SupportedCommands { get; set; }
    }

    public class DirectIoResult
    {
        public DirectIoResult(string document, Dictionary<string, string> values)
        {
            Document = document;
            Values = values;
        }

        public string Document { get; }
        public Dictionary<string, string> Values { get; }
    }

    /// <summary>
    /// Empty in this stub, while the host's result can carry lines to print before and after the
    /// cheque.
    /// </summary>
    public class BeforeDoChequeActionResult
    {
    }

    /// <summary>
    /// Empty in this stub, while the host's post result reports whether the operation succeeded and
    /// its message.
    /// </summary>
    public class PostResult
    {
    }
}

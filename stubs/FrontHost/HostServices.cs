// Stand-in for the front terminal's services that it hands to a plug-in through PluginContext:
// the log, the operation service, the integration service (a data folder) and the notification
// service (culture changes); PluginHost loads the plug-in as the terminal does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reflection;
using System.Text;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Devices;

namespace FrontHost
{
    public sealed class HostLog : ILog
    {
        public void Info(string message) => Console.WriteLine($"INFO  {message}");
        public void Warn(string message) => Console.WriteLine($"WARN  {message}");
        public void Error(string message) => Console.WriteLine($"ERROR {message}");
    }

    public sealed record TerminalSettings(CultureInfo Culture, CultureInfo UICulture) : IHostTerminalSettings;

    public sealed class HostOperationService : IOperationService
    {
        public List<ICashRegisterFactory> CashRegisterFactories { get; } = new();
        public List<IChequeTaskProcessor> ChequeTaskProcessors { get; } = new();
        public List<string> Notifications { get; } = new();
        public List<string> Errors { get; } = new();
        public Dictionary<Guid, HostOrder> Orders { get; } = new();
        public Dictionary<Guid, HostProduct> Products { get; } = new();
        public TerminalSettings TerminalSettings { get; set; } = new(CultureInfo.InvariantCulture, CultureInfo.InvariantCulture);

        /// <summary>
        /// Messages are only recorded and written to the console here, whereas the terminal shows
        /// them to the cashier.
        /// </summary>
        public void AddNotificationMessage(string message, string title)
        {
            Notifications.Add(message);
            Console.WriteLine($"NOTIFICATION [{title}] {message}");
        }

        public void AddErrorMessage(string message, string title)
        {
            Errors.Add(message);
            Console.WriteLine($"ERROR MESSAGE [{title}] {message}");
        }

        public IDisposable RegisterCashRegisterFactory(ICashRegisterFactory factory) => Register(CashRegisterFactories, factory);

        public IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor processor) => Register(ChequeTaskProcessors, processor);

        private static IDisposable Register<T>(List<T> registered, T item)
        {
            registered.Add(item);
            return Disposable.Create(() => registered.Remove(item));
        }

        public IHostTerminalSettings GetHostTerminalSettings() => TerminalSettings;

        public IOrder TryGetOrderById(Guid orderId) => Orders.GetValueOrDefault(orderId);

        public IProduct TryGetProductById(Guid productId) => Products.GetValueOrDefault(productId);
    }

    public sealed class HostIntegrationService : IPluginIntegrationService
    {
        private readonly string _dataFolder;

        public HostIntegrationService(string dataFolder) => _dataFolder = dataFolder;

        public string GetDataStorageDirectoryPath() => _dataFolder;
    }

    public sealed class HostNotificationService : INotificationService
    {
        private readonly Subject<(CultureInfo Culture, CultureInfo UICulture)> _cultureChanged = new();

        public IObservable<(CultureInfo Culture, CultureInfo UICulture)> CurrentCultureChanged => _cultureChanged;

        public void ChangeCulture(CultureInfo culture, CultureInfo uiCulture) => _cultureChanged.OnNext((culture, uiCulture));
    }

    /// <summary>
    /// An order as the terminal knows it: only its prepayments matter to the plug-in.
    /// </summary>
    public sealed class HostOrder : IOrder
    {
        public Guid Id { get; set; }
        public List<HostPrepayment> Prepayments { get; set; } = new();
        /// <summary>
        /// The order's payments here are only the listed prepayments, whereas a terminal order
        /// lists all its payments, prepaid or not.
        /// </summary>
        IReadOnlyList<IPaymentItem> IOrder.Payments => Prepayments;
    }

    public sealed class HostPrepayment : IPaymentItem, IPaymentType
    {
        public PaymentTypeKind Kind { get; set; }
        public decimal Sum { get; set; }
        public bool IsPrepay => true;
        IPaymentType IPaymentItem.Type => this;
    }

    public sealed class HostProduct : IProduct
    {
        public Guid Id { get; set; }
        public List<string> Barcodes { get; set; } = new();
        public IReadOnlyList<IBarcodeContainer> BarcodeContainers => Barcodes.Select(b => new Barcode(b)).ToList();
    }

    public sealed record Barcode(string Value) : IBarcodeContainer
    {
        string IBarcodeContainer.Barcode => Value;
    }

    /// <summary>
    /// Hands the services into PluginContext and creates the plug-in class from its assembly.
    /// </summary>
    public sealed class PluginHost
    {
        public const string PluginAssemblyName = "Resto.Front.Api.FiskalPROCashRegisterPlugin";

        public HostOperationService Operations { get; } = new();
        public HostNotificationService Notifications { get; } = new();
        public bool ShutdownRequested { get; private set; }

        public PluginHost(string dataFolder, INotificationService notifications = null)
        {
            // The terminal's platform has code page 1250 built in; .NET needs the provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            PluginContext.Initialize(new HostLog(), Operations, new HostIntegrationService(dataFolder),
                notifications ?? Notifications, () => ShutdownRequested = true);
        }

        /// <summary>
        /// The terminal asks its cheque-task processors before and after the register prints.
        /// </summary>
        public CashRegisterResult DoCheque(ICashRegister register, ChequeTask cheque, Guid? pastOrderId, IOperationDataContext context)
        {
            var extensions = new CashRegisterChequeExtensions { PastOrderId = pastOrderId };
            foreach (var processor in Operations.ChequeTaskProcessors)
                processor.BeforeDoChequeAction(cheque, null, extensions, null);
            var result = register.DoCheque(cheque, null, context, Operations);
            foreach (var processor in Operations.ChequeTaskProcessors)
                processor.AfterDoChequeAction(cheque, new PostResult(), null, Operations, null);
            return result;
        }

        public IFrontPlugin LoadPlugin()
        {
            var pluginType = Assembly.Load(PluginAssemblyName).GetExportedTypes()
                .Single(type => typeof(IFrontPlugin).IsAssignableFrom(type));
            return (IFrontPlugin)Activator.CreateInstance(pluginType);
        }
    }

    /// <summary>
    /// The terminal's record of one operation's tries.
    /// </summary>
    public sealed class OperationDataContext : IOperationDataContext
    {
        private string _customData;

        public string GetCustomData() => _customData;

        public void SetCustomData(string data) => _customData = data;
    }

    /// <summary>
    /// What the cashier changes in a register's settings; the rest stays as it was.
    /// </summary>
    public sealed class SettingsChange
    {
        public string Connection { get; set; }
        public string IpAddress { get; set; }
        public int? Port { get; set; }
        public string ComPort { get; set; }
        public string IntegratorId { get; set; }

        public CashRegisterSettings ApplyTo(CashRegisterSettings settings) => new()
        {
            FactoryCode = settings.FactoryCode,
            Description = settings.Description,
            FriendlyName = settings.FriendlyName,
            Font0Width = settings.Font0Width,
            OfdProtocolVersion = settings.OfdProtocolVersion,
            FiscalRegisterPaymentTypes = settings.FiscalRegisterPaymentTypes,
            FiscalRegisterTaxItems = settings.FiscalRegisterTaxItems,
            Settings = settings.Settings.Select(Change).ToList()
        };

        private DeviceSetting Change(DeviceSetting setting) => setting switch
        {
            DeviceCustomEnumSetting choice when choice.Name == "DeviceConnectionChoiceSetting" && Connection != null => Choose(choice, Connection),
            DeviceCustomEnumSetting choice when choice.Name == "ListComPortSetting" && ComPort != null => Choose(choice, ComPort),
            DeviceStringSetting text when text.Name == "IpAddressSetting" && IpAddress != null => Text(text, IpAddress),
            DeviceStringSetting text when text.Name == "IntegratorIDSetting" && IntegratorId != null => Text(text, IntegratorId),
            DeviceNumberSetting number when number.Name == "IpPortSettings" && Port != null => new DeviceNumberSetting
            {
                Name = number.Name, Label = number.Label, MinValue = number.MinValue, MaxValue = number.MaxValue,
                SettingKind = number.SettingKind, Value = Port
            },
            _ => setting
        };

        private static DeviceCustomEnumSetting Choose(DeviceCustomEnumSetting setting, string label) => new()
        {
            Name = setting.Name, Label = setting.Label, IsList = setting.IsList,
            Values = setting.Values.Select(v => new DeviceCustomEnumSettingValue { Name = v.Name, Label = v.Label, IsDefault = v.Label == label }).ToList()
        };

        private static DeviceStringSetting Text(DeviceStringSetting setting, string value) => new()
        {
            Name = setting.Name, Label = setting.Label, MaxLength = setting.MaxLength, Value = value
        };
    }
}

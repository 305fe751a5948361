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

        public IFrontPlugin LoadPlugin()
        {
            var pluginType = Assembly.Load(PluginAssemblyName).GetExportedTypes()
                .Single(type => typeof(IFrontPlugin).IsAssignableFrom(type));
            return (IFrontPlugin)Activator.CreateInstance(pluginType);
        }
    }
}

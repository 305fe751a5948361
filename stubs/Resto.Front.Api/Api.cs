// Stand-in for the host's plug-in API, namespace Resto.Front.Api: only the types and members the
// plug-in calls or implements. The host (stubs/FrontHost here) hands its services in through
// PluginContext.Initialize.
using System;
using System.Globalization;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Devices;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        private static Action _shutdown;

        public static ILog Log { get; private set; }
        public static IOperationService Operations { get; private set; }
        public static IPluginIntegrationService Integration { get; private set; }
        public static INotificationService Notifications { get; private set; }

        /// <summary>
        /// Called by the host before it creates the plug-in class.
        /// </summary>
        public static void Initialize(ILog log, IOperationService operations, IPluginIntegrationService integration,
            INotificationService notifications, Action shutdown)
        {
            Log = log;
            Operations = operations;
            Integration = integration;
            Notifications = notifications;
            _shutdown = shutdown;
        }

        /// <summary>
        /// Asks the host to unload the plug-in.
        /// </summary>
        public static void Shutdown() => _shutdown?.Invoke();
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }

    public interface IHostTerminalSettings
    {
        CultureInfo Culture { get; }
        CultureInfo UICulture { get; }
    }

    public interface IOperationService
    {
        void AddNotificationMessage(string message, string title);
        void AddErrorMessage(string message, string title);
        IDisposable RegisterCashRegisterFactory(ICashRegisterFactory factory);
        IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor processor);
        IHostTerminalSettings GetHostTerminalSettings();
        IOrder TryGetOrderById(Guid orderId);
        IProduct TryGetProductById(Guid productId);
    }

    public interface IPluginIntegrationService
    {
        string GetDataStorageDirectoryPath();
    }

    public interface INotificationService
    {
        /// <summary>
        /// The new culture and UI culture; both null when the terminal's own settings apply.
        /// </summary>
        IObservable<(CultureInfo Culture, CultureInfo UICulture)> CurrentCultureChanged { get; }
    }
}

namespace Resto.Front.Api.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId) => ModuleId = moduleId;

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Exceptions
{
    public class PluginSettingsException : Exception
    {
        public PluginSettingsException(string message) : base(message) { }
    }

    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message) { }
    }

    public class DeviceNotStartedException : DeviceException
    {
        public DeviceNotStartedException(string message) : base(message) { }
    }

    public class PaymentActionFailedException : Exception
    {
        public PaymentActionFailedException(string message, bool canRetry) : base(message) => CanRetry = canRetry;

        public bool CanRetry { get; }
    }
}

namespace Resto.Front.Api.UI
{
    /// <summary>
    /// Empty in this stub, while the host's view manager offers the dialogs and pop-ups a plug-in
    /// can show, so nothing here can ask the cashier anything.
    /// </summary>
    public interface IViewManager
    {
    }
}

namespace Resto.Front.Api.Data.Security
{
    /// <summary>
    /// Empty in this stub, while the host's user carries the user's identity and name.
    /// </summary>
    public interface IUser
    {
    }
}

namespace Resto.Front.Api.Data.Assortment
{
    public interface IProduct
    {
        System.Collections.Generic.IReadOnlyList<IBarcodeContainer> BarcodeContainers { get; }
    }

    public interface IBarcodeContainer
    {
        string Barcode { get; }
    }
}

namespace Resto.Front.Api.Data.Payments
{
    public enum PaymentTypeKind
    {
        Cash = 1,
        Card = 2
    }

    public interface IPaymentType
    {
        PaymentTypeKind Kind { get; }
    }

    public interface IPaymentItem
    {
        IPaymentType Type { get; }
        decimal Sum { get; }
        bool IsPrepay { get; }
    }

    /// <summary>
    /// The customer's details for an invoice.
    /// </summary>
    public class OrganizationDetailsInfo
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        System.Collections.Generic.IReadOnlyList<Resto.Front.Api.Data.Payments.IPaymentItem> Payments { get; }
    }
}

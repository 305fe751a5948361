/*
 * Gathers the plug-in's log, operation, integration and notification services behind one
 * interface.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface IPluginContextWrapper
    {
        ILog Log { get; }
        IOperationService OperationService { get; }
        IPluginIntegrationService PluginIntegrationService { get; }
        INotificationService NotificationService { get; }
    }
}

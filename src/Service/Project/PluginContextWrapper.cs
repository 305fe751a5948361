/*
 * Exposes the static PluginContext services through an injectable interface. The members are
 * virtual and read PluginContext on each access instead of caching it.
 */
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project
{
    internal class PluginContextWrapper : IPluginContextWrapper
    {
        /// <summary>
        /// <see cref="PluginContext.Log"/>
        /// </summary>
        public virtual ILog Log => PluginContext.Log;

        /// <summary>
        /// <see cref="PluginContext.Operations"/>
        /// </summary>
        public virtual IOperationService OperationService => PluginContext.Operations;

        /// <summary>
        /// <see cref="PluginContext.Integration"/>
        /// </summary>
        public virtual IPluginIntegrationService PluginIntegrationService => PluginContext.Integration;
        
        /// <summary>
        /// Subscription uses this pass-through for culture-change events.
        /// </summary>
        public virtual INotificationService NotificationService => PluginContext.Notifications;
    }
}

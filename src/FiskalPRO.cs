/*
 * The plugin's entry point installs a shared synchronization context on the constructing thread,
 * builds and starts the dependency-injection host, checks the license, then reports success or
 * failure to the terminal user and to the log. The host is kept in a composite disposable so that
 * disposing the plugin tears it down. Any exception during start-up, including a failed license
 * check, shows an error message and asks the plugin to shut down instead of propagating out of the
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Threading;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Validators;

// ReSharper disable once CheckNamespace
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin
{
    [PluginLicenseModuleId(21093701)]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class FiskalPRO : IFrontPlugin
    {
        private readonly CompositeDisposable _subscriptions = new();
        
        /// <summary>
        /// One static instance, internal so other plugin code can reach the same context.
        /// </summary>
        internal static readonly SynchronizationContext _mainSynchronizationContext = new();

        public FiskalPRO()
        {
            PluginLog.StartMethod(PluginContext.Log);
            try
            {
                // Installed before the host is built, so work started on this thread while the
                // host starts sees this context.
                SynchronizationContext.SetSynchronizationContext(_mainSynchronizationContext);
                
                var diContainer = new Service.Project.Infrastructure.DIContainer();
                // Added right after creation so that disposing the plugin also disposes the host
                // and its singletons.
                _subscriptions.Add(diContainer);

                if (!LicenseValidator.IsLicenseValid())
                {
                    // Caught below, so a failed license check takes the same error-message and
                    // shutdown path as any other start-up failure.
                    throw new PluginSettingsException(Language.DeveloperLicenseIsNotSupported);
                }
                
                #region Добавление MessageBox

                PluginContext.Operations.AddNotificationMessage(
                    Language.PluginStartedSuccessfully + " " + GlobalConst.NamePlugin,
                    GlobalConst.NamePlugin);
                PluginLog.DebugInfo(PluginContext.Log, "Plugin " + GlobalConst.NamePlugin + " started successfully");

                #endregion
            }
            catch (Exception e)
            {
                PluginContext.Operations.AddErrorMessage(
                    Language.PluginFailedToStart + " " + GlobalConst.NamePlugin,
                    GlobalConst.NamePlugin);
                PluginLog.DebugError(PluginContext.Log, "Plugin not started", e);
                // Shutdown is requested instead of rethrowing, so the constructor itself completes
                // normally.
                PluginContext.Shutdown();
            }
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}

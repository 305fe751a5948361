/*
 * Hosted service that connects the plugin to the terminal. On start it registers the cheque task
 * processor and the cash register factory with the operation service and subscribes to
 * culture-change notifications, keeping every returned handle in one composite disposable.
 * Stopping or disposing the service disposes that composite, which undoes all three registrations.
 * A culture change is applied to the process-wide defaults and to the current thread, and a
 * missing culture is filled in from the host terminal's settings.
 */
using System;
using System.Globalization;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Resto.Front.Api.Devices;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Infrastructure
{
    internal sealed class Subscription : IHostedService, IAsyncDisposable
    {
        private readonly IChequeTaskProcessor _chequeTaskProcessor;
        /// <summary>
        /// Once disposed, a CompositeDisposable immediately disposes anything added to it later, so
        /// registrations made after Unsubscribe would not stay active.
        /// </summary>
        private readonly CompositeDisposable _subscriptions;
        private readonly IPluginContextWrapper _pluginContext;
        private readonly ICashRegisterFactory _cashRegisterFactory;

        public ValueTask DisposeAsync()
        {
            Unsubscribe();
            // The default ValueTask is already completed, so callers have nothing to await.
            return default;
        }
        
        public Subscription(
            IPluginContextWrapper pluginContext,
            ICashRegisterFactory cashRegisterFactory,
            IChequeTaskProcessor chequeTaskProcessor)
        {
            _chequeTaskProcessor = chequeTaskProcessor;
            _subscriptions = new CompositeDisposable();
            _pluginContext = pluginContext;
            _cashRegisterFactory = cashRegisterFactory;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            Subscribe();
            return Task.CompletedTask;
        } 
        
        public Task StopAsync(CancellationToken cancellationToken)
        {
            // StopAsync and DisposeAsync may both run; disposing the CompositeDisposable a second
            // time does nothing.
            Unsubscribe();
            return Task.CompletedTask;
        } 
        
        private void Subscribe()
        {
            _subscriptions.Add(_pluginContext.OperationService.RegisterChequeTaskProcessor(_chequeTaskProcessor));
            _subscriptions.Add(_pluginContext.OperationService.RegisterCashRegisterFactory(_cashRegisterFactory));

            _subscriptions.Add(_pluginContext.NotificationService.CurrentCultureChanged.Subscribe(cultures =>
            {
                // Item1 is passed as the formatting culture and Item2 as the UI culture, matching
                // InitLocalization's parameter order.
                InitLocalization(cultures.Item1, cultures.Item2);
            }));
        }

        private void Unsubscribe()
        {
            _subscriptions.Dispose();
        }
        
        /// <summary>
        /// A culture that is null is taken from the terminal's own settings instead.
        /// </summary>
        private void InitLocalization(CultureInfo? culture = null, CultureInfo? uiCulture = null)
        {
            // Settings are read once and fill only the missing value; for example, a pair of
            // (ru-RU, null) keeps ru-RU and takes only the UI culture from the settings.
            if (culture == null || uiCulture == null)
            {
                var hostTerminalSettings = _pluginContext.OperationService.GetHostTerminalSettings();
                culture ??= hostTerminalSettings.Culture;
                uiCulture ??= hostTerminalSettings.UICulture;
            }

            // The process-wide defaults cover other threads; the current thread is set explicitly
            // below.
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = culture;

            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}

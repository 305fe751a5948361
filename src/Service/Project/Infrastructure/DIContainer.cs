/*
 * Builds a generic host whose service collection registers the plugin's components as singletons
 * plus one hosted service, and starts it in the constructor. Starting the host runs the hosted
 * Subscription's StartAsync, which is where the plugin hooks into the terminal API. The
 * dependencies of that service are resolved at that point, and the rest are resolved on first
 * request. Dispose disposes the host and swallows any exception, so plugin teardown cannot fail
 * here.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Resto.Front.Api.Devices;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegisterFactories;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.ChequeTaskProcessors;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Validators;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.ApiFiskalPRO;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Infrastructure
{
    internal class DIContainer : IDisposable
    {
        internal IHost ServiceHost { get; private set; }

        internal DIContainer()
        {
            var host = Host.CreateDefaultBuilder();
            host.ConfigureServices(RegisterServices);
            // Build creates the service provider; singletons are created on first request, for
            // example when the hosted service's constructor dependencies are resolved during
            // Start.
            ServiceHost = host.Build();
            // The synchronous Start blocks the constructor until the hosted service has started.
            ServiceHost.Start();
        }

        private static void RegisterServices(HostBuilderContext context, IServiceCollection services)
        {
            // ApiFiskalPRO
            services.AddSingleton<IFiskalProTransactionOperation, FiskalProTransactionOperation>();
            services.AddSingleton<IFiscalPROCashRegisterSettings, FiscalPROCashRegisterSettings>();
            services.AddSingleton<IFiskalProReportOperation, FiskalProReportOperation>();
            services.AddSingleton<IFiskalProCheckOperation, FiskalProCheckOperation>();

            services.AddSingleton<IPluginContextWrapper, PluginContextWrapper>();
            services.AddSingleton<IChequeTaskProcessor, ChequeTaskProcessor>();
            services.AddSingleton<ICashRegisterFactory, CashRegisterFactory>();
            // Every registration is a singleton, so each consumer of an interface shares one
            // instance for the host's lifetime.
            services.AddSingleton<ICashRegister, FiskalPROCashRegister>();

            services.AddSingleton<IQueryInfoManager, QueryInfoManager>();
            services.AddSingleton<ISaleValidator, SaleValidator>();

            services.AddSingleton<IFiskalPRO, FiskalProBase>();

            services.AddSingleton<IStorage, Storage>();
            
            // The only hosted service; the host calls its StartAsync when started and its
            // StopAsync when stopped.
            services.AddHostedService<Subscription>();
        }

        public void Dispose()
        {
            try
            {
                // Exceptions from any disposed service are swallowed, so plugin disposal continues
                // past them.
                ServiceHost.Dispose();
            }
            catch (Exception)
            {
                // Ничего обрабатывать не нужно, диспоузим что есть
            }
        }
    }
}

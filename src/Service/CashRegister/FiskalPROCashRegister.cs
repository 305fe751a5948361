/*
 * Holds the device identity and the services that the partial parts of this cash register use.
 * Instances come from CreateNew, which calls the private constructor. The constructor resolves
 * each service from the given provider and takes the logger from the plugin context.
 */
using Microsoft.Extensions.DependencyInjection;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Devices;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.UI;
using System;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister : ICashRegister
    {
        /// <summary>
        /// Set once in the constructor from the id given to CreateNew.
        /// </summary>
        public Guid DeviceId { get; private set; }
        public string DeviceName { get; private set; }

        #region Readonly field name 
        /// <summary>
        /// Drives the open fiscal transaction: document id, lines, total, payments, closing, and
        /// the device totals read back afterwards.
        /// </summary>
        private readonly IFiskalProTransactionOperation _transactionOperation;
        private readonly IFiskalProReportOperation _fiskalProReportOperation;
        private readonly IFiskalProCheckOperation _fiskalProCheckOperation;
        private readonly IFiscalPROCashRegisterSettings _settings;
        private readonly IPluginContextWrapper _pluginContext;
        private readonly IQueryInfoManager _queryInfoManager;
        private readonly ISaleValidator _saleValidator;
        /// <summary>
        /// Keeps receipts per order, so a refund can find the original document id and whether an
        /// invoice exists.
        /// </summary>
        private readonly IStorage _storage;
        /// <summary>
        /// The low-level device connection, used by Start, Stop and the working check in
        /// GetDeviceInfo.
        /// </summary>
        private readonly IFiskalPRO _fiskalPRO;
        private readonly ILog _log;
        #endregion

        #region ctor

        /// <summary>
        /// GetRequiredService throws InvalidOperationException when a service is not registered, so
        /// a missing registration stops construction.
        /// </summary>
        private FiskalPROCashRegister(Guid deviceId, CashRegisterSettings cashRegisterSettings, IServiceProvider serviceProvider)
        {
            _transactionOperation = serviceProvider.GetRequiredService<IFiskalProTransactionOperation>();
            _fiskalProReportOperation = serviceProvider.GetRequiredService<IFiskalProReportOperation>();
            _fiskalProCheckOperation = serviceProvider.GetRequiredService<IFiskalProCheckOperation>();
            _settings = serviceProvider.GetRequiredService<IFiscalPROCashRegisterSettings>();
            _pluginContext = serviceProvider.GetRequiredService<IPluginContextWrapper>();
            _queryInfoManager = serviceProvider.GetRequiredService<IQueryInfoManager>();
            _saleValidator = serviceProvider.GetRequiredService<ISaleValidator>();
            _fiskalPRO = serviceProvider.GetRequiredService<IFiskalPRO>();
            _storage = serviceProvider.GetRequiredService<IStorage>();
            DeviceName = cashRegisterSettings.FriendlyName;
            // The logger comes from the plugin context, so _pluginContext must be resolved before
            // this line.
            _log = _pluginContext.Log;
            DeviceId = deviceId;
        }

        internal static ICashRegister CreateNew(Guid deviceId, CashRegisterSettings settings, IServiceProvider serviceProvider)
        {
            return new FiskalPROCashRegister(deviceId, settings, serviceProvider);
        }
        #endregion
    }
}

/*
 * Factory through which the host creates this plugin's cash registers. It reports the plugin name
 * as both code and description, and takes its default settings from the shared settings object at
 * construction. On each Create it writes the device id and settings into that shared object before
 * building the register.
 */
using System;
using JetBrains.Annotations;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Devices;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegisterFactories;

[UsedImplicitly]
internal sealed class CashRegisterFactory : ICashRegisterFactory
{
    private readonly IFiscalPROCashRegisterSettings _cashRegisterSettings;
    
    private readonly string _cashRegisterName;
    
    private readonly IServiceProvider _serviceProvider;

    public CashRegisterFactory(IServiceProvider serviceProvider, IFiscalPROCashRegisterSettings cashRegisterSettings)
    {
        _cashRegisterSettings = cashRegisterSettings;
        DefaultDeviceSettings = _cashRegisterSettings.GetDefaultDeviceSettings();
        _cashRegisterName = GlobalConst.NamePlugin;
        _serviceProvider = serviceProvider;
    }

    public string FactoryCode => _cashRegisterName;

    public string Description => _cashRegisterName;

    public DeviceSettings DefaultDeviceSettings { get; private set; }

    public ICashRegister Create(Guid deviceId, CashRegisterSettings settings)
    {
        // A single settings instance is shared, so it holds the id and settings of the most recent
        // Create, and a later call for another device overwrites both.
        _cashRegisterSettings.UpdateDeviceId(deviceId);
        
        _cashRegisterSettings.Update(settings);
        
        return FiskalPROCashRegister.CreateNew(deviceId, settings, _serviceProvider);
    }
}

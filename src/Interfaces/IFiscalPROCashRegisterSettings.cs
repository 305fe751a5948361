/*
 * Exposes the register's settings both whole and as typed entries for the connection choice, IP
 * address, port, COM port and integrator id. It also builds the default settings and accepts
 * replacement settings or a new device id.
 */
using System;
using Resto.Front.Api.Data.Device.Settings;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    /// <summary>
    /// The register's current settings, with typed access to the plug-in's own.
    /// </summary>
    internal interface IFiscalPROCashRegisterSettings
    {
        DeviceSettings DeviceSettings { get; }
        DeviceCustomEnumSetting DeviceConnectionChoiceSetting { get; }
        DeviceStringSetting IpAddressSetting { get; }
        DeviceNumberSetting IpPortSettings { get; }
        DeviceCustomEnumSetting ListComPortSetting { get; }
        DeviceStringSetting IntegratorIDSetting { get; }
        CashRegisterSettings GetDefaultDeviceSettings();
        void Update(DeviceSettings settings);
        void UpdateDeviceId(Guid newDeviceId);
    }
}

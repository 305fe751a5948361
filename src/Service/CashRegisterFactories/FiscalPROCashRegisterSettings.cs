/*
 * Holds the fiscal register's device settings and supplies the defaults the host offers for a new
 * device. Defaults are assembled from this class's public static setting fields via reflection,
 * plus a font width, an OFD choice, payment types and a tax table. The instance setting properties
 * look up a setting by name in the current DeviceSettings. DeviceSettings starts as the defaults
 * and is replaced through Update, while UpdateDeviceId stores the device id separately.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegisterFactories;

internal sealed class FiscalPROCashRegisterSettings : IFiscalPROCashRegisterSettings
{
    /// <summary>
    /// Exclusive upper bound of the COM port loop, which yields COM1 through COM50.
    /// </summary>
    private const int MaxCom = 51;

    internal const string RS232 = nameof(RS232);

    private readonly ILog _log;
    
    #region Publics
    
    public DeviceSettings DeviceSettings { get; private set; }

    public Guid DeviceId { get; private set; } = new();

    #endregion

    #region Implementation IFiscalRegisterSerialSettings
    
    /// <summary>
    /// Each property returns the setting whose Name equals the property's own name. This matches
    /// because every static default below uses nameof of the corresponding property as its Name. A
    /// property yields null if the current settings lack that entry.
    /// </summary>
    public DeviceCustomEnumSetting DeviceConnectionChoiceSetting => GetSetting<DeviceCustomEnumSetting>(
        nameof(DeviceConnectionChoiceSetting));

    public DeviceStringSetting IpAddressSetting => GetSetting<DeviceStringSetting>(nameof(IpAddressSetting));

    public DeviceNumberSetting IpPortSettings => GetSetting<DeviceNumberSetting>(nameof(IpPortSettings));

    public DeviceCustomEnumSetting ListComPortSetting => GetSetting<DeviceCustomEnumSetting>(
        nameof(ListComPortSetting));

    /// <summary>
    /// Name holds the bare port number and Label the COM-prefixed text, for example Name "3" and
    /// Label "COM3". Only the first entry, COM1, is marked as the default.
    /// </summary>
    private static List<DeviceCustomEnumSettingValue> GetComPorts()
    {
        var comPortSettingValues = new List<DeviceCustomEnumSettingValue>();

        for (var comPort = 1; comPort < MaxCom; comPort++)
        {
            comPortSettingValues.Add(new DeviceCustomEnumSettingValue
            {
                IsDefault = false,
                Label = $"COM{comPort}",
                Name = $"{comPort}"
            });
        }

        comPortSettingValues[0].IsDefault = true;

        return comPortSettingValues;
    }

    #endregion

    #region Implementation IFiscalRegisterDeviceSettings

    public DeviceStringSetting IntegratorIDSetting => GetSetting<DeviceStringSetting>(nameof(IntegratorIDSetting));

    #endregion

    #region Implementation ICashRegisterConfiguration

    public CashRegisterSettings GetDefaultDeviceSettings()
    {
        // The row width defaults to 42 symbols and is limited to 10 to 100.
        const int letterWidth = 42;

        const int letterWidthMax = 100;

        const int letterWidthMin = 10;

        // Settings gathers every public static field of this class, which are exactly the five
        // Default* setting fields. RS232, MaxCom and the port constants are not public, so they
        // are excluded.
        var deviceSettings = new CashRegisterSettings
        {
            FactoryCode = GlobalConst.NamePlugin,
            Description = GlobalConst.NamePlugin,
            FriendlyName = GlobalConst.NamePlugin,
            Settings = typeof(FiscalPROCashRegisterSettings).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(info => (DeviceSetting)info.GetValue(null)).ToList(),
            
            Font0Width = new DeviceNumberSetting
            {
                Name = nameof(CashRegisterSettings.Font0Width),
                Value = letterWidth,
                Label = "SymbolsPerRowString",
                MaxValue = letterWidthMax,
                MinValue = letterWidthMin,
                SettingKind = DeviceNumberSettingKind.Integer
            },
            
            OfdProtocolVersion = new DeviceCustomEnumSetting
            {
                Name = nameof(CashRegisterSettings.OfdProtocolVersion),
                Label = "OfdString",
                Values = new List<DeviceCustomEnumSettingValue>
                {
                    new()
                    {
                        Name = "",
                        IsDefault = true,
                        Label = "OfdString"
                    }
                }
            },
            
            FiscalRegisterPaymentTypes = GetPaymentTypes(),
            
            FiscalRegisterTaxItems = GetTaxes()
        };

        return deviceSettings;
    }

    /// <summary>
    /// One entry per PaymentMode name. Id is the enum's numeric value as a string. Name is the
    /// Language resource whose key equals the enum name, looked up in the current UI culture, and
    /// is null when no such key exists.
    /// </summary>
    private List<FiscalRegisterPaymentType> GetPaymentTypes()
    {
        var paymentTypes = new List<FiscalRegisterPaymentType>();
        var names = typeof(PaymentMode).GetEnumNames();
        
        foreach (var name in names)
        {
            // TryParse always succeeds here because the names come from the same enum.
            Enum.TryParse<PaymentMode>(name, out var paymentMode);
            var localizedNamePaymentMethod =
                Language.ResourceManager.GetString(paymentMode.ToString(), CultureInfo.CurrentUICulture);
            var setting = new FiscalRegisterPaymentType
            {
                Id = ((int)paymentMode).ToString(),
                Name = localizedNamePaymentMethod
            };
            paymentTypes.Add(setting);
        }
        return paymentTypes;
    }
    
    
    
    /// <summary>
    /// Fixed table of seven tax items, where each label repeats the id together with the rate. Ids
    /// 3 and 5 both carry 0%.
    /// </summary>
    private List<FiscalRegisterTaxItem> GetTaxes()
    {
        var taxes = new List<FiscalRegisterTaxItem>
        {
            new("1", true, false, 23, "1 - 23%"),
            new("2", true, false, 5, "2 - 5%"),
            new("3", true, false, 0, "3 - 0%"),
            new("4", true, false, 19, "4 - 19%"),
            new("5", true, false, 0, "5 - 0%"),
            new("6", true, false, 20, "6 - 20%"),
            new("7", true, false, 10, "7 - 10%")
        };

        return taxes;
    }

    /// <summary>
    /// Replaces the whole settings object. The setting properties read it on every access, so they
    /// reflect the new values immediately.
    /// </summary>
    public void Update(DeviceSettings settings)
    {
        _log.StartMethod($"{nameof(settings)} is", settings);
        DeviceSettings = settings;
        _log.FinishMethod();
    }

    public void UpdateDeviceId(Guid newDeviceId)
    {
        _log.StartMethod($"{nameof(newDeviceId)} is", newDeviceId);
        DeviceId = newDeviceId;
        _log.FinishMethod();
    }

    #endregion

    /// <summary>
    /// DeviceSettings is filled before _log is assigned, so GetDefaultDeviceSettings must not use
    /// the log.
    /// </summary>
    public FiscalPROCashRegisterSettings(IPluginContextWrapper pluginContext)
    {
        DeviceSettings = GetDefaultDeviceSettings();
        _log = pluginContext.Log;
    }

    /// <summary>
    /// Casting a missing (null) setting is allowed, but a setting with this name and a different
    /// type makes the cast throw.
    /// </summary>
    private T GetSetting<T>(string name) where T : DeviceSetting =>
        (T)DeviceSettings.Settings.FirstOrDefault(setting => setting.Name == name);

    /// <summary>
    /// The IP port defaults to 13000 and is limited to 1 to 65535.
    /// </summary>
    private const uint DefaultIpPort = 13000;

    private const uint MaxIpPort = 0xFFFF;

    private const uint MinIpPort = 1;

    #region Static Properties

    /// <summary>
    /// Offers RS232, the default, or LAN. Labels here use Language strings read once during static
    /// initialization, so they keep the culture active at that time.
    /// </summary>
    public static readonly DeviceCustomEnumSetting DefaultDeviceConnectionChoiceSetting = new()
    {
        Name = nameof(DeviceConnectionChoiceSetting),
        Label = Language.ConnectionInterface,
        IsList = false,
        Values = new List<DeviceCustomEnumSettingValue>
        {
            new()
            {
                Name = RS232,
                IsDefault = true,
                Label = RS232
            },
            new()
            {
                Name = "LAN",
                IsDefault = false,
                Label = "LAN"
            }
        }
    };

    /// <summary>
    /// The IP address defaults to the loopback address and accepts up to 50 characters.
    /// </summary>
    public static readonly DeviceStringSetting DefaultIpAddressSetting = new()
    {
        Name = nameof(IpAddressSetting),
        Label = Language.IpAddress,
        Value = "127.0.0.1",
        MaxLength = 50
    };

    public static readonly DeviceNumberSetting DefaultIpPortSettings = new()
    {
        Name = nameof(IpPortSettings),
        Value = DefaultIpPort,
        Label = Language.IpPort,
        MaxValue = MaxIpPort,
        MinValue = MinIpPort,
        SettingKind = DeviceNumberSettingKind.Integer
    };

    /// <summary>
    /// The value list is built once by GetComPorts, so every settings instance shares the same
    /// value objects.
    /// </summary>
    public static readonly DeviceCustomEnumSetting DefaultListComPortSetting = new()
    {
        Name = nameof(ListComPortSetting),
        Label = Language.ListComPort,
        IsList = true,
        Values = GetComPorts()
    };

    /// <summary>
    /// Free-text integrator ID of up to 50 characters.
    /// </summary>
    public static readonly DeviceStringSetting DefaultIntegratorIDSetting = new()
    {
        Name = nameof(IntegratorIDSetting),
        Label = Language.IntegratorID,
        Value = "",
        MaxLength = 50
    };
    
    #endregion
}

using System;
using FiskalProDevice;
using FrontHost;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Devices;

namespace FiskalPRO.Tests
{
    /// <summary>
    /// A register from the plug-in's factory, set up over LAN to a device stand-in of its own.
    /// </summary>
    public sealed class Till : IDisposable
    {
        public PluginFixture Plugin { get; } = new();
        public DeviceServer Device { get; } = new();
        public ICashRegister Register { get; }

        /// <summary>
        /// Pass false to get a register that is set up but not started, so the test starts it
        /// itself.
        /// </summary>
        public Till(bool start = true)
        {
            Register = Plugin.CreateRegister();
            var settings = (CashRegisterSettings)Plugin.Factory.DefaultDeviceSettings;
            Register.Setup(new SettingsChange { Connection = "LAN", IpAddress = "127.0.0.1", Port = Device.Port }.ApplyTo(settings));
            if (start)
            {
                Register.Start();
            }
        }

        public void Dispose()
        {
            Register.Dispose();
            Plugin.Dispose();
            Device.Dispose();
        }
    }
}

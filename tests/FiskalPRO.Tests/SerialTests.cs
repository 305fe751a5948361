/*
 * Checks the RS232 path end to end. socat joins two pseudo-terminals: the plug-in opens one by its
 * COM port label and DeviceServer answers on the other. A start and a pay-in must then succeed
 * through that link.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using FiskalProDevice;
using FrontHost;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Xunit;

namespace FiskalPRO.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// socat makes a pty pair: the plug-in opens one end as COM50 (a link in its working
        /// folder), the device stand-in serves the other.
        /// </summary>
        [Fact]
        public void Rs232ConnectsThroughTheChosenComPort()
        {
            // A random file name under the temp folder keeps the device end's link from clashing
            // with other runs.
            var device = Path.Combine(Path.GetTempPath(), $"fiskalpro-{Path.GetRandomFileName()}");
            using var socat = Process.Start("socat", $"pty,raw,echo=0,link=COM50 pty,raw,echo=0,link={device}");
            try
            {
                // Waits up to five seconds for socat to create both links before anything opens
                // them.
                SpinWait.SpinUntil(() => File.Exists("COM50") && File.Exists(device), 5000);
                // A background thread means the serving loop cannot keep the test process alive.
                new Thread(() => DeviceServer.ServeSerial(device)) { IsBackground = true }.Start();
                using var till = new Till(start: false);
                var settings = (CashRegisterSettings)till.Plugin.Factory.DefaultDeviceSettings;
                till.Register.Setup(new SettingsChange { Connection = "RS232", ComPort = "COM50" }.ApplyTo(settings));

                till.Register.Start();

                Assert.Equal(State.Ok, till.Register.GetDeviceInfo().State);
                Assert.Equal(10m, till.Register.DoPayIn(new PayInTask { Sum = 10 }, null, null).CashSum);
            }
            finally
            {
                // Killing socat in finally tears down the pty pair even when an assertion fails.
                socat.Kill();
            }
        }
    }
}

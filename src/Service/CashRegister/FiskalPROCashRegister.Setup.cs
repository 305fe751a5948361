/*
 * Setup passes the new device settings to the shared settings object and logs them; it does not
 * reconnect the device.
 */
using Resto.Front.Api.Data.Device.Settings;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void Setup(DeviceSettings deviceSettings)
        {
            _log.StartMethod("New DeviceSettings is", deviceSettings);
            _settings.Update(deviceSettings);
            _log.FinishMethod();
        }
    }
}

using System;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using System.Linq;
using Resto.Front.Api.Data.Device.Settings;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public void Start()
        {
            _log.StartMethod();

            // Already connected; starting is skipped.
            if (_fiskalPRO.IsWorking())
            {
                _log.FinishMethod();
                return;
            }

            // Takes the default connection choice; it throws if no value is marked default. The
            // LAN choice connects through the IP and port settings over TCP.
            if (_settings.DeviceConnectionChoiceSetting.Values.Where(x => x.IsDefault).FirstOrDefault().Name == DeviceConnectionChoice.LAN.ToString())
            {
                ConnectionToDevice(_settings.IpAddressSetting.Value,
                   (int)_settings.IpPortSettings.Value.Value,
                   CommunicationType.TCP);
            }
            else
            {
                // Any other choice opens the default COM port by its label; the port number is not
                // used for a serial connection.
                string name = _settings.ListComPortSetting.Values.Where(x => x.IsDefault).FirstOrDefault().Label;

                ConnectionToDevice(name,
                    0,
                    CommunicationType.SerialPort);
            }

            _log.FinishMethod();
        }

        /// <summary>
        /// Device errors are logged and rethrown as DeviceNotStartedException.
        /// </summary>
        private void ConnectionToDevice(string hostName, int port, CommunicationType communicationType)
        {
            try
            {
                _log.StartMethod($"CommunicationType :{communicationType}, param {hostName}:{port}");
                _fiskalPRO.Start(communicationType, hostName, port);
                _log.FinishMethod();
            }
            catch (Exception ex)
            {
                _pluginContext.Log.DebugError("ERROR", ex);
                throw new DeviceNotStartedException(ex.Message);
            }

        }
    }
}

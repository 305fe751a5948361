/*
 * Selects whether the device link runs over a serial port or the network.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums
{
    internal enum DeviceConnectionChoice
    {
        RS232,
        LAN
    }
}

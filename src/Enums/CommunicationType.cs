/*
 * Lists the two communication kinds, TCP and SerialPort, and makes System.Text.Json read and write
 * them by member name instead of number.
 */
using System.Text.Json.Serialization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    internal enum CommunicationType
    {
        /// <summary>
        /// TCP
        /// </summary>
        TCP,

        /// <summary>
        /// SerialPort
        /// </summary>
        SerialPort
    }
}

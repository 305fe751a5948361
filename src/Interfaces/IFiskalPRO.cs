using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    /// <summary>
    /// The link to the device: connects, sends one command and returns its reply.
    /// </summary>
    internal interface IFiskalPRO
    {
        void Start(CommunicationType communicationType, string ip, int port);
        bool IsWorking();
        void Stop();
        string SendData(string data, bool checkError = true);
        string InvariantValue(decimal value);
    }
}

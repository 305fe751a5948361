/*
 * Declares one operation that writes the terminal's status to the log.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface IFiskalProCheckOperation
    {
        void TerminalStatusLog();
    }
}

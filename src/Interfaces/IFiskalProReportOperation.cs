/*
 * Declares the two report prints of the device: X and Z.
 */
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface IFiskalProReportOperation
    {
        void PrintXReportDocument();
        void PrintZReportDocument();
    }
}

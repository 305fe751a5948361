/*
 * Declares a check of a cheque sale that reports an error text.
 */
using Resto.Front.Api.Data.Device.Tasks;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface ISaleValidator
    {
        bool IsValid(ChequeSale sale, out string error);
    }
}

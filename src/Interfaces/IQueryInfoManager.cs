/*
 * Declares one method that produces a QueryInfoResult.
 */
using Resto.Front.Api.Data.Device.Results;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces
{
    internal interface IQueryInfoManager
    {
        QueryInfoResult GetQueryInfoResult();
    }
}

/*
 * Holds errors keyed by string. The dictionary starts empty in the constructor and can be filled
 * but never replaced.
 */
using System.Collections.Generic;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    public class RequestResult
    {
        public Dictionary<string, string> ErrorList { get; }

        public RequestResult()
        {
            ErrorList = new Dictionary<string, string>();
        }
    }
}

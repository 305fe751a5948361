/*
 * Round-trips a single optional total income sum through Newtonsoft JSON, writing, for example,
 * {"TotalIncomeSum":12.5}, or null when no sum is set.
 */
using Newtonsoft.Json;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    internal class VerifierState
    {
        public decimal? TotalIncomeSum { get; set; }

        public static string SerializeState(VerifierState verifierState)
        {
            return JsonConvert.SerializeObject(verifierState);
        }
        
        public static VerifierState DeserializeState(string data)
        {
            return JsonConvert.DeserializeObject<VerifierState>(data);
        }
    }
}

/*
 * Maps a JSON error body with System.Text.Json. The result holds a top-level code and message, a
 * list of errors each with its own code and message, and a list of details whose type comes from
 * the "@type" property alongside a subject and description. Properties missing from the JSON stay
 * null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    public class AgentError
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("details")]
        public List<Detail> Details { get; set; }

        [JsonPropertyName("errors")]
        public List<Error> Errors { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    public class Error
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    public class Detail
    {
        [JsonPropertyName("@type")]
        public string Type { get; set; }

        [JsonPropertyName("subject")]
        public string Subject { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }
    }
}

using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using System;
using System.Text.Json.Serialization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    /// <summary>
    /// Body for cancelling a bill. The resRep code is typed as ReceiptReport here but as ReportType
    /// in CancelReceiptModel. addRep defaults to an empty string, so it is sent as "" rather than
    /// null.
    /// </summary>
    internal class CancelBillModel
    {
        /// <summary>
        /// Идентификатор документа как ГУИД без разделений
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Замена УИД
        /// </summary>
        [JsonPropertyName("uid")]
        public string Uid { get; set; }

        /// <summary>
        /// Замена текста
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// Дата и время аннулирования документа
        /// </summary>
        [JsonPropertyName("ts")]
        public DateTime Ts { get; set; }

        /// <summary>
        /// Код причины аннулирования
        /// </summary>
        [JsonPropertyName("resRep")]
        public ReceiptReport ReceiptReport { get; set; }

        /// <summary>
        /// Дополнительное описание причины аннулирования
        /// </summary>
        [JsonPropertyName("addRep")]
        public string AdditionalReport { get; set; } = string.Empty;

        /// <summary>
        /// Признак операции
        /// </summary>
        [JsonPropertyName("ot")]
        public OperationType OperationType { get; set; }

        public override string ToString()
        {
            // Log summary only: Text, Ts and AdditionalReport are left out.
            return $"Id: {Id}, Uid: {Uid}, RaceRep: {ReceiptReport}, OperationType: {OperationType}";
        }
    }
}

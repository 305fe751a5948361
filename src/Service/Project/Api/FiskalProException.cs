/*
 * Wraps a device return code in an exception whose Message is a localized description from a
 * static table, with a generic "Unknown error code" text for codes the table lacks. Instances come
 * only from the two Create factories: one takes a ReturnCode, the other parses a code name or
 * number from a string. FiskalProBase throws these for link, checksum and status failures. Its
 * SendData reads Code to decide whether to retry, and otherwise rethrows the message as a
 * DeviceException.
 */
using System;
using System.Collections.Generic;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Api
{
	internal class FiskalProException : Exception
	{
		/// <summary>
		/// Set once in the constructor and returned by the Message override, so the base Exception
		/// message is never used.
		/// </summary>
		private string message;

		public override string Message
		{
			get
			{
				return message;
			}
		}

		/// <summary>
		/// SendData in FiskalProBase compares this with UnknownErrorCode to choose between retrying
		/// the command and giving up.
		/// </summary>
		public ReturnCode Code { get; set; }

		private FiskalProException(ReturnCode code)
		{
			Code = code;

			// An enum formats by member name, so PaperOut gives "Error PaperOut: " plus its
			// localized text. A byte cast to ReturnCode that matches no named member formats as
			// its number, for example "Unknown error code: 250".
			message = _errors.TryGetValue(code, out string text) ? string.Format("Error {0}: {1}", code, text) : string.Format("Unknown error code: {0}", code);
		}

		internal static FiskalProException Create(string code)
		{
			// The TryParse result is ignored, so an unparseable string leaves errorCode at the
			// enum's zero value. This still yields an exception instead of throwing from parsing.
			// Matching ignores case.
			Enum.TryParse(code, true, out ReturnCode errorCode);

			return new FiskalProException(errorCode);
		}

		internal static FiskalProException Create(ReturnCode code)
		{
			return new FiskalProException(code);
		}

		/// <summary>
		/// Codes absent from this table, such as UnknownErrorCode, get the fallback message in the
		/// constructor. Adding a ReturnCode here is all it takes to give it a localized text.
		/// </summary>
		private static readonly Dictionary<ReturnCode, string> _errors = new Dictionary<ReturnCode, string>{
      { ReturnCode.PaperOut, Language.PaperOut },
      { ReturnCode.PaperError, Language.PaperError },
      { ReturnCode.FmError, Language.FMErrorOrFailed },
      { ReturnCode.CommunicationError, Language.CommunicationError },
      { ReturnCode.LastDocumentCancelled, Language.LastDocumentCancelled },
      { ReturnCode.Ok, Language.OkMessage },
      { ReturnCode.NecessaryToMakeZReport, Language.NecessaryToMakeZReport },
      { ReturnCode.NecessaryToOpenDay, Language.NecessaryToOpenDay },
      { ReturnCode.ErrorSettingTime, Language.ErrorSettingTime },
      { ReturnCode.TimeHasBeenSet, Language.TimeHasBeenSet },
      { ReturnCode.CommandNotAllowed, Language.CommandIsNotAllowed },
      { ReturnCode.MasterResetError, Language.ErrorOfMasterResetCommand },
      { ReturnCode.OnlyOneZReportPerDay, Language.OnlyOneZReportPerDay},
      { ReturnCode.PaymentError, Language.PaymentError },
      { ReturnCode.CardOperationInProcess, Language.CardOperationInProcess },
      { ReturnCode.CardOperationAccepted, Language.CardOperationAccepted },
      { ReturnCode.CardOperationDenied, Language.CardOperationDenied },
      { ReturnCode.FiscalisationError, Language.ErrorOfFiscalisation },
      { ReturnCode.InvalidVatIndex, Language.InvalidVATIndex },
      { ReturnCode.DataForIntervalNotExist, Language.DataForEnteredInterval},
      { ReturnCode.CannotExecuteZReportInTestingMode, Language.CannotExecuteZReportInTestingMode },
      { ReturnCode.InvalidDocumentAmount, Language.InvalidOrAbsentDocumentAmount },
      { ReturnCode.EkasaBlockedByWrongDocument, Language.EkasIisBlockedByWrongDocument },
      { ReturnCode.EkasaBlockedByAnotherWrongDocument, Language.EkasIisBlockedByAnotherWrongDocument },
      { ReturnCode.EkasaInvalidCustomerNumber, Language.Ekasa_InvalidCustomerNumber },
      { ReturnCode.EkasaInvalidReturnId, Language.EkasIInvalidReturnID },
      { ReturnCode.EkasaInvalidItemText, Language.EkasaInvalidItemText },
      { ReturnCode.EkasaInvalidReferenceNumber, Language.EkasaInvalidReferenceNumber },
      { ReturnCode.EkasaInvalidSalesSlipParameter, Language.EkasIInvalidSalesSlipParameter },
      { ReturnCode.EkasaFiskalProBusy, Language.EkasaFiskalProIsBusy },
      { ReturnCode.EkasaUnexpectedError, Language.EkasaUnexpectedError },
      { ReturnCode.EkasaCancellingOfflineQueueSending, Language.EkasaCancellingOfflineQueueSending },
      { ReturnCode.EkasaTooManyItems, Language.EkasaTooManyItemsOnDocument},
      { ReturnCode.EkasaCannotApplyExchangeVoucher, Language.EkasaCannotApplyExchangeVoucher },
      { ReturnCode.FtgetprnDataError, Language.DataErrorForCommandFTGETPRN },
      { ReturnCode.EkasaLocationNotSet, Language.EkasaLocationIsNotSet },
      { ReturnCode.InvalidPinForReturnToCard, Language.InvalidPINForReturnToCard },
      { ReturnCode.InvalidDocumentCannotHoldCustomerId, Language.InvalidDocument },
      { ReturnCode.CannotCloseSalesDocumentWithoutItems, Language.CannotCloseSalesDocumentWithoutItems },
      { ReturnCode.ItemDiscountError, Language.ItemDiscountError },
      { ReturnCode.AdvertisementSequenceNotFound, Language.AdvertisementSequenceNotFound },
      { ReturnCode.NoAdvertising, Language.ThereIsNoAdvertisingCampaign },
      { ReturnCode.AdSequenceEmpty, Language.AdSequenceIsEmpty },
      { ReturnCode.AdvertisementInputParametersError, Language.ErrorOfInputParameters },
      { ReturnCode.FiscalError, Language.FiscalError  },
      { ReturnCode.RoundingLicenseError, Language.RoundingLicenseError  }
    };
	}
}

/*
 * Builds fiscal documents on the device by sending one prefixed text command per field through
 * IFiskalPRO.SendData. A document is expected to be assembled in this order: document id and
 * integrator number, open transaction, body text and items, optional discount and reference,
 * total, payments, close payment, footer, then close transaction. DoPayIn runs that whole order
 * for cash pay-in and pay-out documents. For returns, sums and quantities are negated before
 * sending. Closing returns the document UID parsed from a follow-up info request, or an empty
 * string when the device's close reply is not one of two accepted codes.
 */
using System;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.ApiFiskalPRO
{
	internal class FiskalProTransactionOperation : IFiskalProTransactionOperation
	{
		private readonly IPluginContextWrapper _pluginContext;
		private readonly IFiscalPROCashRegisterSettings _registerSettings;
		/// <summary>
		/// The two reply values CloseTransaction accepts as a successful close.
		/// </summary>
		private const string OkCodeClosingCard = "\x11";
		private const string OkCodeClosing = "\x06";
		/// <summary>
		/// Upper limit on the return reference length checked in CheckReturn.
		/// </summary>
		private const int ReferenceMaxLength = 44;
		private const int DefaultIncrease = 1;
		private readonly IFiskalPRO _fiskalPRO;

		public FiskalProTransactionOperation(IFiskalPRO fiskalPRO, IFiscalPROCashRegisterSettings registerSettings, IPluginContextWrapper pluginContext)
		{
			_pluginContext = pluginContext;
			_registerSettings = registerSettings;
			_fiskalPRO = fiskalPRO;
		}

		/// <summary>
		/// Must run before OpenTransaction: sends the caller's id, then the integrator number from
		/// settings.
		/// </summary>
		public void InitializationDocumentId(string guid)
		{
			_fiskalPRO.SendData("FTUID" + guid);
			_fiskalPRO.SendData("FSIMPNR" + _registerSettings.IntegratorIDSetting.Value);
		}

		public void OpenTransaction(TransactionType transactionType)
		{
			// The enum's numeric value is appended, so the device sees a number rather than a
			// name.
			_fiskalPRO.SendData($"FTOPEN{(int)transactionType}");
		}

		public void AddTextToBody(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				// Each line becomes its own FTHEAD command, so "a\nb" sends two commands.
				string[] lines = text.Split('\n');
				for (int i = 0; i < lines.Length; i++)
				{
					_fiskalPRO.SendData("FTHEAD" + lines[i]);
				}
			}
		}

		public void AddItem(TransactionType transactionType, decimal sum, decimal discountSum, decimal increaseSum, string name, decimal amount, decimal vat, string measureUnit = "", string barcode = "", string goodsNumber = "", string referenceReturn = "")
		{
			CheckReturn(transactionType, referenceReturn);
			decimal sumToSend = GetSumToSend(transactionType, sum, discountSum, increaseSum);
			// Returns send a negative quantity, so an amount of 2 goes out as -2.
			decimal amountToSend = transactionType == TransactionType.Return ? -amount : amount;
			AddItem(name, vat, referenceReturn, sumToSend, amountToSend, measureUnit, barcode, goodsNumber);
			// Discount and increase lines are sent only for non-returns; for returns they are
			// already folded into the item sum by GetSumToSend.
			if (transactionType != TransactionType.Return)
			{
				if (discountSum != decimal.Zero)
				{
					// The VAT value is truncated to short to serve as the discount's VAT index.
					AddDiscountToItem(Language.Discount, discountSum, (short)vat);
				}
				if (increaseSum != decimal.Zero)
				{
					AddIncreaseToItem(increaseSum);
				}
			}
		}

		/// <summary>
		/// For returns the net amount is negated: sum 100, discount 10, increase 5 gives -(100 - 10
		/// + 5) = -95. Other types send sum unchanged.
		/// </summary>
		private decimal GetSumToSend(TransactionType transactionType, decimal sum, decimal discountSum, decimal increaseSum)
		{
			if (transactionType == TransactionType.Return)
			{
				decimal value = sum;
				if (discountSum != decimal.Zero)
				{
					value -= discountSum;
				}
				if (increaseSum != decimal.Zero)
				{
					value += increaseSum;
				}
				return -value;
			}
			return sum;
		}

		private void AddItem(string name, decimal vat, string referenceReturn, decimal sumToSend, decimal amountToSend, string measureUnit, string barcode, string goodsNumber)
		{
			// Command order is fixed: amount, name, optional info, optional return reference,
			// quantity, VAT.
			_fiskalPRO.SendData("FITEMA" + sumToSend.InvariantValue());
			_fiskalPRO.SendData("FITEMT" + name);
			AddInfoItem(measureUnit, barcode, goodsNumber);
			if (!string.IsNullOrEmpty(referenceReturn))
			{
				// FITEMHV is sent immediately before the reference it accompanies.
				_fiskalPRO.SendData("FITEMHV");
				_fiskalPRO.SendData("FITEMO" + referenceReturn);
			}
			_fiskalPRO.SendData("FITEMQ" + amountToSend.InvariantValue());
			_fiskalPRO.SendData("FITEMV" + vat);
		}

		private static void CheckReturn(TransactionType transactionType, string referenceReturn)
		{
			// Only returns need a reference; it must be non-empty and at most 44 characters, or an
			// exception is thrown before anything is sent.
			if (TransactionType.Return != transactionType)
			{
				return;
			}
			if (string.IsNullOrEmpty(referenceReturn))
			{
				throw new ArgumentException(Language.TheParameterIsMandatory, Language.Reference);
			}
			int length = referenceReturn.Length;
			if (length < 0 || length > ReferenceMaxLength)
			{
				throw new ArgumentOutOfRangeException(Language.Reference, Language.InvalidNumberOfCharacters);
			}
		}

		private void AddIncreaseToItem(decimal increaseSum)
		{
			// The increase is sent as a separate item named Increase, with quantity 1, VAT value 1
			// and no return reference.
			AddItem(Language.Increase, decimal.One, string.Empty, increaseSum, decimal.One, string.Empty, string.Empty, string.Empty);
		}

		private void AddInfoItem(string measureUnit, string barcode, string goodsNumber)
		{
			if (!string.IsNullOrEmpty(measureUnit))
			{
				_fiskalPRO.SendData("FITEMU" + measureUnit);
			}
			if (!string.IsNullOrEmpty(barcode))
			{
				_fiskalPRO.SendData("FITEMB" + barcode);
			}
			if (!string.IsNullOrEmpty(goodsNumber))
			{
				_fiskalPRO.SendData("FITEMI" + goodsNumber);
			}
		}

		private void AddDiscountToItem(string text, decimal discountValue, short vatIndex)
		{
			_fiskalPRO.SendData("FIDIST" + text);
			_fiskalPRO.SendData("FIDISA" + _fiskalPRO.InvariantValue(discountValue));
			_fiskalPRO.SendData($"FIDISV{vatIndex}");
		}

		public void AddReferenceInvoice(string reference)
		{
			_fiskalPRO.SendData("FTREFNR" + reference);
		}

		public void AddDiscount(string text, decimal discountValue)
		{
			_fiskalPRO.SendData("FDDIST" + text);
			_fiskalPRO.SendData("FDDISA" + _fiskalPRO.InvariantValue(discountValue));
		}

		public void AddTotal(decimal total)
		{
			_fiskalPRO.SendData("FTOTA" + _fiskalPRO.InvariantValue(total));
		}

		public void AddPayment(short typePayment, decimal sum, TransactionType transactionType, string namePayment, string cardReference)
		{
			if (!string.IsNullOrEmpty(namePayment))
			{
				_fiskalPRO.SendData("FPAYR" + namePayment);
			}
			if (!string.IsNullOrEmpty(cardReference))
			{
				_fiskalPRO.SendData("FPAYC" + cardReference);
			}
			_fiskalPRO.SendData($"FPAYI{typePayment}");
			decimal sumToSend = transactionType == TransactionType.Return ? -sum : sum;
			_fiskalPRO.SendData("FPAYA" + _fiskalPRO.InvariantValue(sumToSend));
		}

		/// <summary>
		/// Sends a complete standalone document, with one cash payment equal to the total; the UID
		/// from CloseTransaction is discarded.
		/// </summary>
		public void DoPayIn(string guid, decimal total, TransactionType transactionType)
		{
			InitializationDocumentId(guid);
			OpenTransaction(transactionType);
			// A fixed text line is added only for MoneyIn or MoneyOut; other types get none.
			if (transactionType == TransactionType.MoneyIn)
			{
				_fiskalPRO.SendData("FTEXTOtevření dne");
			}
			if (transactionType == TransactionType.MoneyOut)
			{
				_fiskalPRO.SendData("FTEXTVýber");
			}
			AddTotal(total);
			AddPayment((short)PaymentMode.Cash, total, transactionType, Language.Cash, string.Empty);
			ClosePayment();
			CloseTransaction();
		}

		public void AddPrePayment(short typePayment, decimal sum, string namePayment)
		{
			// A prepayment is sent as an item with negated sum and quantity -1, so 50 goes out as
			// -50; typePayment travels in the FITEMV field.
			_fiskalPRO.SendData("FITEMA" + _fiskalPRO.InvariantValue(-sum));
			_fiskalPRO.SendData("FITEMT" + namePayment);
			_fiskalPRO.SendData("FITEMQ-1");
			_fiskalPRO.SendData("FITEMHOZ");
			_fiskalPRO.SendData("FITEMV" + typePayment);
		}

		public void ClosePayment()
		{
			_fiskalPRO.SendData("FPAYE");
		}

		public void AddTextToFooter(string footerText)
		{
			if (!string.IsNullOrEmpty(footerText))
			{
				string[] lines = footerText.Split('\n');
				// Footer lines are numbered from 1 in the command itself: "a\nb" sends FTFOOTER1a
				// and FTFOOTER2b.
				int lineNumber = 1;
				foreach (string text in lines)
				{
					_fiskalPRO.SendData($"FTFOOTER{lineNumber}{text}");
					lineNumber++;
				}
			}
		}

		public string CloseTransaction()
		{
			string text = _fiskalPRO.SendData("FTCLOSE");
			// Any other reply yields an empty string instead of a UID.
			if (text.Equals(OkCodeClosing) || text.Equals(OkCodeClosingCard))
			{
				// The info request is sent with checkError false, and its raw reply is parsed into
				// the closed document UID, with logging through the plugin log.
				return StringExtension.GetClosedUID(_fiskalPRO.SendData("FTDOCINFO", checkError: false), _pluginContext.Log);
			}
			return string.Empty;
		}

		public TotalCashResult GetTotal()
		{
			// The drawer reply is split on ';' and the parts are handed to TotalCashResult.Create.
			return TotalCashResult.Create(_fiskalPRO.SendData("FRDRAWER", checkError: false).Split(';'));
		}

		public void PrintReceiptCopy()
		{
			_fiskalPRO.SendData("FDCOPY");
		}
	}
}

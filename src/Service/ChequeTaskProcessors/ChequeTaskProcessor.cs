/*
 * Links a refund cheque to the order it refunds, just before the cheque is printed. When the
 * cheque is a refund and its extensions carry a past order id, the current order id is mapped to
 * that past id in the injected storage. Every other before and after hook of the cash register
 * lifecycle does nothing or returns an empty result, so this processor never changes how the
 * device operation runs.
 */
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Devices;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.ChequeTaskProcessors
{
	internal sealed class ChequeTaskProcessor : IChequeTaskProcessor
	{
		/// <summary>
		/// Receives the current-to-past order mapping; set once in the constructor.
		/// </summary>
		private readonly IStorage _storage;

		public BeforeDoChequeActionResult BeforeDoChequeAction(ChequeTask chequeTask, ICashRegisterInfo device, CashRegisterChequeExtensions chequeExtensions, IViewManager viewManager)
		{
			// Sales and refunds without a past order id leave storage untouched.
			if (!chequeTask.IsRefund)
			{
				return new BeforeDoChequeActionResult();
			}
			if (!chequeExtensions.PastOrderId.HasValue)
			{
				return new BeforeDoChequeActionResult();
			}
			// The current OrderId is passed first and the past id second, so the mapping is keyed
			// by the refund's own order.
			_storage.MapPastOrderIdToCurrent(chequeTask.OrderId, chequeExtensions.PastOrderId.Value);
			// Every branch returns the same empty result, so this hook never alters or blocks the
			// cheque action.
			return new BeforeDoChequeActionResult();
		}

		public ChequeTaskProcessor(IStorage storage)
		{
			_storage = storage;
		}

		public bool IsPrimary => false;

		/// <summary>
		/// This and the remaining hooks are intentionally empty apart from the default results.
		/// </summary>
		public void AfterDoChequeAction(ChequeTask chequeTask, PostResult result, ICashRegisterInfo device, IOperationService operationService, IViewManager viewManager)
		{
		}

		public void AfterDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, PostResult result, ICashRegisterInfo device, IOperationService operationService, IViewManager viewManager)
		{
		}

		public void AfterOpenSession(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
		{
		}

		public void AfterPayIn(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
		{
		}

		public void AfterPayOut(ICashRegisterInfo device, decimal sum, PostResult result, IViewManager viewManager)
		{
		}

		public void AfterXReport(ICashRegisterInfo device, PostResult result, IViewManager viewManager)
		{
		}

		public void AfterZReport(ICashRegisterInfo device, PostResult result, IUser authUser, IViewManager viewManager)
		{
		}

		public BeforeDoChequeActionResult BeforeDoFfd11CorrectionOnPaymentOrderAction(Ffd11CorrectionTask correctionTask, ICashRegisterInfo device, IViewManager viewManager)
		{
			return new BeforeDoChequeActionResult();
		}

		public void BeforeOpenSession(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
		{
		}

		public void BeforePayIn(ICashRegisterInfo device, decimal sumToPayIn, bool isCloseSession, IUser cashier, IViewManager viewManager)
		{
		}

		/// <summary>
		/// sumToPayOut is passed by ref but left unchanged here, so the caller's pay-out amount
		/// stands.
		/// </summary>
		public void BeforePayOut(ICashRegisterInfo device, decimal availableSum, ref decimal sumToPayOut, bool isCloseSession, IUser cashier, IViewManager viewManager)
		{
		}

		public void BeforeXReport(ICashRegisterInfo device, IUser authUser, IViewManager viewManager)
		{
		}

		public void BeforeZReport(ICashRegisterInfo device, decimal cashRest, IUser authUser, IViewManager viewManager)
		{
		}
	}
}

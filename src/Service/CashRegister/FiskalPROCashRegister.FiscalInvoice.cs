/*
 * Prints an invoice or an invoice reversal on the device. It follows the same transaction order as
 * a sales document, with two additions. It first merges the sales with
 * CombiningInvoiceOrdersIntoOne, and after the lines it prints the customer's details as text. A
 * non-refund invoice is then stored for the order with the invoice flag set and the customer's
 * name.
 */
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        private CashRegisterResult DoFiscalInvoice(ChequeTask chequeTask, TransactionType transactionType, string transactionId)
        {
            _log.StartMethod();
            try
            {
                OpenFiscalReceipt(transactionId, chequeTask.OrderId, transactionType);
                // The merged list replaces chequeTask.Sales, so the later steps, and the caller
                // holding the same task object, see the merged sales.
                chequeTask.Sales = chequeTask.Sales.CombiningInvoiceOrdersIntoOne();
                ProceedSales(transactionId, chequeTask.Sales, transactionType);
                PrintCustomerDetailsInfo(chequeTask.CustomerDetailsInfo);
                Total(chequeTask.ResultSum, transactionType);
                ProcessPayments(chequeTask, transactionType, "");
                ProcessDiscount(chequeTask);
                string uid = EndFiscalOperation();
                CashRegisterResult cashRegisterResult = GetCashRegisterData();
                if (!chequeTask.IsRefund)
                {
                    // CustomerDetailsInfo.Name is read here, so an invoice task must carry
                    // customer details.
                    _storage.SaveReceipt(chequeTask.OrderId,
                        string.IsNullOrEmpty(uid) ? transactionId : uid,
                        true,
                        chequeTask.CustomerDetailsInfo.Name);
                }

                _log.FinishMethod();
                return cashRegisterResult;
            }

            catch (Exception ex)
            {
                _log.DebugError("ERROR:", ex);
                throw new PaymentActionFailedException(ex.Message, false);
            }
        }

        private void PrintCustomerDetailsInfo(OrganizationDetailsInfo organizationDetailsInfo)
        {
            // The detail lines are joined with "\n" and added to the document body as one text
            // block.
            _transactionOperation.AddTextToBody(string.Join("\n", CreateInfo(organizationDetailsInfo)));
        }
        private static List<string> CreateInfo(OrganizationDetailsInfo organizationDetailsInfo)
        {
            var customerDetailsInfo = new List<string>();

            // Only public instance properties whose type is exactly string are printed, each as
            // "PropertyName: value". Null or empty values are skipped, and reflection gives no
            // guaranteed property order.
            var properties = typeof(OrganizationDetailsInfo).GetProperties(BindingFlags.Instance | BindingFlags.Public);

            foreach (var prop in properties)
            {
                var propertyType = prop.PropertyType;
                if (propertyType != typeof(string))
                {
                    continue;
                }
                var propertyName = prop.Name;
                var value = prop.GetValue(organizationDetailsInfo) as string;
                if (!string.IsNullOrEmpty(propertyName) && !string.IsNullOrEmpty(value))
                {
                    var customerDetails = propertyName + ": " + value;
                    customerDetailsInfo.Add(customerDetails);
                }
            }
            // Long lines are then split by SplitLongStrings before printing.
            customerDetailsInfo = customerDetailsInfo.SplitLongStrings().ToList();
            return customerDetailsInfo;
        }
    }
}

/*
 * Checks that a cheque sale line has its required fields, in a fixed order: sum, amount, tax id,
 * then price. IsValid stops at the first failure and returns that check's localized message
 * through the out parameter. Each failing check also logs which field was missing, and on success
 * the error is empty.
 */
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Validators
{
    internal class SaleValidator : ISaleValidator
    {
        private readonly ILog _log;

        public SaleValidator(IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;
        }

        public bool IsValid(ChequeSale sale, out string error)
        {
            PluginLog.StartMethod(_log);
            
            // The order decides the message; a sale missing both Sum and Price reports only the
            // sum error.
            if (!IsSumValid(sale, out error))
            {
                return false;
            }

            if (!IsAmountValid(sale, out error))
            {
                return false;
            }
            
            if (!IsTaxIdValid(sale, out error))
            {
                return false;
            }

            if (!IsPriceValid(sale, out error))
            {
                return false;
            }
            
            error = string.Empty;
            // FinishMethod is logged only on success, because the failing paths return before
            // reaching it.
            PluginLog.FinishMethod(_log);
            return true;
        }

        private bool IsSumValid(ChequeSale sale, out string error)
        {
            // Only presence is checked, so a zero or negative sum passes.
            if(!sale.Sum.HasValue)
            {
                PluginLog.DebugError(_log, "sale.Sum is null");
                
                error = Language.SaleSumMissing;
                return false;
            }

            error = string.Empty;
            return true;
        }
        
        private bool IsAmountValid(ChequeSale sale, out string error)
        {
            // As with the sum, any value passes, including zero.
            if(!sale.Amount.HasValue)
            {
                PluginLog.DebugError(_log, "sale.Amount is null");
                
                error = Language.SaleAmountMissing;
                return false;
            }

            error = string.Empty;
            return true;
        }
        
        private bool IsTaxIdValid(ChequeSale sale, out string error)
        {
            // Unlike the numeric checks, an empty string fails here as well as null.
            if(string.IsNullOrEmpty(sale.TaxId))
            {
                PluginLog.DebugError(_log, "sale.TaxId is null");
                
                error = Language.SaleTaxIdMissing;
                return false;
            }

            error = string.Empty;
            return true;
        }
        
        private bool IsPriceValid(ChequeSale sale, out string error)
        {
            // Only presence is checked; a price of zero passes.
            if(!sale.Price.HasValue)
            {
                PluginLog.DebugError(_log, "sale.Price is null");
                
                error = Language.SalePriceMissing;
                return false;
            }

            error = string.Empty;
            return true;
        }
    }
}

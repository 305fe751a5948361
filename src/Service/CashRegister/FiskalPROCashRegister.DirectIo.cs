/*
 * Runs host direct-I/O commands by name. DirectIo checks the command code, parses it as a
 * QueryInfoType and hands it to RunCommand. RunCommand maps each type to an action and turns its
 * outcome, or any exception, into a MESSAGE entry. A code that does not parse gives an ERROR entry
 * instead.
 */
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using System;
using System.Collections.Generic;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public DirectIoResult DirectIo(DirectIoTask task, IUser cashier, IViewManager viewManager)
        {
            _log.StartMethod("task", task);

            // A null or empty code throws ArgumentException instead of returning an error result.
            if (string.IsNullOrEmpty(task.CommandCode))
            {
                throw new ArgumentException("CommandCode is null or empty", nameof(task.CommandCode));
            }

            // Enum.TryParse is case-sensitive and also accepts numeric text, so "99" parses and
            // then fails in RunCommand's default branch, which returns an error message.
            DirectIoResult result = Enum.TryParse(task.CommandCode, out QueryInfoType type) ?
                                    RunCommand(type) :
                                    new DirectIoResult(null, new Dictionary<string, string>()
                                        {{"ERROR", "Invalid CommandCode"}});
            _log.FinishMethod("result", result);
            return result;
        }

        private DirectIoResult RunCommand(QueryInfoType type)
        {
            _log.StartMethod();
            string message;
            try
            {
                // PrintReceiptCopy is the only command handled; any other parsed value throws here
                // and is caught below.
                message = type switch
                {
                    QueryInfoType.PrintReceiptCopy => PrintReceiptCopy(),

                    _ => throw new ArgumentOutOfRangeException(nameof(type), type, "ERROR type QueryInfoType")
                };
            }
            catch (Exception ex)
            {
                // Every exception, whether from the switch or the device, is returned as "Error: "
                // plus its message, so RunCommand does not throw.
                _log.DebugError("Exception", ex);
                message = $"Error: {ex.Message}";
            }

            DirectIoResult directResult = new DirectIoResult(null, new Dictionary<string, string>() { { "MESSAGE", message } });
            _log.FinishMethod("directResult", directResult);
            return directResult;
        }
        private string PrintReceiptCopy()
        {
            _log.StartMethod();
            _transactionOperation.PrintReceiptCopy();
            string message = "Copy receipt printed successfully.";
            _log.FinishMethod("message", message);
            return message;
        }
    }
}

/*
 * Sends four device queries (FRSTAT, FRVATINFO, FRINFO, FTEKASASTATE) with checkError false, so no
 * status byte throws. The replies are discarded here and appear only in SendData's debug log.
 */
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.ApiFiskalPRO
{
  internal sealed class FiskalProCheckOperation : IFiskalProCheckOperation
  {
    private readonly IFiskalPRO _fiskalPRO;

    private readonly ILog _log;

    public FiskalProCheckOperation(
      IFiskalPRO fiskalPRO,
      IPluginContextWrapper pluginContext)
    {
      _fiskalPRO = fiskalPRO;
      _log = pluginContext.Log;
    }

    public void TerminalStatusLog()
    {
      _log.StartMethod();

      _fiskalPRO.SendData("FRSTAT", false);

      _fiskalPRO.SendData("FRVATINFO", false);

      _fiskalPRO.SendData("FRINFO", false);

      _fiskalPRO.SendData("FTEKASASTATE", false);

      _log.FinishMethod();
    }
  }
}

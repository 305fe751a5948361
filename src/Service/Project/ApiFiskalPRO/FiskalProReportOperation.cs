/*
 * Each call sends a report or copy command with checkError true, so any status other than Ok or
 * CardOperationAccepted surfaces as a DeviceException from SendData. The period report needs two
 * commands in order.
 */
using System;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.ApiFiskalPRO
{
  internal class FiskalProReportOperation : IFiskalProReportOperation
  {
    private readonly IFiskalPRO _fiskalPRO;

    public FiskalProReportOperation(IFiskalPRO fiskalPRO)
    {
      _fiskalPRO = fiskalPRO;
    }

    public void DoLastReceiptCopy()
    {
      _fiskalPRO.SendData("FDCOPY", true);
    }

    public void PrintXReportDocument()
    {
      _fiskalPRO.SendData("FXREPF", true);
    }

    public void PrintPeriodDocument(DateTime from, DateTime to)
    {
      // The start date goes with FXREPF and the end date with FXREPT, each as eight digits in
      // yyyyMMdd order. If the first command fails, the second is never sent.
      _fiskalPRO.SendData("FXREPF" + string.Format("{0:yyyyMMdd}", from), true);
      _fiskalPRO.SendData("FXREPT" + string.Format("{0:yyyyMMdd}", to), true);
    }

    public void PrintZReportDocument()
    {
      _fiskalPRO.SendData("FZREP", true);
    }
  }
}

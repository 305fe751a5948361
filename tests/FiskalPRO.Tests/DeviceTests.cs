/*
 * Drives a cash register created by the plug-in against a test device reached through Till,
 * checking connection state, cash sums, reports, direct commands, and how faults in the device's
 * replies become exceptions with localized texts. Each test builds its own Till and disposes it
 * with using. Flags set on till.Device before a command shape how the device answers that command.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;
using FrontHost;
using Xunit;

namespace FiskalPRO.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void LanConnectionIsOkUntilStoppedAndTheNextCommandReconnects()
        {
            using var till = new Till();

            // A started Till reports Ok, and Stop moves it to Shutdown.
            Assert.Equal(State.Ok, till.Register.GetDeviceInfo().State);
            till.Register.Stop();
            Assert.Equal(State.Shutdown, till.Register.GetDeviceInfo().State);

            // There is no explicit Start after Stop: the X report itself brings the connection
            // back, which shows as Ok again.
            till.Register.DoXReport(new XReportTask(), null, null);
            Assert.Equal(State.Ok, till.Register.GetDeviceInfo().State);

            till.Register.Stop();
            // With the device disposed as well, the next command has nothing to reconnect to, and
            // the failure surfaces as DeviceException.
            till.Device.Dispose();
            Assert.Throws<DeviceException>(() => till.Register.DoXReport(new XReportTask(), null, null));
        }

        [Fact]
        public void StartWithoutReachableDeviceThrowsDeviceNotStarted()
        {
            using var till = new Till(start: false);
            var settings = (CashRegisterSettings)till.Plugin.Factory.DefaultDeviceSettings;
            // Binding to port 0 lets the operating system pick an unused port. Stopping the
            // listener right away leaves that port closed, so Start finds nothing to connect to.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var freePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            till.Register.Setup(new SettingsChange { Port = freePort }.ApplyTo(settings));
            // The method group passes Start itself to Assert.Throws.
            Assert.Throws<DeviceNotStartedException>(till.Register.Start);

            // The default choice, RS232, opens the default COM port by its label.
            till.Register.Setup(new SettingsChange { Connection = "RS232", ComPort = "COM7" }.ApplyTo(settings));
            Assert.Contains("COM7", Assert.Throws<DeviceNotStartedException>(till.Register.Start).Message);
        }

        [Fact]
        public void PayInAndPayOutChangeTheDrawerByTheDifference()
        {
            using var till = new Till();

            // Each call answers the drawer total after it: 0 + 50 = 50, then 50 − 20 = 30, which
            // also matches the device's first drawer.
            Assert.Equal(50m, till.Register.DoPayIn(new PayInTask { Sum = 50 }, null, null).CashSum);
            Assert.Equal(30m, till.Register.DoPayOut(new PayOutTask { Sum = 20 }, null, null).CashSum);
            Assert.Equal(30m, till.Device.Drawer[0]);
        }

        [Fact]
        public void BillAndOpenSessionAnswerTheDrawersCashAndTheRestItsFixedAnswers()
        {
            using var till = new Till();
            till.Register.DoPayIn(new PayInTask { Sum = 15 }, null, null);

            // Both answers echo the 15 paid in, so they read the drawer rather than a fixed value.
            Assert.Equal(15m, till.Register.DoBillCheque(new BillTask(), null).CashSum);
            Assert.Equal(15m, till.Register.DoOpenSession(new OpenSessionTask(), null, null).CashIncomeSum);
            Assert.True(till.Register.GetCashRegisterDriverParameters().IsCustomDuplicateCheckSupported);
            Assert.NotNull(till.Register.GetCashRegisterStatus(new GetCashRegisterStatusTask()));
            Assert.False(till.Register.IsDrawerOpened());
            till.Register.CustomerDisplayText(new CustomerDisplayTextTask());
            till.Register.CustomerDisplayIdle(System.TimeSpan.Zero);
        }

        [Fact]
        public void XReportIsPrinted()
        {
            using var till = new Till();

            till.Register.DoXReport(new XReportTask(), null, null);

            // Received logs the command names the device got, and FXREPF is the one an X report
            // sends.
            Assert.Contains("FXREPF", till.Device.Received);
        }

        [Fact]
        public void SecondZReportOfTheDayGivesItsText()
        {
            using var till = new Till();
            // The first Z report of the day succeeds; only the second is refused with the
            // localized text.
            till.Register.DoZReport(null, new ZReportTask(), null, null);

            var error = Assert.Throws<DeviceException>(() => till.Register.DoZReport(null, new ZReportTask(), null, null));

            Assert.Contains(Language.OnlyOneZReportPerDay, error.Message);
        }

        [Fact]
        public void DirectCommandPrintsReceiptCopyAndAnswersUnknownCodeWithError()
        {
            using var till = new Till();
            till.Register.DoPayIn(new PayInTask { Sum = 10 }, null, null);

            var copy = till.Register.DirectIo(new DirectIoTask { CommandCode = "PrintReceiptCopy" }, null, null);
            var unknown = till.Register.DirectIo(new DirectIoTask { CommandCode = "Reboot" }, null, null);

            // The known code answers a MESSAGE value and sends FDCOPY to the device, while an
            // unknown code does not throw and is answered with an ERROR entry instead.
            Assert.Equal("Copy receipt printed successfully.", copy.Values["MESSAGE"]);
            Assert.Contains("FDCOPY", till.Device.Received);
            Assert.True(unknown.Values.ContainsKey("ERROR"));
            // An empty code, unlike an unknown one, is rejected with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => till.Register.DirectIo(new DirectIoTask { CommandCode = "" }, null, null));
        }

        [Fact]
        public void ReplyWithBadChecksumIsSentThreeTimesThenFails()
        {
            using var till = new Till();
            // Three corrupted replies in a row use up every attempt, so the X report command
            // reaches the device exactly three times before DeviceException.
            till.Device.NoisyReplies = 3;

            Assert.Throws<DeviceException>(() => till.Register.DoXReport(new XReportTask(), null, null));

            Assert.Equal(3, till.Device.Received.Count(c => c == "FXREPF"));
        }

        [Fact]
        public void ReplyCutOffByAClosedLinkFailsWithCommunicationError()
        {
            using var till = new Till();
            till.Device.HangUp = true;

            // Running on a worker task means a plug-in stuck reading the cut-off reply cannot hang
            // the test, and the ten-second wait below bounds it.
            var send = Task.Run(() => Assert.Throws<DeviceException>(() => till.Register.DoXReport(new XReportTask(), null, null)));

            Assert.True(send.Wait(TimeSpan.FromSeconds(10)), "The plug-in still waits for the rest of the reply.");
            // send.Result is the exception that Assert.Throws returned inside the task.
            Assert.Contains(Language.CommunicationError, send.Result.Message);
        }

        [Fact]
        public void PaperErrorGivesItsOwnText()
        {
            using var till = new Till();
            // PaperFault makes the device report a paper problem, which must map to
            // Language.PaperError rather than a generic error.
            till.Device.PaperFault = true;

            var error = Assert.Throws<DeviceException>(() => till.Register.DoXReport(new XReportTask(), null, null));

            Assert.Contains(Language.PaperError, error.Message);
        }
    }
}

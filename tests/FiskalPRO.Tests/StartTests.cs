/*
 * Checks the plug-in's life cycle with the host: what it registers on load and removes on dispose,
 * and how a failed start is reported. It also covers how culture notifications set the thread
 * cultures, and what the register factory and a created register offer.
 */
using System.Globalization;
using System.Linq;
using FrontHost;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;
using Xunit;

namespace FiskalPRO.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRegistersWithTheHostAndDisposeUnregisters()
        {
            // This fixture is not in a using block: the test disposes it itself so it can inspect
            // the host afterwards.
            var fixture = new PluginFixture();
            var operations = fixture.Host.Operations;

            Assert.Single(operations.CashRegisterFactories);
            Assert.Single(operations.ChequeTaskProcessors);
            // The start notification only has to begin with the localized text; more may follow
            // it.
            Assert.Contains(operations.Notifications, n => n.StartsWith(Language.PluginStartedSuccessfully));

            fixture.Dispose();

            Assert.Empty(operations.CashRegisterFactories);
            Assert.Empty(operations.ChequeTaskProcessors);
        }

        [Fact]
        public void FailedStartShowsTheErrorAndAsksToUnload()
        {
            // A host without a notification service makes the plug-in's subscription fail.
            var host = new PluginHost(PluginFixture.DataFolder, new BrokenNotifications());
            using var plugin = host.LoadPlugin();

            // A failed start shows exactly one error beginning with the localized text and asks
            // the host to unload the plug-in.
            Assert.Single(host.Operations.Errors, e => e.StartsWith(Language.PluginFailedToStart));
            Assert.True(host.ShutdownRequested);
        }

        private sealed class BrokenNotifications : Resto.Front.Api.INotificationService
        {
            /// <summary>
            /// Returning null instead of an observable is what makes the plug-in's subscription
            /// fail.
            /// </summary>
            public System.IObservable<(CultureInfo Culture, CultureInfo UICulture)> CurrentCultureChanged => null;
        }

        [Fact]
        public void CultureChangeSetsCulturesAndEmptyOneTakesTheTerminals()
        {
            using var fixture = new PluginFixture();
            var czech = new CultureInfo("cs-CZ");
            var slovak = new CultureInfo("sk-SK");

            fixture.Host.Notifications.ChangeCulture(czech, slovak);
            Assert.Equal(czech, CultureInfo.CurrentCulture);
            Assert.Equal(slovak, CultureInfo.CurrentUICulture);

            // These cultures are swapped against the earlier call, so the asserts below show that
            // they come from the terminal settings.
            fixture.Host.Operations.TerminalSettings = new TerminalSettings(slovak, czech);
            // Null cultures fall back to the terminal's, so the current culture becomes slovak and
            // the UI culture czech.
            fixture.Host.Notifications.ChangeCulture(null, null);
            Assert.Equal(slovak, CultureInfo.CurrentCulture);
            Assert.Equal(czech, CultureInfo.CurrentUICulture);
        }

        [Fact]
        public void FactoryOffersTheRegisterModel()
        {
            using var fixture = new PluginFixture();
            var factory = fixture.Factory;
            var settings = (CashRegisterSettings)factory.DefaultDeviceSettings;

            Assert.Equal("Resto.Front.Api.FiskalPROCashRegisterPlugin", factory.FactoryCode);
            var comPorts = settings.Settings.OfType<DeviceCustomEnumSetting>().Single(s => s.Name == "ListComPortSetting").Values;
            // There are fifty labels, COM1 through COM50, with COM1 preselected.
            Assert.Equal(50, comPorts.Count);
            Assert.Equal("COM1", comPorts.Single(v => v.IsDefault).Label);
            Assert.Equal("COM50", comPorts.Last().Label);
            Assert.Equal(new[] { ("1", Language.Cash), ("2", Language.Card), ("3", Language.Voucher) },
                settings.FiscalRegisterPaymentTypes.Select(p => (p.Id, p.Name)));
            // Tax items are ids 1 to 7, in order.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, settings.FiscalRegisterTaxItems.Select(t => t.Id));
        }

        [Fact]
        public void QueryInfoListsPrintReceiptCopyWithItsText()
        {
            using var fixture = new PluginFixture();

            var info = fixture.CreateRegister().GetQueryInfo();

            // PrintReceiptCopy is the only supported command, and it is named by its localized
            // text.
            var command = Assert.Single(info.SupportedCommands);
            Assert.Equal(("PrintReceiptCopy", Language.PrintReceiptCopy), (command.Code, command.Name));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using FrontHost;
using Resto.Front.Api;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Devices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FiskalPRO.Tests
{
    /// <summary>
    /// The plug-in loaded by the host stand-in, with its registered factory.
    /// </summary>
    public sealed class PluginFixture : IDisposable
    {
        /// <summary>
        /// The plug-in keeps its data folder for the whole process, so all tests share one.
        /// </summary>
        public static readonly string DataFolder = Directory.CreateTempSubdirectory("fiskalpro-tests").FullName;

        public PluginHost Host { get; }
        public IFrontPlugin Plugin { get; }
        public ICashRegisterFactory Factory => Host.Operations.CashRegisterFactories.Single();

        public PluginFixture()
        {
            Host = new PluginHost(DataFolder);
            Plugin = Host.LoadPlugin();
        }

        public ICashRegister CreateRegister() =>
            Factory.Create(Guid.NewGuid(), (CashRegisterSettings)Factory.DefaultDeviceSettings);

        public void Dispose() => Plugin.Dispose();
    }
}

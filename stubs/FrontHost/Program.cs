// The front terminal stand-in as a console program: it loads the plug-in, creates a register
// from the factory that the plug-in registered, then performs the cashier's actions from a JSON
// file (see sample.json) as the terminal would, printing each result.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using FrontHost;
using Resto.Front.Api.Data.Device.Settings;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Devices;

var options = new JsonSerializerOptions(JsonSerializerDefaults.Web)
{
    Converters = { new JsonStringEnumConverter() },
    Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
};
var session = JsonSerializer.Deserialize<Session>(File.ReadAllText(args[0]), options);
var host = new PluginHost(session.DataFolder ?? Path.Combine(Path.GetTempPath(), "FrontHost"));
foreach (var order in session.Orders) host.Operations.Orders[order.Id] = order;
foreach (var product in session.Products) host.Operations.Products[product.Id] = product;

using var plugin = host.LoadPlugin();
if (host.ShutdownRequested)
{
    Console.WriteLine("The plug-in asked to be unloaded.");
    return 1;
}
var factory = host.Operations.CashRegisterFactories.Single();
var settings = (CashRegisterSettings)factory.DefaultDeviceSettings;
var register = factory.Create(Guid.NewGuid(), settings);
OperationDataContext context = null;

foreach (var action in session.Actions)
{
    Console.WriteLine($"== {action.Action}");
    try
    {
        object result = action.Action switch
        {
            "Setup" => Do(() => register.Setup(settings = action.Settings.ApplyTo(settings))),
            "Start" => Do(register.Start),
            "Stop" => Do(register.Stop),
            "RemoveDevice" => Do(register.RemoveDevice),
            "DeviceInfo" => register.GetDeviceInfo(),
            "PayIn" => register.DoPayIn(new PayInTask { Sum = action.Sum }, null, null),
            "PayOut" => register.DoPayOut(new PayOutTask { Sum = action.Sum }, null, null),
            "XReport" => register.DoXReport(new XReportTask(), null, null),
            "ZReport" => register.DoZReport(null, new ZReportTask(), null, null),
            "Cheque" => Cheque(action),
            "Bill" => register.DoBillCheque(new BillTask(), null),
            "OpenSession" => register.DoOpenSession(new OpenSessionTask(), null, null),
            "DirectCommand" => register.DirectIo(new DirectIoTask { CommandCode = action.Code }, null, null),
            "QueryInfo" => register.GetQueryInfo(),
            "DriverParameters" => register.GetCashRegisterDriverParameters(),
            "Status" => register.GetCashRegisterStatus(new GetCashRegisterStatusTask()),
            "DrawerOpened" => register.IsDrawerOpened(),
            "Culture" => Do(() => host.Notifications.ChangeCulture(Culture(action.Culture), Culture(action.UiCulture))),
            _ => throw new ArgumentException($"Unknown action {action.Action}")
        };
        Console.WriteLine($"=> {JsonSerializer.Serialize(result, options)}");
    }
    catch (Exception e)
    {
        Console.WriteLine($"=> {e.GetType().Name}: {e.Message}");
    }
}
return 0;

// A cheque marked as a retry keeps the operation data context of the try before.
object Cheque(HostAction action)
{
    if (!action.Retry || context == null)
    {
        context = new OperationDataContext();
    }
    return host.DoCheque(register, action.Cheque, action.PastOrderId, context);
}

static string Do(Action action)
{
    action();
    return "done";
}

static CultureInfo Culture(string name) => name == null ? null : new CultureInfo(name);

internal sealed class Session
{
    public string DataFolder { get; set; }
    public List<HostOrder> Orders { get; set; } = new();
    public List<HostProduct> Products { get; set; } = new();
    public List<HostAction> Actions { get; set; } = new();
}

internal sealed class HostAction
{
    public string Action { get; set; }
    public SettingsChange Settings { get; set; }
    public decimal Sum { get; set; }
    public ChequeTask Cheque { get; set; }
    public Guid? PastOrderId { get; set; }
    public bool Retry { get; set; }
    public string Code { get; set; }
    public string Culture { get; set; }
    public string UiCulture { get; set; }
}

// The FiskalPRO device stand-in as a console program: a TCP port on 127.0.0.1 (default 13000,
// the plug-in's default) or the path of a serial device.
using System;
using System.Threading;
using FiskalProDevice;

var where = args.Length > 0 ? args[0] : "13000";
if (int.TryParse(where, out var port))
{
    using var server = new DeviceServer(port);
    Console.WriteLine($"FiskalPRO device stand-in listening on 127.0.0.1:{server.Port}");
    Thread.Sleep(Timeout.Infinite);
}
else
{
    Console.WriteLine($"FiskalPRO device stand-in on {where}");
    DeviceServer.ServeSerial(where);
}

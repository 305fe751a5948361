// Stand-in for the FiskalPRO fiscal printer: it speaks the device's framing over TCP on 127.0.0.1
// or over a serial device, keeps its own documents and drawer, answers from them and prints what
// a printer would print on its console. FTUID begins every document: one still open then was never
// closed and is dropped. A deposit line (FITEMHOZ) is booked in the drawer like a payment, on the
// index its FITEMV names. The status codes and document types are the numbers in stubs/README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FiskalProDevice
{
    public sealed class DeviceServer : IDisposable
    {
        private const byte Ok = 0x06, PaperError = 0x02, CommandNotAllowed = 0x0B, OnlyOneZReportPerDay = 0x0D, InvalidVatIndex = 0x13;
        private const int MoneyOut = 6, StornoInvoice = 4;

        private static readonly Encoding Cp1250;
        private readonly TcpListener _listener;
        private readonly object _lock = new();

        static DeviceServer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Cp1250 = Encoding.GetEncoding(1250);
        }

        /// <summary>
        /// Every command received, in order.
        /// </summary>
        public List<string> Received { get; } = new();

        /// <summary>
        /// The amounts booked in the drawer by payment index 1 to 10.
        /// </summary>
        public decimal[] Drawer { get; } = new decimal[10];

        public List<Document> Closed { get; } = new();

        /// <summary>
        /// A paper fault: printing commands answer PaperError while it lasts.
        /// </summary>
        public bool PaperFault { get; set; }

        /// <summary>
        /// Line noise: this many of the next replies go out with a wrong checksum.
        /// </summary>
        public int NoisyReplies { get; set; }

        /// <summary>
        /// A dropped link: the next reply stops after its length and the link is closed.
        /// </summary>
        public bool HangUp { get; set; }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private Document _open, _pending = new();
        private DateTime? _lastZReport;

        public DeviceServer(int port = 0)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private DeviceServer() { }

        /// <summary>
        /// Serves a serial device, e.g. one end of a pty pair, until it closes.
        /// </summary>
        public static void ServeSerial(string path)
        {
            using var port = new SerialPort(path);
            port.Open();
            new DeviceServer().Serve(port.BaseStream);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() =>
                    {
                        using (client)
                        {
                            Serve(client.GetStream());
                        }
                    }) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException or InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(Stream stream)
        {
            try
            {
                while (true)
                {
                    if (ReadByte(stream) != 1 || ReadByte(stream) != 1)
                    {
                        continue;
                    }
                    var length = ReadByte(stream) * 256 + ReadByte(stream);
                    var payload = new byte[length];
                    stream.ReadExactly(payload);
                    var lrc = ReadByte(stream);
                    var command = Cp1250.GetString(payload);
                    byte[] reply;
                    bool hangUp;
                    lock (_lock)
                    {
                        hangUp = HangUp;
                        HangUp = false;
                        Received.Add(command);
                        Console.WriteLine($"<< {command}");
                        reply = Cp1250.GetBytes(lrc == Lrc(payload) ? Answer(command) : ((char)CommandNotAllowed).ToString());
                        lrc = Lrc(reply);
                        if (NoisyReplies > 0)
                        {
                            NoisyReplies--;
                            lrc ^= 0xFF;
                        }
                    }
                    if (hangUp)
                    {
                        stream.Write([(byte)(reply.Length / 256), (byte)(reply.Length % 256)]);
                        return;
                    }
                    stream.Write([(byte)(reply.Length / 256), (byte)(reply.Length % 256), .. reply, (byte)lrc]);
                }
            }
            catch (Exception e) when (e is IOException or EndOfStreamException or ObjectDisposedException)
            {
                // The plug-in closed the link.
            }
        }

        private static int ReadByte(Stream stream)
        {
            var value = stream.ReadByte();
            return value < 0 ? throw new EndOfStreamException() : value;
        }

        private static int Lrc(byte[] bytes) => bytes.Aggregate(0, (lrc, b) => lrc ^ b);

        private string Answer(string command)
        {
            var name = new[] { "FTEKASASTATE", "FTDOCINFO", "FRVATINFO", "FRDRAWER", "FTCLOSE", "FSIMPNR", "FTREFNR", "FTFOOTER",
                    "FTHEAD", "FTOPEN", "FTOTA", "FXREPF", "FDCOPY", "FRSTAT", "FRINFO", "FTEXT", "FZREP", "FTUID",
                    "FPAYR", "FPAYC", "FPAYI", "FPAYA", "FPAYE" }
                .FirstOrDefault(command.StartsWith) ?? command.Substring(0, Math.Min(6, command.Length));
            var value = command.Substring(name.Length);
            switch (name)
            {
                case "FRDRAWER":
                    var amounts = Drawer.Select(a => a.ToString(CultureInfo.InvariantCulture)).ToList();
                    return string.Join(";", amounts.Append(Lrc(Cp1250.GetBytes(string.Join(";", amounts))).ToString("X2")));
                case "FTDOCINFO":
                    return Closed.LastOrDefault()?.Info ?? string.Empty;
                case "FRSTAT":
                    return $"DOCUMENT {(_open == null ? "CLOSED" : "OPEN")}\nDOCUMENTS {Closed.Count}\nPAPER {(PaperFault ? "ERROR" : "OK")}";
                case "FRVATINFO":
                    return "1:23;2:5;3:0;4:19;5:0;6:20;7:10";
                case "FRINFO":
                    return $"FiskalPRO device stand-in\nLAST Z REPORT {_lastZReport:yyyy-MM-dd}";
                case "FTEKASASTATE":
                    return "ONLINE";
                case "FTUID":
                    if (_open != null)
                    {
                        Console.WriteLine($"DOCUMENT UID {_open.Uid} DROPPED UNFINISHED");
                        _open = null;
                    }
                    _pending = new Document { Uid = value };
                    return Status(Ok);
                case "FSIMPNR":
                    _pending.Integrator = value;
                    return Status(Ok);
                case "FTREFNR":
                    _pending.Reference = value;
                    return Status(Ok);
                case "FTOPEN":
                    if (_open != null)
                    {
                        return Status(CommandNotAllowed);
                    }
                    _open = _pending;
                    _pending = new Document();
                    _open.Type = int.Parse(value);
                    return Status(Ok);
                case "FXREPF":
                    return Print(() => $"X REPORT\n{DrawerText()}");
                case "FZREP":
                    if (_lastZReport == DateTime.Today)
                    {
                        return Status(OnlyOneZReportPerDay);
                    }
                    var z = Print(() => $"Z REPORT\n{DrawerText()}");
                    _lastZReport = DateTime.Today;
                    return z;
                case "FDCOPY":
                    var last = Closed.LastOrDefault();
                    return last == null ? Status(CommandNotAllowed) : Print(() => "COPY\n" + last.Text);
            }

            return _open == null ? Status(CommandNotAllowed) : Document(name, value);
        }

        /// <summary>
        /// A command inside the open document.
        /// </summary>
        private string Document(string name, string value)
        {
            switch (name)
            {
                case "FITEMA":
                    _open.ItemAmount = Amount(value);
                    break;
                case "FITEMH" when value == "OZ":
                    _open.Deposit = true;
                    break;
                case "FITEMV" when _open.Deposit:
                    _open.Payments.Add((int.Parse(value), _open.ItemAmount));
                    _open.Deposit = false;
                    break;
                case "FITEMV" or "FIDISV" when !int.TryParse(value, out var vat) || vat is < 1 or > 7:
                    return Status(InvalidVatIndex);
                case "FTCLOSE":
                    return Print(Close);
                case "FPAYI":
                    _open.PaymentIndex = int.Parse(value);
                    break;
                case "FPAYA":
                    _open.Payments.Add((_open.PaymentIndex, Amount(value)));
                    break;
                case "FTOTA":
                    _open.Total = Amount(value);
                    break;
            }
            _open.Lines.Add(name + value);
            return Status(Ok);
        }

        private string Close()
        {
            var sign = _open.Type is MoneyOut or StornoInvoice ? -1 : 1;
            foreach (var (index, amount) in _open.Payments)
            {
                Drawer[index - 1] += sign * amount;
            }
            _open.Number = Closed.Count + 1;
            _open.ReceiptId = $"O-{Guid.NewGuid():N}";
            Closed.Add(_open);
            _open = null;
            return Closed.Last().Text;
        }

        /// <summary>
        /// Prints on the console, unless the paper is at fault.
        /// </summary>
        private string Print(Func<string> text)
        {
            if (PaperFault)
            {
                return Status(PaperError);
            }
            Console.WriteLine(text());
            return Status(Ok);
        }

        private string DrawerText() => string.Join("\n", Drawer.Select((a, i) => $"PAYMENT {i + 1}: {a.ToString(CultureInfo.InvariantCulture)}"));

        private static decimal Amount(string value) => decimal.Parse(value, CultureInfo.InvariantCulture);

        private static string Status(byte code) => ((char)code).ToString();

        public void Dispose() => _listener?.Stop();
    }

    public sealed class Document
    {
        public string Uid { get; set; }
        public string Integrator { get; set; }
        public string Reference { get; set; }
        public int Type { get; set; }
        public int Number { get; set; }
        public string ReceiptId { get; set; }
        public decimal Total { get; set; }
        public int PaymentIndex { get; set; }

        /// <summary>
        /// The item line being sent: its amount, and whether FITEMHOZ marks it as a deposit, whose
        /// FITEMV names the payment index that the amount is booked on.
        /// </summary>
        public decimal ItemAmount { get; set; }
        public bool Deposit { get; set; }
        public List<(int Index, decimal Amount)> Payments { get; } = new();
        public List<string> Lines { get; } = new();

        /// <summary>
        /// Lines split by '\n': the OKP on line 4 and the receipt id on line 5.
        /// </summary>
        public string Info => $"DOCUMENT {Number}\nTYPE {Type}\nUID {Uid}\nTOTAL {Total.ToString(CultureInfo.InvariantCulture)}\nOKP-{Number:D8}\n{ReceiptId}";

        public string Text => $"DOCUMENT {Number} TYPE {Type} UID {Uid} INTEGRATOR {Integrator} REFERENCE {Reference}\n{string.Join("\n", Lines)}\nRECEIPT {ReceiptId}";
    }
}

/*
 * Sends text commands to a FiskalPRO device over a serial port or TCP and returns its text reply.
 * Start chooses the transport and opens it, and must run before SendData. SendData frames the
 * command, reopens a dropped link and hands off to SendDataInternal. That method writes the frame,
 * reads a length-prefixed reply, checks its XOR checksum and, on request, its leading status byte.
 * The port or client and the shared _dataStream are replaced by Open and Connect and released by
 * Stop and Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.Api;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project.ApiFiskalPRO
{
  internal class FiskalProBase : IFiskalPRO, IDisposable
  {
    /// <summary>
    /// 90 s, applied to the serial port and to the TCP client. For TCP, Open then sets the stream's
    /// own read timeout to 60 s.
    /// </summary>
    private const int _baseReadTimeout = 90000;

    private readonly ILog _log;

    private CommunicationType CommunicationType { get; set; }

    private SerialPort _serialPort;
    private TcpClient _tcpClient;
    private Stream _dataStream;

    private string _hostName;
    private int _port;

    public FiskalProBase(IPluginContextWrapper pluginContext)
    {
      _log = pluginContext.Log;
    }

    /// <summary>
    /// For a serial link the ip argument holds the port name and port is ignored. Exceptions from
    /// the first Open reach the caller unwrapped, because Open runs outside SendData's try block.
    /// </summary>
    public void Start(CommunicationType communicationType, string ip, int port)
    {
      if (communicationType == CommunicationType.SerialPort)
      {
        _serialPort = new SerialPort(ip)
        {
          ReadTimeout = _baseReadTimeout
        };

        CommunicationType = CommunicationType.SerialPort;
      }

      if (communicationType == CommunicationType.TCP)
      {
        _tcpClient = new TcpClient
        {
          NoDelay = true
        };

        _tcpClient.Client.NoDelay = true;

        _tcpClient.ReceiveTimeout = _baseReadTimeout;
        _tcpClient.SendTimeout = 30000;

        _hostName = ip;
        _port = port;

        CommunicationType = CommunicationType.TCP;
      }

      this.Open();
    }

    /// <summary>
    /// For TCP, Connected reflects the last socket operation, so a peer that has hung up can still
    /// read as connected. DiscardBuffers detects that case before each write.
    /// </summary>
    public bool IsWorking()
    {
      if (CommunicationType == CommunicationType.SerialPort)
      {
        if (_serialPort == null)
        {
          return false;
        }
        if (_serialPort.IsOpen)
        {
          return true;
        }
      }
      else
      {
        if (_tcpClient == null)
        {
          return false;
        }
        if (_tcpClient.Connected)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The TCP stream is closed only while the client still reports Connected.
    /// </summary>
    public void Stop()
    {
      if (_serialPort != null && _serialPort.IsOpen)
      {
        _serialPort.Close();
      }

      if (_tcpClient != null && _tcpClient.Connected)
      {
        _tcpClient.Close();

        _dataStream.Close();
      }
    }

    public string SendData(string data, bool checkError)
    {
      _log.DebugInfo("SEND DATA: ", data);

      var framedData = PrepareSendData(data);

      // Two retries allow up to three attempts, resending the same frame. Only UnknownErrorCode
      // triggers a retry; a checksum mismatch produces it.
      var nbRetries = 2;

      do
      {
        try
        {
          if (!IsWorking())
          {
            // Reconnects first if the link was closed or dropped between commands; a TCP client
            // connects only once, so Connect replaces it.
            if (CommunicationType == CommunicationType.TCP)
            {
              Connect();
            }
            else
            {
              this.Open();
            }
          }

          return SendDataInternal(framedData, checkError);
        }
        catch (FiskalProException e)
        {
          if (e.Code == ReturnCode.UnknownErrorCode && nbRetries > 0)
          {
            nbRetries--;

            continue;
          }

          // Any other device code, or an UnknownErrorCode once the retries are spent, ends here.
          _log.DebugError("FiskalProException", e);

          throw new DeviceException(e.Message);
        }
        catch (Exception e)
        {
          // Timeouts, socket errors, failed reconnects and an empty reply (index error on the
          // status byte) are wrapped without retry.
          _log.DebugError("Exception", e);

          throw new DeviceException(e.Message);
        }
      }
      while (true);
    }

    /// <summary>
    /// Formats with a dot decimal separator whatever the current culture, for example 12.5m becomes
    /// "12.5".
    /// </summary>
    public string InvariantValue(decimal value)
    {
      return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private void Open()
    {
      if (CommunicationType == CommunicationType.SerialPort)
      {
        _serialPort.Open();
        _dataStream = _serialPort.BaseStream;
      }

      if (CommunicationType == CommunicationType.TCP)
      {
        _tcpClient.Connect(_hostName, _port);
        _dataStream = _tcpClient.GetStream();

        // These stream timeouts (60 s read, 30 s write) are what actually bound each read and
        // write on TCP.
        _dataStream.ReadTimeout = 60000;
        _dataStream.WriteTimeout = 30000;
      }
    }

    /// <summary>
    /// Builds the outgoing frame as two bytes of 1, a two-byte big-endian payload length, the
    /// payload in Windows-1250, and an LRC byte. For example, "FZREP" becomes 01 01 00 05, then the
    /// five command bytes, then their LRC.
    /// </summary>
    private byte[] PrepareSendData(string data)
    {
      var frame = new MemoryStream();

      var payload = Encoding.GetEncoding(1250).GetBytes(data);

      frame.WriteByte(1);
      frame.WriteByte(1);
      frame.WriteByte((byte)(payload.Length / 256));
      frame.WriteByte((byte)(payload.Length % 256));

      frame.Write(payload, 0, payload.Length);
      // The checksum covers only the payload, not the header bytes.
      frame.WriteByte(LRC(payload));

      var output = frame.ToArray();

      frame.Dispose();

      return output;
    }

    /// <summary>
    /// Reads a reply framed as a two-byte length, the payload and one LRC byte; unlike the request,
    /// it carries no leading pair of 1 bytes.
    /// </summary>
    private string SendDataInternal(byte[] data, bool checkError)
    {
      // Clears stale serial data, or replaces a TCP link the peer has closed, so the reply read
      // next belongs to this command.
      DiscardBuffers();

      _dataStream.Flush();

      _dataStream.Write(data, 0, data.Length);
      
      var lengthHigh = _dataStream.ReadByte();
      var lengthLow = _dataStream.ReadByte();

      // A link closed by the peer reads -1, and Read below returns 0 once it is closed.
      if (lengthHigh < 0 || lengthLow < 0)
      {
        throw FiskalProException.Create(ReturnCode.CommunicationError);
      }

      // High byte first: for example, 0x01 then 0x2C gives 256 + 44 = 300 payload bytes.
      var length = lengthHigh * 256 + lengthLow;

      var i = 0;

      var receivedData = new byte[length];

      // Read may return fewer bytes than requested, so it loops until the full length has arrived.
      while (i < length)
      {
        var read = _dataStream.Read(receivedData, i, length - i);
        if (read == 0)
        {
          throw FiskalProException.Create(ReturnCode.CommunicationError);
        }

        i += read;
      }

      // At end of stream ReadByte returns -1, which never equals a byte LRC. That case is reported
      // as a checksum mismatch.
      var receivedLrc = _dataStream.ReadByte();

      if (LRC(receivedData) != receivedLrc)
      {
        // Uses UnknownErrorCode so that SendData resends the command.
        throw FiskalProException.Create(ReturnCode.UnknownErrorCode);
      }

      var received = Encoding.GetEncoding(1250).GetString(receivedData);

      _log.DebugInfo("RECEIVED DATA", received);

      // Status queries pass false and get the raw reply even when it reports an error.
      if (!checkError)
      {
        return received;
      }

      // The first payload byte is the device status. Only Ok and CardOperationAccepted count as
      // success; every other value, CardOperationInProcess included, is thrown.
      var status = (ReturnCode)receivedData[0];

      switch (status)
      {
        case ReturnCode.Ok:
        case ReturnCode.CardOperationAccepted:
          {
            return received;
          }
      }

      var error = FiskalProException.Create(status);

      _log.DebugError(string.Format("RECEIVED ERROR  CODE{0}", error.Code), error.Message);

      throw error;
    }

    /// <summary>
    /// Poll with a zero timeout and SelectRead is true when data is waiting or the peer has closed.
    /// A zero-byte peek tells the two apart, and only the closed case reconnects.
    /// </summary>
    private void DiscardBuffers()
    {
      if (CommunicationType == CommunicationType.SerialPort)
      {
        this._serialPort.DiscardInBuffer();
        this._serialPort.DiscardOutBuffer();
      }
      else if (CommunicationType == CommunicationType.TCP)
      {
        var isConnected = _tcpClient.Client.Poll(0, SelectMode.SelectRead);

        if (isConnected)
        {
          var buff = new byte[1];

          if (_tcpClient.Client.Receive(buff, SocketFlags.Peek) == 0)
          {
            Connect();
          }
        }
      }
    }

    /// <summary>
    /// A closed TcpClient cannot connect again, so this builds a new client with 60 s and 30 s
    /// timeouts, connects it, and only then releases the old stream.
    /// </summary>
    private void Connect()
    {
      _tcpClient.Close();
      _tcpClient = new TcpClient
      {
        ReceiveTimeout = 60000,
        SendTimeout = 30000
      };
      _tcpClient.Connect(_hostName, _port);
      _dataStream?.Close();
      _dataStream?.Dispose();
      _dataStream = _tcpClient.GetStream();
      _dataStream.ReadTimeout = 60000;
      _dataStream.WriteTimeout = 30000;
    }

    /// <summary>
    /// XOR of all bytes; an empty array gives 0. For example, 0x46 ^ 0x5A = 0x1C.
    /// </summary>
    private byte LRC(byte[] bytes)
    {
      byte lrc = 0;

      for (var i = 0; i < bytes.Length; i++)
      {
        lrc ^= bytes[i];
      }

      return lrc;
    }

    /// <summary>
    /// Stop closes the open links first; the serial port, and for TCP the stream, are then
    /// disposed.
    /// </summary>
    public void Dispose()
    {
      this.Stop();

      this._serialPort?.Dispose();

      if (_tcpClient != null)
      {
        _dataStream.Dispose();
      }
    }
  }
}

using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Talvevex.Communication
{
  /// <summary>
  /// Sends commands to the Perf board over TCP.
  /// </summary>
  public class DemoPerfTcpClient
  {

    private int port;

    private string hostname;

    public DemoPerfTcpClient(string hostname, int port)
    {
      this.hostname = hostname;
      DemoSettingsFile demoSettingsFile = new DemoSettingsFile();
      // The port passed as an argument is ignored; the port always comes from the demo settings
      // file.
      this.port = demoSettingsFile.Data.PortNumber;
    }

    /// <summary>
    /// Milliseconds to wait for the reply; 0 waits without limit.
    /// </summary>
    public int ReceiveTimeout { get; set; }

    /// <summary>
    /// sends a packet and receives a reply
    /// </summary>
    public byte[] SendReceive(byte[] sendData)
    {
      byte[] replyData = null;
      TcpClient tcpClient = null;
      NetworkStream networkStream = null;

      try
      {
        tcpClient = new TcpClient();
        tcpClient.ReceiveTimeout = this.ReceiveTimeout;
        tcpClient.Connect(this.hostname, this.port);
        networkStream = tcpClient.GetStream();
        // A new connection is made for each packet and carries one exchange.
        networkStream.Write(sendData, 0, sendData.Length);

        replyData = new byte[Command.PacketSize];
        // A single Read may return fewer than seven bytes; that case is treated as a failure.
        int bytesReceived = networkStream.Read(replyData, 0, replyData.Length);

        if( bytesReceived != Command.PacketSize)
        {
          throw new Exception();
        }

      }
      catch
      {
        // Any failure, including connect, write, read or a short reply, gives null instead of an
        // exception.
        replyData = null;
      }
      finally
      {
        if (networkStream != null)
          networkStream.Close();

        if (tcpClient != null)
          tcpClient.Close();
      }

      return replyData;
    

    }
  }
}

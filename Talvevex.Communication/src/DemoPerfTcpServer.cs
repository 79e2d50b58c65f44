using System.Windows.Forms;
using System;
using System.Threading;
using System.Net.Sockets;
using System.Net;

namespace Talvevex.Communication
{
  /// <summary>
  /// Opens a TcpServer that emulates a perf board
  /// </summary>
  public class DemoPerfTcpServer
  {
    bool stop=false;
    Thread m_Thread = null;
    TcpListener tcpListener = null;

    DemoPerfBoard demoPerfBoard = new DemoPerfBoard();

    /// <summary>
    /// Creates a new TCP server 
    /// </summary>
    /// <param name="hostname"></param>
    /// <param name="port"></param>
    public DemoPerfTcpServer(string hostname, int port)
    {
      DemoSettingsFile demoSettingsFile = new DemoSettingsFile();
      // hostname must be a literal IP address for IPAddress.Parse; the port comes from settings
      // and the argument is ignored.
      tcpListener = new TcpListener(IPAddress.Parse( hostname), demoSettingsFile.Data.PortNumber);
	}

    /// <summary>
    /// return true if the thread is already running
    /// </summary>
    public bool IsStarted
    {
      // The worker sets m_Thread back to null when it exits, so this also reports false after the
      // loop ends on its own.
      get { return m_Thread == null ? false: true; }
    }

    public void Start()
    {
      try
      {
        if (IsStarted)
          Stop();

        // Must be cleared before the new thread starts, or the loop exits at once.
        stop = false;

        // the Tcp object can only start once
        tcpListener.Start();

        // but we can create a number of threads
        m_Thread = new Thread(new ThreadStart(threadFunc));
        m_Thread.Start();
      }
      catch (Exception e)
      {
        // Errors are shown to the user and not rethrown, so the caller cannot tell from Start
        // whether it succeeded.
        string message = string.Format("Unable to start the virtual Perf board.\n" +
          "Please go to Menu > Demo Settings... and try changing the port number.\n\n" + 
          "'{0}'", e.Message);

        MessageBox.Show(message,
          "Demo TCP Server",
          MessageBoxButtons.OK,
          MessageBoxIcon.Exclamation);
      }


    }

    public void Stop()
    {
      stop = true;
      // Stopping the listener makes the blocked AcceptTcpClient throw, which ends the worker loop.
      tcpListener.Stop();

      // Waits at most about 5 seconds (50 x 100 ms) for the worker to clear m_Thread.
      for (int i = 0; i < 50 && IsStarted; i++)
      {
        Thread.Sleep(100);
      }
    }


    // This is the main thread function.
    // The function loops until a break flag is set.
    private void threadFunc()
    {
      try
      {
        Byte[] bytes = new Byte[Command.PacketSize];
        while (!stop)
        {
          using (TcpClient client = tcpListener.AcceptTcpClient())
          {
            // A client that drops or resets its connection ends only its own exchange.
            try
            {
              using (NetworkStream stream = client.GetStream())
              {
                // read what we are given
                int bytesReceived = stream.Read(bytes, 0, bytes.Length);

                // Shorter reads are dropped without a reply, so the client's Read gets no data.
                if( bytesReceived == Command.PacketSize)
                {
                  // process the command
                  byte[] returnMessage = demoPerfBoard.ProcessCommand(bytes);

                  // introduce a small delay to simulate the real Perf board
                  Thread.Sleep(35);

                  // send it back
                  stream.Write(returnMessage, 0, returnMessage.Length);
                }
              }
            }
            catch (System.IO.IOException)
            {
            }
          }
        } 
      }
      catch
      {
        // nothing
      }
      finally
      {
        m_Thread = null;
      }
    }

    public void Create(int switches)
    {
      demoPerfBoard.Create(switches);
    }

    public void Open(ToolString toolString)
    {
      demoPerfBoard.Open(toolString);
    }

    public void SetError(ErrorType errorType, int toolStringIndex)
    {
      demoPerfBoard.SetError(errorType, toolStringIndex);
    }

    public void ResetError()
    {
      demoPerfBoard.ResetError();
    }
  }
}

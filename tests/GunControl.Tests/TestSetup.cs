using Xunit;

// The tests share the virtual board's settings file, its TCP port and the WinForms message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the test classes share outside the windows.</summary>
public static class TestSetup
{
    /// <summary>A TCP port that is free on the loopback address.</summary>
    public static int FreePort()
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>Puts a file back as a test found it; old is null when there was none.</summary>
    public static void Restore(string file, byte[] old)
    {
        if (old == null)
            System.IO.File.Delete(file);
        else
            System.IO.File.WriteAllBytes(file, old);
    }
}

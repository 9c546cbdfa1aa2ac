using System.Diagnostics;

namespace vPOSRetail.Tests;

/// <summary>
/// A serial pair made by socat: the library opens Port, the device stand-in opens Device.
/// </summary>
public sealed class SocatPair : IDisposable
{
    public string Port { get; }
    public string Device { get; }

    private readonly Process process;

    public SocatPair()
    {
        string name = Path.Combine(Path.GetTempPath(), $"vpos-{Guid.NewGuid():N}");
        (Port, Device) = (name + "-com", name + "-device");
        // socat joins two ptys. With raw and echo=0, bytes pass unchanged and nothing echoes back
        // to the sender.
        process = Process.Start("socat", [$"pty,raw,echo=0,link={Port}", $"pty,raw,echo=0,link={Device}"]);
        // Waits up to 100 × 50 ms = 5 seconds for both links, without throwing if they never
        // appear.
        for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(Device)); i++)
            Thread.Sleep(50);
    }

    public void Dispose() => process.Kill();
}

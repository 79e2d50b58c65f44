using System;

namespace Talvevex.Communication
{
  /// <summary>
  /// A serializable class
  /// </summary>
  [Serializable]
  public class DemoSettings
  {
    /// <summary>
    /// Default port used by both the demo client and the demo server when the settings file does
    /// not override it.
    /// </summary>
    public int PortNumber = 12000;

    public DemoSettings()
    {

    }
  }
}

using System.IO.Ports;
using System.Windows.Forms;
using Talvevex.ControlFire.Resources;
using Talvevex.Communication;


namespace Talvevex.ControlFire
{
}

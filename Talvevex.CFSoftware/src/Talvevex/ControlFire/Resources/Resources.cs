// Named by the "using Talvevex.ControlFire.Resources;" lines of the operations; nothing in it is used.
namespace Talvevex.ControlFire.Resources
{
}

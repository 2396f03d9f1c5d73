using System.Windows.Threading;
using System.Runtime.CompilerServices;

using CplClient;

namespace Devices.Shared
{
}

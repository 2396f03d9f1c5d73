using Devices.CplParameters;
using CplClient;

namespace Devices
{
}

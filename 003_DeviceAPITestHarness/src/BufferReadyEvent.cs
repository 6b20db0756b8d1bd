/*
 * Declares a callback signature that passes a byte array to its handler.
 */
using System.ServiceModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;

namespace DeviceAPITestHarness
{
    public delegate void BufferReadyEvent(byte[] data);

}

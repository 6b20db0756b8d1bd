using System.Windows;
using System.Windows.Controls;

namespace DeviceAPITestHarness
{
    /// <summary>
    /// Values are fixed integers, so a stored or passed number keeps its icon if members are
    /// reordered.
    /// </summary>
    public enum CustomMessageDisplayIcon
    {
        NoIcon = 0,
        Default = 1,
        Success = 2,
        Failure = 3
    }
}

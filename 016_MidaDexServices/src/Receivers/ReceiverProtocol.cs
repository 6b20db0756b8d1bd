/*
 * Gives each alarm receiver protocol an explicit integer, so reordering members keeps the values.
 */
namespace MidaDex.Services.Receivers
{
    /// <summary>
    /// Alarm receiver protocols.
    /// </summary>
    public enum ReceiverProtocol
    {
        AdemcoContactID = 0,
        Radionics = 1,
        SIA = 2,
        DMP = 3,
        OzVisionSIA = 4,
        OzVisionSIA2 = 5,
        CallerID = 6
    }
}

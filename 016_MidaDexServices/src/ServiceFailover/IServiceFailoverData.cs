/*
 * Defines one call that takes a service name and returns an ActiveResult.
 */
namespace MidaDex.Services.ServiceFailover
{
    public interface IServiceFailoverData
    {
        ActiveResult UpdateDatabase(string ServiceName);
    }
}

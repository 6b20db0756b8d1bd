using System.Web.Script.Serialization;

namespace MidaDex.Devices
{
    /// <summary>
    /// Summary description for ExtraValueDeserializer.
    /// </summary>
    public class ExtraValueDeserializer
    {
        public static ExtraValueItem[] FromString(string extraValue)
        {
            ExtraValueItem[] nameValues = null;

            try
            {
                // A null input or text that is not valid JSON leaves the result null; callers must
                // check for null.
                nameValues = new JavaScriptSerializer().Deserialize<ExtraValueItem[]>(extraValue);
            }
            catch
            {
                // Won't in most cases due to variety of data being passed around
            }

            return nameValues;
        }
    }
}

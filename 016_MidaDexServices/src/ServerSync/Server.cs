namespace MidaDex.Services.ServerSync
{
    /// <summary>
    /// A row of the Servers table. Setting ExtraValue fills Values, a new K read by its FromString.
    /// </summary>
    public class Server<K> where K : IExtraValueDecoder, new()
    {
        private string _extraValue;

        public long ServerID { get; set; }
        public int ServerTypeID { get; set; }
        public long? GroupID { get; set; }
        public string Title { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string AccountNumber { get; set; }
        public K Values { get; private set; }

        public string ExtraValue
        {
            get { return _extraValue; }
            set
            {
                _extraValue = value;
                Values = new K();
                Values.FromString(value);
            }
        }
    }
}

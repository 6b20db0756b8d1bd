using System.Data.SqlClient;

namespace MidaDex.Proxy.Database
{
    /// <summary>
    /// The base implementation of all JaltaVex Datafactories.
    /// </summary>
    public class ProxyDataSourceBase
    {

        #region Fields (3) 

        
        /// <summary>
        /// Specifies the connection string for the SQL Server Database.
        /// </summary>
        protected string _connectionString = string.Empty;
        
        /// <summary>
        /// Both weights default to 1, also when omitted in the constructor. No range is enforced on
        /// any value assigned here.
        /// </summary>
        protected double _cpuWeight = 1;
        
        protected double _ramWeight = 1;
        

        #endregion Fields 
        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the ProxyDataSourceBase class.
        /// </summary>
        public ProxyDataSourceBase(string connectionString = "", double cpuWeight = 1, double ramWeight = 1)
        {
            // An omitted connection string leaves ConnectionString empty, not null.
            _connectionString = connectionString;
            _cpuWeight = cpuWeight;
            _ramWeight = ramWeight;
        }

        #endregion Constructors 
        
        #region Properties (3) 

        /// <summary>
        /// Specifies the strength of device for getting device, how much work can be assigned to the connection from one device
        /// </summary> 
        public double CPUWeight
        {
            get { return this._cpuWeight; }
            set { this._cpuWeight = value; }
        }
        
        /// <summary>
        /// Specifies the strength of device for getting device, how much work can be assigned to the connection from one device
        /// </summary>
        public double RAMWeight
        {
            get { return this._ramWeight; }
            set { this._ramWeight = value; }
        }

        /// <summary>
        /// Specifies the connection string for the SQL Server Database.
        /// </summary>
        public string ConnectionString
        {
            get { return this._connectionString; }
            set { this._connectionString = value; }
        }

        #endregion Properties 
    }
}

using System;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;

namespace MidaDex.Proxy.ProcessTools
{
    /// <summary>
    /// Encapsulates the logic of obtaining a valid WindowsImpersonationContext which 
    /// is the valid security token of the user. This token is used when starting external
    /// processes with the ProcessRunner class. 
    /// </summary>
    [DebuggerStepThrough]
    public class UserToken : IDisposable
    {
        private bool _disposed = false;

        public UserToken(String userName, String domain, String password)
        {
            int indexOfSlash = userName.IndexOf('\\');

            if (indexOfSlash > -1)
            {
                userName = userName.Substring(indexOfSlash + 1) + "@" + userName.Substring(0, indexOfSlash);
            }

            // Call LogonUser to obtain a handle to an access token.
            bool loggedOn = NativeMethods.LogonUser(userName, domain, password, 
                NativeMethods.LOGON32_LOGON_INTERACTIVE,
                NativeMethods.LOGON32_PROVIDER_DEFAULT, 
                ref _token);

            if (!loggedOn)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        private IntPtr _token;
        public IntPtr Token
        {
            [DebuggerStepThrough]
            get 
            { 
                return _token;
            }
        }

        /// <summary>
        /// Afterwards the handle is zero, so a second Close passes IntPtr.Zero to CloseHandle and
        /// returns false.
        /// </summary>
        public bool Close()
        {
            bool isClosed = NativeMethods.CloseHandle(_token);
            _token = IntPtr.Zero;

            return isClosed;
        }

        /// <summary>
        /// Runs only when Dispose was never called.
        /// </summary>
        ~UserToken()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);
            
            // Tell the garbage collector that the object doesn't require any
            // cleanup when collected since Dispose was called explicitly.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Both callers do the same work, because the token is an unmanaged handle. The _disposed
        /// flag keeps the handle from being closed twice.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Release the token handle.
                this.Close();

                _disposed = true;
            }
        }

        #region NativeMethods Class

        abstract class NativeMethods
        {
            #region Constants

            /// <summary>
            /// These mirror the Win32 LOGON32_* values; only the default provider and the
            /// interactive type are used.
            /// </summary>
            public const int LOGON32_PROVIDER_DEFAULT = 0;

            public const int LOGON32_LOGON_INTERACTIVE = 2;
            public const int LOGON32_LOGON_NETWORK = 3;
            public const int LOGON32_LOGON_BATCH = 4;
            public const int LOGON32_LOGON_SERVICE = 5;

            #endregion Constants

            #region P/Invoked Methods

            [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            public static extern bool LogonUser(
               String lpszUsername,
               String lpszDomain,
               String lpszPassword,
               int dwLogonType,
               int dwLogonProvider,
               ref IntPtr phToken
               );

            [DllImport("kernel32.dll")]
            public static extern bool CloseHandle(IntPtr hObject);

            #endregion P/Invoked Methods
        }

        #endregion NativeMethods Class
    }
}

/*
 * Starts programs either through the managed Process.Start or, given a user token, through the
 * Win32 CreateProcessAsUser call. In the second case the new process runs under the token's
 * account on the interactive desktop. The token overload fills the native attribute and startup
 * structures and builds a quoted command line. It then checks the call's result, wraps the new
 * process id in a managed Process, and closes the native process and thread handles on every path.
 * NativeMethods holds the P/Invoke declarations and the struct and flag layouts the call expects.
 */
namespace MidaDex.Proxy.ProcessTools
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Diagnostics;

    public static class ProcessStarter
    {
        #region Start Process methods

        public static Process Start(ProcessStartInfo startInfo)
        {
            return Process.Start(startInfo);
        }

        public static Process Start(IntPtr userToken, string file, string args, string userName, string domain, string password, string startUpPath)
        {
            var processAttributes = new NativeMethods.SecurityAttributes();
            // The native side reads nLength and cb to learn each structure's size, so they are set
            // from the marshaled size before the call.
            processAttributes.nLength = Marshal.SizeOf(processAttributes);
            var threadAttributes = new NativeMethods.SecurityAttributes();
            threadAttributes.nLength = Marshal.SizeOf(threadAttributes);
            var startupInfo = new NativeMethods.StartupInfo(); 
            startupInfo.cb = Marshal.SizeOf(startupInfo);
            // Targets the default desktop of the interactive window station, so any window the
            // program opens can appear there.
            startupInfo.lpDesktop = "winsta0\\default";
            // STARTF_USESHOWWINDOW makes the call honor wShowWindow; without it, SW_NORMAL would
            // be ignored.
            startupInfo.dwFlags = NativeMethods.StartFFlags.STARTF_USESHOWWINDOW; 
            startupInfo.wShowWindow = NativeMethods.ShowWindowFlags.SW_NORMAL;
            NativeMethods.ProcessInformation processInfo = new NativeMethods.ProcessInformation();


            try
            {
                // The file is quoted so that a path with spaces is not split into program and
                // arguments by CreateProcessAsUser.
                string cmdLine = (file.StartsWith("\"") ? file : "\"" + file + "\"") + " " + args;

                // With a null application name, the first token of the command line names the
                // program. Creation flags of 0 and a zero environment pointer start the process
                // normally, using the calling process's environment, and no handles are inherited.
                var success = NativeMethods.CreateProcessAsUser(userToken, null,
                     cmdLine, // Command line.
                     ref processAttributes, 
                     ref threadAttributes,
                     false, 
                     0,
                     IntPtr.Zero,
                     startUpPath,
                     ref startupInfo, 
                     out processInfo); 

                if (!success)
                {
                    // Win32Exception turns this code into the system's error text.
                    int resultCode = Marshal.GetLastWin32Error();
                    throw new Win32Exception(resultCode);
                }

                Trace.WriteLine("Process ID = " + processInfo.dwProcessId);
                // The Process is looked up by id, so it does not depend on the handles closed
                // below. The lookup throws if the process has already exited by this point.
                return Process.GetProcessById((int)processInfo.dwProcessId);

            }
            finally
            {


                // processInfo starts zeroed, so only handles the call actually returned are
                // closed, on success and on failure alike.
                if (processInfo.hProcess != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(processInfo.hProcess);
                    processInfo.hProcess = IntPtr.Zero;
                }
                if (processInfo.hThread != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(processInfo.hThread);
                    processInfo.hThread = IntPtr.Zero;
                }
            }
        }

        private class NativeMethods
        {
            [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
            public static extern bool CloseHandle(IntPtr h);

            /// <summary>
            /// SetLastError = true is what lets Marshal.GetLastWin32Error read the failure code
            /// after the call.
            /// </summary>
            [DllImport("advapi32.dll", SetLastError = true)]
            public static extern bool CreateProcessAsUser(
                IntPtr hToken,
                string lpApplicationName,
                string lpCommandLine,
                ref SecurityAttributes lpProcessAttributes,
                ref SecurityAttributes lpThreadAttributes,
                bool bInheritHandles,
                CreationFlags dwCreationFlags,
                IntPtr lpEnvironment,
                string lpCurrentDirectory,
                ref StartupInfo lpStartupInfo,
                out ProcessInformation lpProcessInformation); 



            /// <summary>
            /// Sequential layout with Unicode strings: lpDesktop and the other string fields are
            /// marshaled as wide-character pointers, in field order.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct StartupInfo
            {
                public int cb;
                public String lpReserved;
                public String lpDesktop;
                public String lpTitle;
                public uint dwX;
                public uint dwY;
                public uint dwXSize;
                public uint dwYSize;
                public uint dwXCountChars;
                public uint dwYCountChars;
                public uint dwFillAttribute;
                public StartFFlags dwFlags;
                public ShowWindowFlags wShowWindow;
                public short cdReserved2;
                public int lpReserved2;
                public IntPtr hStdInput;
                public IntPtr hStdOutput;
                public IntPtr hStdError;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct SecurityAttributes
            {
                public int nLength;
                public IntPtr lpSecurityDescriptor;
                /// <summary>
                /// Left at its default of false, so the process and thread handles are not
                /// inheritable.
                /// </summary>
                private bool bInheritHandle;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct ProcessInformation
            {
                /// <summary>
                /// Filled in by the call. The caller must close both handles, which Start does in
                /// its finally block.
                /// </summary>
                public IntPtr hProcess;
                public IntPtr hThread;
                public uint dwProcessId;
                public uint dwThreadId;
            }



            [Flags]
            public enum LogonFlags
            {
                LOGON_WITH_PROFILE = 0x00000001,
                LOGON_NETCREDENTIALS_ONLY = 0x00000002,
            }

            [Flags]
            public enum CreationFlags
            {
                CREATE_SUSPENDED = 0x00000004,
                CREATE_NEW_CONSOLE = 0x00000010,
                CREATE_NEW_PROCESS_GROUP = 0x00000200,
                CREATE_UNICODE_ENVIRONMENT = 0x00000400,
                CREATE_SEPARATE_WOW_VDM = 0x00000800,
                CREATE_DEFAULT_ERROR_MODE = 0x04000000,
            }
            [Flags]
            public enum StartFFlags
            {
                STARTF_USESHOWWINDOW = 0x00000001,
                STARTF_USESIZE = 0x00000002,
                STARTF_USEPOSITION = 0x00000004,
                STARTF_USECOUNTCHARS = 0x00000008,
                STARTF_USEFILLATTRIBUTE = 0x00000010,
                STARTF_RUNFULLSCREEN = 0x00000020,
                STARTF_FORCEONFEEDBACK = 0x00000040,
                STARTF_FORCEOFFFEEDBACK = 0x00000080,
                STARTF_USESTDHANDLES = 0x00000100,
            }
            [Flags]
            public enum ShowWindowFlags : short
            {
                SW_HIDE = 0,
                SW_NORMAL = 1,
                SW_SHOWMINIMIZED = 2,
                SW_SHOWMAXIMIZED = 3,
                SW_SHOWNOACTIVATE = 4,
                SW_SHOW = 5,
                SW_MINIMIZE = 6,
                SW_SHOWMINNOACTIVE = 7,
                SW_SHOWNA = 8,
                SW_RESTORE = 9,
                SW_SHOWDEFAULT = 10,
            }


        }

        #endregion
    }

}

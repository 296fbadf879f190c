/*
 * Changes a service's start type through the Win32 service control manager, and tells whether a
 * service is disabled by reading its registry Start value. ChangeStartMode opens the manager, then
 * the service, changes only the start type, and closes both handles before reporting any error, so
 * no handle outlives the call.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Check
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Passed for the service type and error control so ChangeServiceConfig leaves those
        /// settings unchanged.
        /// </summary>
        private const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        private const uint SERVICE_QUERY_CONFIG = 0x00000001;
        private const uint SERVICE_CHANGE_CONFIG = 0x00000002;
        private const uint SC_MANAGER_ALL_ACCESS = 0x000F003F; 
       
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool ChangeServiceConfig(IntPtr hService, uint nServiceType,
       uint nStartType, uint nErrorControl, string lpBinaryPathName,
       string lpLoadOrderGroup, IntPtr lpdwTagId, [In] char[] lpDependencies,
       string lpServiceStartName, string lpPassword, string lpDisplayName);

        [DllImport("advapi32.dll", EntryPoint = "OpenService", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr OpenService (IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        // Declared without SetLastError, so closing a handle keeps the last error of the call before.
        [DllImport("advapi32.dll")]
        static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// The enum value is cast straight to the Win32 start type, which works because
        /// ServiceStartMode mirrors those codes; for example, Automatic is 2. Throws
        /// ExternalException when either handle cannot be opened or the change fails.
        /// </summary>
        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode)
        {
            var scManagerHandle = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);
            if (scManagerHandle == IntPtr.Zero)
                throw new ExternalException("Open Service Manager Error");
            var serviceHandle = OpenService(scManagerHandle,
                                            svc.ServiceName,
                                            SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);
            // The manager handle is closed here because the throw below skips the cleanup at the
            // end.
            if(serviceHandle == IntPtr.Zero)
            {
                CloseServiceHandle(scManagerHandle);
                throw new ExternalException("Open Service Error");
            }

            // Null strings and a zero tag pointer leave the binary path, load group, tag,
            // dependencies, account, password and display name unchanged.
            var result = ChangeServiceConfig(
                            serviceHandle,
                            SERVICE_NO_CHANGE,
                            (uint)mode,
                            SERVICE_NO_CHANGE,
                            null,
                            null,
                            IntPtr.Zero,
                            null,
                            null,
                            null,
                            null);

            CloseServiceHandle(serviceHandle);
            CloseServiceHandle(scManagerHandle);

            if (result == false)
            {
                // The last error is still the failed call's: CloseServiceHandle does not set it.
                var nError = Marshal.GetLastWin32Error();
                var win32Exception = new System.ComponentModel.Win32Exception(nError);
                throw new ExternalException("Could not change service start type: "
                            + win32Exception.Message);
            }
        }

        /// <summary>
        /// Returns false for a null controller, a missing registry key or no Start value; only a
        /// Start value whose text is 4, the service manager's disabled start type, gives true.
        /// </summary>
        public static bool serviceDisabled(ServiceController controller)
        {
            if (controller == null)
                return false;

            const string subkey = @"SYSTEM\CurrentControlSet\services\";

            // Opened read-only and disposed on return.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subkey + controller.ServiceName, false))
            {
                if (key != null)
                {
                    object value = key.GetValue("Start");
                    // Comparing the text lets any stored value type match, such as a DWORD boxed
                    // as int.
                    if (value != null && value.ToString() == "4")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

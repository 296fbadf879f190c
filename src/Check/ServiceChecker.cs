/*
 * Looks up the Task Scheduler, WMI and Volume Shadow Copy services once, by service name, and
 * answers whether each is running or not disabled, or sets it to start automatically and run.
 * Every public method first throws ApplicationException when its service was absent at
 * construction. The start methods use ServiceHelper to switch the start mode and to read the
 * disabled flag, then start the service and wait for it.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;

namespace Check
{
    public class ServiceChecker
    {
        /// <summary>
        /// Each controller field stays null when no installed service has the exact, case-sensitive
        /// name searched in the constructor; the methods check this before use.
        /// </summary>
        private ServiceController schedular;
        private ServiceController wmi;
        private ServiceController shadow;

        /// <summary>
        /// Enumerates the installed services once; a service installed later is not seen by this
        /// instance.
        /// </summary>
        public ServiceChecker()
        {
            var services = new List<ServiceController>(ServiceController.GetServices());
            schedular = services.Find(p => p.ServiceName.Equals("Schedule"));
            wmi = services.Find(p => p.ServiceName.Equals("Winmgmt"));
            shadow = services.Find(p => p.ServiceName.Equals("VSS"));
        }

        /// <summary>
        /// Reports only the Running state; starting, pausing or stopped states all give false.
        /// </summary>
        public bool IsShadowCopyStarted()
        {
            if (shadow == null)
            {
                throw new ApplicationException("Service not found!");
            }
            if (shadow != null && shadow.Status == ServiceControllerStatus.Running)
            {
                return true;
            }
            return false;

        }

        public bool IsSchedularStarted()
        {
            if (schedular == null)
            {
                throw new ApplicationException("Service not found!");
            }
            if (schedular.Status == ServiceControllerStatus.Running)
            {
                return true;
            }
            return false;

        }
        public bool IsWmiStarted()
        {
            if (wmi == null)
            {
                throw new ApplicationException("Service not found!");
            }
            if (wmi.Status == ServiceControllerStatus.Running)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// True for any start mode except disabled, so a manual-start service also counts; the
        /// value comes from the registry through ServiceHelper.
        /// </summary>
        public bool IsSchedularAutoStart()
        {
            if (schedular == null)
            {
                throw new ApplicationException("Service not found!");
            }
            return !ServiceHelper.serviceDisabled(schedular);
        }
        public bool IsWmiAutoStart()
        {
            if (wmi == null)
            {
                throw new ApplicationException("Service not found!");
            }
            return !ServiceHelper.serviceDisabled(wmi);
        }

        public bool IsShadowAutoStart()
        {
            if (shadow == null)
            {
                throw new ApplicationException("Service not found!");
            }
            return !ServiceHelper.serviceDisabled(shadow);
        }
        /// <summary>
        /// Returns true at once when the service is not disabled and already running, leaving its
        /// start mode as it is. For example, a manual, running service gives true with no change,
        /// while a disabled, stopped one is set to automatic, started and waited on for up to 30
        /// seconds. It then gives true only if the registry no longer marks it disabled and it
        /// reached Running.
        /// </summary>
        public bool StartSchedular()
        {
            if (schedular == null)
            {
                throw new ApplicationException("Service not found!");
            }

            if (!IsSchedularAutoStart() || schedular.Status != ServiceControllerStatus.Running)
            {
                // The mode is switched first because a disabled service cannot be started; this
                // throws ExternalException if the configuration cannot be changed.
                ServiceHelper.ChangeStartMode(schedular, ServiceStartMode.Automatic);

                if (schedular.Status != ServiceControllerStatus.Running)
                {
                    // Start() returns before the service is running; waiting for it also refreshes
                    // Status for the check below, which reports false if it is not running in time.
                    schedular.Start();
                    WaitUntilRunning(schedular);
                }
                // Rereads the registry, so a mode change that did not take effect still reports
                // false.
                if (!ServiceHelper.serviceDisabled(schedular) && schedular.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                return false;

            }
            return true;
        }
        /// <summary>
        /// Same steps as StartSchedular, applied to the WMI service.
        /// </summary>
        public bool StartWmi()
        {
            if (wmi == null)
            {
                throw new ApplicationException("Service not found!");
            }
            if (!IsWmiAutoStart() || wmi.Status != ServiceControllerStatus.Running)
            {
                ServiceHelper.ChangeStartMode(wmi, ServiceStartMode.Automatic);

                if (wmi.Status != ServiceControllerStatus.Running)
                {
                    wmi.Start();
                    WaitUntilRunning(wmi);
                }
                if (!ServiceHelper.serviceDisabled(wmi) && wmi.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                return false;

            }
            return true;
        }
        /// <summary>
        /// Same steps as StartSchedular, applied to the shadow copy service.
        /// </summary>
        public bool StartShadow()
        {
            if (shadow == null)
            {
                throw new ApplicationException("Service not found!");
            }
            if (!IsShadowAutoStart() || shadow.Status != ServiceControllerStatus.Running)
            {
                ServiceHelper.ChangeStartMode(shadow, ServiceStartMode.Automatic);

                if (shadow.Status != ServiceControllerStatus.Running)
                {
                    shadow.Start();
                    WaitUntilRunning(shadow);
                }
                if (!ServiceHelper.serviceDisabled(shadow) && shadow.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
                return false;

            }
            return true;

        }

        /// <summary>
        /// Blocks the calling thread for at most 30 seconds; a timeout is swallowed, leaving the
        /// caller to judge success from Status.
        /// </summary>
        private static void WaitUntilRunning(ServiceController service)
        {
            try
            {
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                // Status holds the last state read, so the caller reports false.
            }
        }

    }
}

/*
 * Sets static IP, gateway, DNS and WINS values on network adapters through the WMI class
 * Win32_NetworkAdapterConfiguration. Each public method fetches the adapter instances afresh,
 * skips those whose IPEnabled is false, fills the parameter object of one WMI method and invokes
 * it on each adapter that remains. setIP and setGateway act on every IP-enabled adapter, while
 * setDNS and setWINS act only on the adapter whose Caption equals the given name. The methods
 * share no state, so they can be called in any order.
 */
using System;
using System.Management;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Services
{
    sealed class NetworkAdaptorSettings
    {
        #region Methods
        public void setIP(string ip_address, string subnet_mask)
        {
            // The instance list is fetched on every call, so each call sees the adapters as they
            // are at that moment.
            ManagementClass adapterConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection adapters = adapterConfig.GetInstances();

            foreach (ManagementObject adapter in adapters)
            {
                // Adapters without IP bound report IPEnabled as false and are left untouched.
                if ((bool)adapter["IPEnabled"])
                {
                    // A failure on one adapter, thrown or returned by WMI, is passed to the caller
                    // and the remaining adapters are left as they are.
                    try
                    {
                        ManagementBaseObject newIP = adapter.GetMethodParameters("EnableStatic");

                        // EnableStatic takes arrays whose entries pair up by position, so the one
                        // address and the one mask each go in a one-element array.
                        newIP["IPAddress"] = new string[] { ip_address };
                        newIP["SubnetMask"] = new string[] { subnet_mask };

                        ManagementBaseObject setIP = adapter.InvokeMethod("EnableStatic", newIP, null);
                        // 0 is done and 1 is done after a restart; any other value is a failure.
                        if ((uint)setIP["ReturnValue"] > 1)
                            throw new InvalidOperationException("EnableStatic returned " + setIP["ReturnValue"]);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike setIP, this sets the gateway on every IP-enabled adapter and reports nothing back
        /// to the caller.
        /// </summary>
        public void setGateway(string gateway)
        {
            ManagementClass adapterConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection adapters = adapterConfig.GetInstances();

            foreach (ManagementObject adapter in adapters)
            {
                if ((bool)adapter["IPEnabled"])
                {
                    // Any exception for one adapter is caught and dropped, so the remaining
                    // adapters are still tried. The ReturnValue of SetGateways is not read.
                    try
                    {
                        ManagementBaseObject newGateway = adapter.GetMethodParameters("SetGateways");

                        newGateway["DefaultIPGateway"] = new string[] { gateway };
                        // One cost metric, 1, is given to match the single gateway in
                        // DefaultIPGateway.
                        newGateway["GatewayCostMetric"] = new int[] { 1 };

                        ManagementBaseObject setGateway = adapter.InvokeMethod("SetGateways", newGateway, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        public void setDNS(string NIC, string DNS)
        {
            ManagementClass adapterConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection adapters = adapterConfig.GetInstances();

            foreach (ManagementObject adapter in adapters)
            {
                if ((bool)adapter["IPEnabled"])
                {
                    // Only an adapter whose Caption matches NIC exactly is changed. Equals on the
                    // boxed string compares by value and by case.
                    if (adapter["Caption"].Equals(NIC))
                    {
                        try
                        {
                            ManagementBaseObject newDNS = adapter.GetMethodParameters("SetDNSServerSearchOrder");
                            newDNS["DNSServerSearchOrder"] = DNS.Split(',');
                            ManagementBaseObject setDNS = adapter.InvokeMethod("SetDNSServerSearchOrder", newDNS, null);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
        }
        public void setWINS(string NIC, string priWINS, string secWINS)
        {
            ManagementClass adapterConfig = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection adapters = adapterConfig.GetInstances();

            foreach (ManagementObject adapter in adapters)
            {
                if ((bool)adapter["IPEnabled"])
                {
                    if (adapter["Caption"].Equals(NIC))
                    {
                        try
                        {
                            // SetWINSServer takes each server as a single string rather than an
                            // array, so the two values are set directly with SetPropertyValue.
                            ManagementBaseObject setWINS = adapter.GetMethodParameters("SetWINSServer");
                            setWINS.SetPropertyValue("WINSPrimaryServer", priWINS);
                            setWINS.SetPropertyValue("WINSSecondaryServer", secWINS);

                            ManagementBaseObject enableWINS = adapter.InvokeMethod("SetWINSServer", setWINS, null);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }
                }
            }
        }
        private class AdapterConfig
        {
        }
        #endregion
        #region Properties
        private static string configPathName
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Adapter.config"); }   
        }
        #endregion
    }
}

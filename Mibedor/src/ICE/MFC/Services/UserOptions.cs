/*
 * Identifies the machine by the hardware addresses of its Ethernet adapters and uses them to set
 * up per-user options from an encrypted key file. Initialize first calls identifySystem, which
 * walks the Windows IP Helper adapter list and collects six-byte addresses. If that succeeds and
 * BaseUserOptions does not single the machine out, the first *.key file in the execution directory
 * is decrypted and passed on with the current Windows user name. When no key file exists, fresh
 * options are composed, encrypted and written as ice.key.
 */
using Mibedor.Devices;
using Mibedor.ICE.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Mibedor.ICE.MFC.Services
{
    internal sealed class UserOptions
    {
        #region Const Variables
        private const int MAX_ADAPTER_DESCRIPTION_LENGTH = 128;
        /// <summary>
        /// GetAdaptersInfo returns this when the buffer is too small, after writing the required
        /// size into the length argument.
        /// </summary>
        private const int ERROR_BUFFER_OVERFLOW = 111;
        private const int MAX_ADAPTER_NAME_LENGTH = 256;
        private const int MAX_ADAPTER_ADDRESS_LENGTH = 8;
        private const int MIB_IF_TYPE_OTHER = 1;
        private const int MIB_IF_TYPE_ETHERNET = 6;
        private const int MIB_IF_TYPE_TOKENRING = 9;
        private const int MIB_IF_TYPE_FDDI = 15;
        private const int MIB_IF_TYPE_PPP = 23;
        private const int MIB_IF_TYPE_LOOPBACK = 24;
        private const int MIB_IF_TYPE_SLIP = 28;
        #endregion
        #region Structs
        [StructLayout(LayoutKind.Sequential)]
        public struct IP_ADDRESS_STRING
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Address;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct IP_ADDR_STRING
        {
            public IntPtr Next;
            public IP_ADDRESS_STRING IpAddress;
            public IP_ADDRESS_STRING IpMask;
            public Int32 Context;
        }

        /// <summary>
        /// Managed mirror of the native adapter record: Marshal.PtrToStructure copies it field by
        /// field in sequence, so reordering or resizing any field shifts every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct IP_ADAPTER_INFO
        {
            public IntPtr Next;
            public Int32 ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_NAME_LENGTH + 4)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ADAPTER_DESCRIPTION_LENGTH + 4)]
            public string AdapterDescription;
            public UInt32 AddressLength;
            /// <summary>
            /// Room for up to eight bytes; AddressLength says how many are in use, and
            /// identifySystem copies the first six.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ADAPTER_ADDRESS_LENGTH)]
            public byte[] Address;
            public Int32 Index;
            public UInt32 Type;
            public UInt32 DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IP_ADDR_STRING IpAddressList;
            public IP_ADDR_STRING GatewayList;
            public IP_ADDR_STRING DhcpServer;
            /// <summary>
            /// By default a bool field marshals as a four-byte Win32 BOOL, which matches the width
            /// of the native field.
            /// </summary>
            public bool HaveWins;
            public IP_ADDR_STRING PrimaryWinsServer;
            public IP_ADDR_STRING SecondaryWinsServer;
            public Int32 LeaseObtained;
            public Int32 LeaseExpires;
        }
        #endregion
        #region External Methods
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        private static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref Int64 pBufOutLen);
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns null whenever adapter detection succeeds, whether or not a key file was read or
        /// written. On failure it returns the message from identifySystem, and no options are
        /// touched. File and decryption exceptions are not caught here.
        /// </summary>
        public static string Initialize(string executeDir)
        {
            var macAddresses = new List<byte[]>();
            string errorMessage = identifySystem(macAddresses);
            if(errorMessage == null)
            {
                if(!BaseUserOptions.IsSpecialComputer(macAddresses))
                {
                    string userString = WindowsIdentity.GetCurrent().Name;
                    // Only the top level of executeDir is searched. When several files match, the
                    // first one in the returned array is used.
                    string[] userFiles = Directory.GetFiles(executeDir, "*.key");
                    
                    if (userFiles.Length > 0)
                    {
                        byte[] userRaw = File.ReadAllBytes(userFiles[0]);
                        string decarray = Encryption.Decrypt(userRaw);
                        BaseUserOptions.InitializeSecure(macAddresses, decarray, userString);
                    }
                    else
                    {
                        // For some reason no file was found, write the first one
                        BaseUserOptions.InitializeFirst(macAddresses, userString);
                        // Write the result to the key file
                        byte[] userRaw = Encryption.Encrypt(BaseUserOptions.Compose());
                        // The fixed name matches the *.key search above, so the next start takes
                        // the decrypt branch.
                        File.WriteAllBytes(Path.Combine(executeDir, "ice.key"), userRaw);
                    }
                }
            }
            return errorMessage;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Appends one entry to macAddresses for each Ethernet adapter, in list order. Returns null
        /// on success, or a message carrying the Win32 code. The buffer is freed on both paths.
        /// </summary>
        private static string identifySystem(List<byte[]> macAddresses)
        {
            #region Basics
            // Sized for exactly one record, so a single adapter fits without a second call.
            Int64 bufferLength = Marshal.SizeOf(typeof(IP_ADAPTER_INFO));
            #endregion
            #region First cycle
            // Usually returns ERROR_BUFFER_OVERFLOW with resulting overall length
            IntPtr pAdapterInfo = Marshal.AllocHGlobal(new IntPtr(bufferLength));
            int iResult = GetAdaptersInfo(pAdapterInfo, ref bufferLength);
            #endregion
            #region Second cycle
            // However when executed without adapter os, returns ERROR_NO_DATA, so we need to allocate at least one Adapter Length
            if (iResult == ERROR_BUFFER_OVERFLOW)
            {
                // ReAllocHGlobal may move the block, so its result replaces the old pointer before
                // the retry.
                pAdapterInfo = Marshal.ReAllocHGlobal(pAdapterInfo, new IntPtr(bufferLength));
                // Call function with memory size defined in second function
                iResult = GetAdaptersInfo(pAdapterInfo, ref bufferLength);
            }
            #endregion
            // If it succeeds
            if (iResult == 0)
            {
                // A separate cursor walks the chain, which keeps pAdapterInfo at the block start
                // for FreeHGlobal.
                IntPtr zAdapterInfo = pAdapterInfo;
                while (true)
                {
                    #region Read Data
                    var Info = (IP_ADAPTER_INFO)Marshal.PtrToStructure(zAdapterInfo, typeof(IP_ADAPTER_INFO));
                    #endregion

                    #region Check Type
                    // Only the Ethernet case records anything; the other listed types and any
                    // unlisted type fall through ignored.
                    switch (Info.Type)
                    {
                        case MIB_IF_TYPE_ETHERNET:
                            // The new entry is appended first and then filled through the last
                            // index. Six bytes are taken regardless of AddressLength.
                            macAddresses.Add(new byte[6]);
                            for (int i = 0; i < 6; i++)
                                macAddresses[macAddresses.Count - 1][i] = Info.Address[i];
                        break;
                        case MIB_IF_TYPE_TOKENRING:
                        break;
                        case MIB_IF_TYPE_FDDI:
                        break;
                        case MIB_IF_TYPE_PPP:
                        break;
                        case MIB_IF_TYPE_LOOPBACK:
                        break;
                        case MIB_IF_TYPE_SLIP:
                        break;
                    }
                    #endregion

                    #region Mop up
                    // A zero Next marks the final record in the chain.
                    if (Info.Next == IntPtr.Zero)
                        break;
                    zAdapterInfo = Info.Next;
                    #endregion
                }
                // Free allocated memory
                Marshal.FreeHGlobal(pAdapterInfo);
            }
            else
            {
                // Free allocated memory
                Marshal.FreeHGlobal(pAdapterInfo);
                // Any non-zero result ends up here, including a failure of the retry call.
                return "Unable to operate without Network Adapters: " + iResult.ToString();
            }
            return null;
        }
        #endregion
    }
}

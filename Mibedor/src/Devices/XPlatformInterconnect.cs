/*
 * A static facade that passes the program's communication, dialog, progress and error-reporting
 * calls to one IXPlatformInterconnect handler kept in a static field. Initialize stores that
 * handler and sets up DeviceDataTable, and Shutdown tears the table down. Every member except
 * UserAccess dereferences the stored handler, so Initialize must run before any of them, or the
 * call throws a NullReferenceException. The user access level is kept here and is not forwarded to
 * the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Communications;

namespace Mibedor.Devices
{
    internal sealed class XPlatformInterconnect
    {
        /// <summary>
        /// Codes that tag the device property reads (customer, serial number, fingerprint) in a
        /// task list.
        /// </summary>
        internal enum edbCommProps : uint { CustomerInfo, SerialNumber, FingerPrint }
        /// <summary>
        /// Read from the handler on each access, not cached here.
        /// </summary>
        public static bool PortIsOnline { get { return iXHandler.PortIsOnline; } }
        /// <summary>
        /// The handler is stored before DeviceDataTable.Initialize runs, and that call's int result
        /// is returned unchanged to the caller.
        /// </summary>
        public static int Initialize( IXPlatformInterconnect pIXHandler )
        {
            iXHandler		= pIXHandler;

            return DeviceDataTable.Initialize();
        }
        /// <summary>
        /// A plain static value, Level1 until something sets it; the handler is never consulted.
        /// </summary>
        public static UserAccess UserAccess { get { return userLevel; } set { userLevel = value; } }
        /// <summary>
        /// Only the data table is shut down; the handler reference stays set, so forwarding calls
        /// still reach it afterwards.
        /// </summary>
        public static void Shutdown()    { DeviceDataTable.Shutdown();   }

		// ------------ Platform Communications Entry Points -----------
		public static void AbortAllPolls(Mibedor.Devices.Communications.CommOnReceiveData callback) 
																	{ iXHandler.AbortAllPolls( callback);	}
		/// <summary>
		/// The two callback overloads differ only in the delegate type they pass on; the
		/// parameterless overload passes no callback.
		/// </summary>
		public static void AbortAllPolls(Mibedor.Devices.Communications.CommOnCompleteJob callback) 
																	{ iXHandler.AbortAllPolls( callback);	}
		public static void AbortAllPolls()							{ iXHandler.AbortAllPolls();			}
		
		/// <summary>
		/// The List and array overloads forward the same arguments, letting callers keep whichever
		/// collection they built.
		/// </summary>
		public static void Execute(IDeviceCommLink iLink, List<CommIOTask> list, object asyncObj, CommOnCompleteJob callback)
		{ iXHandler.Execute( iLink, list, asyncObj, callback); }
		public static void Execute(IDeviceCommLink iLink, CommIOTask[] list, object asyncObj, CommOnCompleteJob callback)
		{ iXHandler.Execute( iLink, list, asyncObj, callback); }
		
		/// <summary>
		/// The shorter Read overloads drop trailing arguments and call matching shorter handler
		/// overloads, so any defaults are the handler's.
		/// </summary>
		public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
		{ iXHandler.Read( iLink, pMsg, key, count, callback, asyncObject, auxInfo); }
		public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject)
		{ iXHandler.Read( iLink, pMsg, key, count, callback, asyncObject); }
		public static void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback)
		{ iXHandler.Read( iLink, pMsg, key, count, callback); }
		
		public static void ReadDelayed(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, int delayTicks20Hz)
		{ iXHandler.ReadDelayed( iLink, pMsg, key, count, callback, asyncObject, delayTicks20Hz); }
		
		/// <summary>
		/// Unlike the other two ReadSamples overloads, this one takes a CommOnReceiveData callback
		/// plus an auxInfo stream, not a CommOnSamplesReceived callback.
		/// </summary>
		public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
		{ iXHandler.ReadSamples( iLink, pMsg, key, count, callback, asyncObject, auxInfo); }
		public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback, object asyncObject)
		{ iXHandler.ReadSamples( iLink, pMsg, key, count, callback, asyncObject); }
		public static void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback)
		{ iXHandler.ReadSamples( iLink, pMsg, key, count, callback); }
		
		public static void RegisterSampleReader( CommOnSampleQuery callback, object asyncObject)
		{ iXHandler.RegisterSampleReader(callback, asyncObject); }
		
		public static void SetRegisteredPollState(IDeviceApplication iApp, CommSharedDataRegistryKey key, bool state, CommOnReceiveSharedData callback)
		{ iXHandler.SetRegisteredPollState(iApp, key, state, callback); }
		
		public static void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback)
		{ iXHandler.Write(iLink, pMsg, key, stream, callback); }
		
		/// <summary>
		/// Passes null as the callback, so the caller gets no completion notice from this overload.
		/// </summary>
		public static void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream)
		{ iXHandler.Write(iLink, pMsg, key, stream, null); }
		
		// ------------ Platform Hardware Entry ------------------------
		
		public static MessageResult MessageBox(

                    string text, string caption, MessageButtons buttons, MessageIcon icon )
		{ return iXHandler.MessageBox( text, caption, buttons, icon); }
        public static void DoEvents( )
        { iXHandler.DoEvents( ); }
        public static void Sleep( int milliseconds )
        { iXHandler.Sleep( milliseconds ); }
        public static void SetLinkState( CommProgressType cpt )
        { iXHandler.SetLinkState( cpt ); }
        public static void ProgressUpdate( CommProgressType typ, int value, string message )
        { iXHandler.ProgressUpdate( typ, value, message ); }
        /// <summary>
        /// Same as the two-argument form with showMasterComputerOnly set to false.
        /// </summary>
        public static void PostException( Exception ex )
        { iXHandler.PostExcpetion( ex, false ); }
        public static void PostException( Exception ex, bool showMasterComputerOnly )
        { iXHandler.PostExcpetion( ex, showMasterComputerOnly ); }
        public static Stream GetViewConfigurationStream()
        {
            return iXHandler.GetViewConfigurationStream();
        }
        public static IPortManager GetPortManager( PortDescription info, string options )
        { return iXHandler.GetPortManager( info, options ); }

        //=================================================================================
        #region Private Declarations
        private static IXPlatformInterconnect iXHandler;
        /// <summary>
        /// Level1 is the level reported before any caller assigns UserAccess.
        /// </summary>
        private static UserAccess userLevel = UserAccess.Level1;

        #endregion
    }
}

/*
 * IE gets one class factory for both http and https and calls its CreateInstance for each request,
 * which builds a new AlvafenProtocol. The static Factory pairs registering with unregistering:
 * repeated calls do nothing, and unregistering names the same factory object.
 */
using System;
using System.Runtime.InteropServices;

namespace CydeRel
{
	// Registers AlvafenProtocol with IE, for this process only, as the handler of http and https.
	public class RegTempAPP : IClassFactory
	{
		[DllImport("urlmon.dll")]
		private static extern int CoInternetGetSession(uint dwSessionMode, out IInternetSession ppIInternetSession, uint dwReserved);

		// The registered factory; null while nothing is registered.
		private static RegTempAPP Factory = null;

		public static void RegisterTempProtocol()
		{
			try
			{
				if(Factory != null)
				{
					return;
				}
				IInternetSession Session;
				CoInternetGetSession(0, out Session, 0);
				RegTempAPP NewFactory = new RegTempAPP();
				Guid ClassId = typeof(AlvafenProtocol).GUID;
				// Zero patterns and a null pattern list register the factory for every URL of the
				// scheme.
				Session.RegisterNameSpace(NewFactory, ref ClassId, "http", 0, null, 0);
				Session.RegisterNameSpace(NewFactory, ref ClassId, "https", 0, null, 0);
				// Set only after both calls return, so a failure leaves Factory null and a later
				// call tries again.
				Factory = NewFactory;
			}
			catch(Exception)
			{
			}
		}

		public static void UnRegisterTempProtocol()
		{
			try
			{
				if(Factory == null)
				{
					return;
				}
				IInternetSession Session;
				CoInternetGetSession(0, out Session, 0);
				Session.UnregisterNameSpace(Factory, "http");
				Session.UnregisterNameSpace(Factory, "https");
				Factory = null;
			}
			catch(Exception)
			{
			}
		}

		public void CreateInstance(object pUnkOuter, ref Guid riid, out IntPtr ppvObject)
		{
			IntPtr Unknown = Marshal.GetIUnknownForObject(new AlvafenProtocol());
			// QueryInterface adds the reference handed back to IE, so the temporary one is
			// released.
			Marshal.QueryInterface(Unknown, ref riid, out ppvObject);
			Marshal.Release(Unknown);
		}

		public void LockServer(bool fLock)
		{
		}
	}
}

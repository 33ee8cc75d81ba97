/*
 * The interfaces are declared with their fixed IIDs and with methods in the native vtable order,
 * because InterfaceIsIUnknown calls go by slot; reordering, adding or dropping a method shifts
 * every later call. IInternetBindInfo has no methods declared because only its pointer is passed
 * along. Strings cross as wide strings (LPWStr).
 */
using System;
using System.Runtime.InteropServices;

namespace CydeRel
{
	// urlmon's interfaces for an asynchronous pluggable protocol, as far as AlvafenProtocol and
	// RegTempAPP use them.
	[StructLayout(LayoutKind.Sequential)]
	public struct PROTOCOLDATA
	{
		/// <summary>
		/// Sequential layout keeps the fields in the native order that Switch and Continue pass the
		/// struct in.
		/// </summary>
		public uint grfFlags;
		public uint dwState;
		public IntPtr pData;
		public uint cbData;
	}

	[ComImport, Guid("79EAC9E1-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetBindInfo
	{
	}

	[ComImport, Guid("79EAC9E5-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolSink
	{
		void Switch(ref PROTOCOLDATA pProtocolData);
		void ReportProgress(uint ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
		void ReportData(uint grfBSCF, uint ulProgress, uint ulProgressMax);
		void ReportResult(int hrResult, uint dwError, [MarshalAs(UnmanagedType.LPWStr)] string szResult);
	}

	[ComImport, Guid("79EAC9E3-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolRoot
	{
		void Start([MarshalAs(UnmanagedType.LPWStr)] string szUrl, IInternetProtocolSink pOIProtSink, IInternetBindInfo pOIBindInfo, uint grfPI, uint dwReserved);
		void Continue(ref PROTOCOLDATA pProtocolData);
		void Abort(int hrReason, uint dwOptions);
		void Terminate(uint dwOptions);
		void Suspend();
		void Resume();
	}

	[ComImport, Guid("79EAC9E4-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocol
	{
		/// <summary>
		/// The root's methods are repeated first because a ComImport interface's vtable holds only
		/// the methods it declares itself, not those of a base interface.
		/// </summary>
		void Start([MarshalAs(UnmanagedType.LPWStr)] string szUrl, IInternetProtocolSink pOIProtSink, IInternetBindInfo pOIBindInfo, uint grfPI, uint dwReserved);
		void Continue(ref PROTOCOLDATA pProtocolData);
		void Abort(int hrReason, uint dwOptions);
		void Terminate(uint dwOptions);
		void Suspend();
		void Resume();
		/// <summary>
		/// PreserveSig hands the HRESULT back as the return value, so Read can answer S_FALSE (1)
		/// at the end of data instead of having it turned into an exception.
		/// </summary>
		[PreserveSig]
		uint Read(IntPtr pv, uint cb, out uint pcbRead);
		void Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition);
		void LockRequest(uint dwOptions);
		void UnlockRequest();
	}

	[ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IClassFactory
	{
		/// <summary>
		/// ppvObject is a raw pointer so CreateInstance can return exactly the interface that riid
		/// asks for.
		/// </summary>
		void CreateInstance([MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, ref Guid riid, out IntPtr ppvObject);
		void LockServer(bool fLock);
	}

	[ComImport, Guid("79EAC9E7-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetSession
	{
		void RegisterNameSpace(IClassFactory pCF, ref Guid rclsid, [MarshalAs(UnmanagedType.LPWStr)] string pwzProtocol, uint cPatterns, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] ppwzPatterns, uint dwReserved);
		void UnregisterNameSpace(IClassFactory pCF, [MarshalAs(UnmanagedType.LPWStr)] string pszProtocol);
	}
}

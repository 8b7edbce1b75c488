/*
 * Declares the P/Invoke signatures for MiniDumpWriteDump in dbghelp.dll and GetCurrentThreadId in
 * kernel32.dll. It also declares the exception-information struct that the dump call takes by
 * reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Scalper.Components.DumpMaker
{
	/// <summary>
	/// Windows API calls used to write the crash dump (dbghelp.dll, kernel32.dll).
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// Field order and Pack = 4 must match the native MINIDUMP_EXCEPTION_INFORMATION layout, or
		/// the dump call reads garbage.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct MINIDUMP_EXCEPTION_INFORMATION
		{
			public uint ThreadId;
			public IntPtr ExceptionPointers;
			/// <summary>
			/// Nonzero means ExceptionPointers is an address in the dumped process's memory.
			/// </summary>
			public int ClientPointers;
		}

		/// <summary>
		/// SetLastError = true lets Marshal.GetLastWin32Error report the cause when the call
		/// returns false.
		/// </summary>
		[DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, IntPtr hFile, int dumpType,
			ref MINIDUMP_EXCEPTION_INFORMATION exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
		public static extern uint GetCurrentThreadId();
	}
}

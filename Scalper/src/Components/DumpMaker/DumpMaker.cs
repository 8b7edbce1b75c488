/*
 * Handles an unhandled exception by writing a minidump of the current process, gzipping it,
 * showing an error report form and then ending the process. CreateMiniDump builds a versioned,
 * time-stamped path under the config folder. It asks the Windows MiniDumpWriteDump API for a
 * normal dump that carries the exception pointers of the crashing thread. Compress writes a .gz
 * copy beside the dump. The raw file is deleted, and the .gz path is handed to the form, only when
 * that copy exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using Scalper.Components.Log;
using Scalper.Forms;

namespace Scalper.Components.DumpMaker
{
	static class DumpMaker
	{
		/// <summary>
		/// Marshal.GetExceptionPointers and GetCurrentThreadId in CreateMiniDump read the state of
		/// the calling thread, so the dump describes the thread on which this handler runs.
		/// </summary>
		public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			var ex = (Exception)e.ExceptionObject;

			//Trigger dump generation.
			var filename = CreateMiniDump();
			Compress(filename);
			// Compress deletes a half-written archive when it fails, so a .gz found here normally
			// means compression finished. If deleting the raw dump fails, the report still points
			// at the .gz.
			if (File.Exists(filename + ".gz")) {
				try {
					File.Delete(filename);
				}
				catch {

				}
				filename = filename + ".gz";
			}

			using (var f = new ErrorReportForm(filename, ex)) {
				f.ShowDialog();
			}

			// ShowDialog blocks until the report form closes, so the process ends only after the
			// user has dismissed it, with exit code 0 whatever the exception.
			Environment.Exit(0);
		}

		private static string CreateMiniDump()
		{
			var exe = "sl_" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			var folder = Path.Combine(Program.ConfigPath, "minidump");
			if (!Directory.Exists(folder)) {
				Directory.CreateDirectory(folder);
			}

			// The date has a fixed form, so no culture puts a path separator into the file name.
			var filename = string.Format(Path.Combine(folder, "CRASH_DUMP_{0}_{1}_{2}.dmp"),
				exe, DateTime.Today.ToString("dd.MM.yyyy"), DateTime.Now.ToString("HHmmssf"));

			using (var proc = Process.GetCurrentProcess()) {
				// ClientPointers = 1 tells MiniDumpWriteDump that ExceptionPointers is an address
				// inside the dumped process. That holds here, because the process dumps itself.
				var exceptionInfo = new NativeMethods.MINIDUMP_EXCEPTION_INFORMATION {
					ThreadId = NativeMethods.GetCurrentThreadId(),
					ExceptionPointers = Marshal.GetExceptionPointers(),
					ClientPointers = 1
				};

				// The raw handle from DangerousGetHandle is valid only while fs is open, so the
				// native write has to finish inside this using block.
				using (var fs = new FileStream(filename, FileMode.Create)) {
					NativeMethods.MiniDumpWriteDump(
						proc.Handle,
						(uint)proc.Id,
						fs.SafeFileHandle.DangerousGetHandle(),
						(int)MiniDumpType.MiniDumpNormal,
						ref exceptionInfo,
						IntPtr.Zero,
						IntPtr.Zero
					);
				}
			}

			return filename;
		}

		// Compress dump file before uploading it
		private static void Compress(string FileName)
		{
			// A missing dump leaves nothing to compress, and the caller then finds no .gz and
			// keeps the original name.
			if (File.Exists(FileName)) {
				try {
					FileInfo fil = new FileInfo(FileName);
					using (FileStream inFile = fil.OpenRead())
					using (FileStream outFile = File.Create(fil.FullName + ".gz"))
					using (GZipStream zipStream = new GZipStream(outFile, CompressionMode.Compress)) {
						// Disposing the GZipStream at the end of the using block flushes the last
						// compressed block and the gzip trailer, so the archive is complete only
						// once the block exits.
						inFile.CopyTo(zipStream);
					}
				}
				catch {
					// A partial .gz is removed, so the caller keeps the raw dump.
					try {
						File.Delete(FileName + ".gz");
					}
					catch {

					}
				}
			}
		}

		/// <summary>
		/// Each flag is a distinct power of two so the flags can be combined.
		/// MiniDumpValidTypeFlags equals all of them OR-ed together, and CreateMiniDump passes only
		/// MiniDumpNormal.
		/// </summary>
		enum MiniDumpType
		{
			MiniDumpNormal = 0,
			MiniDumpWithDataSegs = 1,
			MiniDumpWithFullMemory = 2,
			MiniDumpWithHandleData = 4,
			MiniDumpFilterMemory = 8,
			MiniDumpScanMemory = 16,
			MiniDumpWithUnloadedModules = 32,
			MiniDumpWithIndirectlyReferencedMemory = 64,
			MiniDumpFilterModulePaths = 128,
			MiniDumpWithProcessThreadData = 256,
			MiniDumpWithPrivateReadWriteMemory = 512,
			MiniDumpWithoutOptionalData = 1024,
			MiniDumpWithFullMemoryInfo = 2048,
			MiniDumpWithThreadInfo = 4096,
			MiniDumpWithCodeSegs = 8192,
			MiniDumpWithoutAuxiliaryState = 16384,
			MiniDumpWithFullAuxiliaryState = 32768,
			MiniDumpWithPrivateWriteCopyMemory = 65536,
			MiniDumpIgnoreInaccessibleMemory = 131072,
			MiniDumpWithTokenInformation = 262144,
			MiniDumpWithModuleHeaders = 524288,
			MiniDumpFilterTriage = 1048576,
			MiniDumpValidTypeFlags = 2097151,
		}
	}
}

/*
 * Forwards exceptions caught on DiskIO background threads to whatever handler is subscribed to
 * ReportUnhandledException, as non-terminating events with a null sender.
 */
namespace Brimeto.DiskIO
{
	using System;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;

	public static class BackgroundThreadExceptionReporter
	{
		public static event UnhandledExceptionEventHandler ReportUnhandledException;
			
		// Public API
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Unhandled(Exception exception)
		{
			// The assert flags a missing subscriber where tracing is active; the check below then
			// drops the exception rather than invoking a null event.
			Trace.Assert(UnhandledReportEventInstalled, "Missing UnhandledExceptionEvent handler for DiskIO.");
                
            if (UnhandledReportEventInstalled)
			{
                ReportUnhandledException(null, new UnhandledExceptionEventArgs(exception, false));
			}

		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void ValidateInstalledReporter()
		{
		}
		
		// Property
		
		public static bool UnhandledReportEventInstalled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{ 
				return (null != ReportUnhandledException); 
			}
		}
	}
}

/*
 * Runs DoWork handlers like a standard BackgroundWorker, but first passes any exception they throw
 * to BackgroundThreadExceptionReporter.
 */
using System;

using System.Windows.Forms;


using System.ComponentModel;

namespace Brimeto.DiskIO
{
    public class UEReportingBackgroundWorker : BackgroundWorker
    {

        public UEReportingBackgroundWorker() : base()
        {
        }

        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                base.OnDoWork(e);
            }
            catch (Exception ex)
            {
				BackgroundThreadExceptionReporter.Unhandled(ex);
                // A bare rethrow keeps the original stack trace, and the base worker still
                // receives the exception.
                throw;
            }

        }

    }
}

/*
 * Tests that UEReportingBackgroundWorker runs DoWork on a background thread and reports the
 * outcome through RunWorkerCompleted. Setup wires the completion and progress handlers and a
 * handler for the static exception report. Each test then attaches a StepWorker, starts the worker
 * and blocks on an auto-reset wait handle until OnWorkerCompleted stores the arguments and
 * signals. The tests differ only in the StepWorker threshold and m_percentExpected, which make the
 * work finish, throw or be cancelled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using NUnit.Framework;

namespace Brimeto.DiskIO.UnitTests
{
    [TestFixture]
    public class UTUEBackgroundWorker
    {
        /// <summary>
        /// Go
        /// </summary>
        [SetUp]
        public void Setup()
        {
            m_uebw = new UEReportingBackgroundWorker();
            m_uebw.WorkerSupportsCancellation = true;
            m_uebw.WorkerReportsProgress = true;
            m_uebw.RunWorkerCompleted += new 
                RunWorkerCompletedEventHandler(OnWorkerCompleted);
            m_uebw.ProgressChanged += new ProgressChangedEventHandler(
                OnProgressChanged);
            BackgroundThreadExceptionReporter.ReportUnhandledException += 
                new System.UnhandledExceptionEventHandler(OnUnhandledException);

            m_unhandledException = null;
            // Int32.MaxValue is never reached as a percentage, so OnProgressChanged does not
            // cancel unless a test lowers it first.
            m_percentExpected = Int32.MaxValue;
            // We'll wait to be notified
            m_waitHandle = new EventWaitHandle(false, 
                EventResetMode.AutoReset);
        }

        [TearDown]
        public void TearDown()
        {
            // Removes the handler from the static event so later tests do not call it too. A new
            // delegate matches because delegates compare by target and method.
            BackgroundThreadExceptionReporter.ReportUnhandledException -= 
                new System.UnhandledExceptionEventHandler(OnUnhandledException);
            m_uebw = null;
            m_complete = null;
            m_waitHandle.Close();
            m_waitHandle = null;
        }

        private void OnUnhandledException(Object sender, 
            System.UnhandledExceptionEventArgs exc)
        {
            // One report is expected per test, so a second report fails this assertion.
            Assert.IsNull(m_unhandledException, "Unhandled exception");
            m_unhandledException = exc;
        }

        /// <summary>
        /// Test the normal event case
        /// </summary>
        [Test]
        public void Succeed()
        {
            // Process all these steps
            int totalSteps = 1000;
            int stepSize = 100;
            // With the threshold at Int32.MaxValue the worker never throws. It runs ten steps
            // (counter 0 through 900) and returns 12345 parsed from param.
            int optionReturnValue = Int32.MaxValue;
            string param = "12345";
            StepWorker dw = new StepWorker(totalSteps, stepSize, 
                optionReturnValue, param);
            m_uebw.DoWork += new DoWorkEventHandler(dw.OnDoWork);
            m_uebw.RunWorkerAsync(param);

            // Wait for the async result
            m_waitHandle.WaitOne();

            Assert.IsFalse(m_complete.Cancelled);
            Assert.IsNull(m_complete.Error);
            Assert.IsNull(m_unhandledException);
            Assert.AreEqual(m_complete.Result, Int32.Parse(param));
        }

        [Test]
        public void BackgroundException()
        {
            // Process all these steps
            int totalSteps = 1000;
            int stepSize = 100;
            // The worker throws once the counter passes 300, which is at 400 after four steps.
            // That sets Error and makes the reporter raise its event.
            int optionReturnValue = 300;
            string param = "startvalue";
            StepWorker dw = new StepWorker(totalSteps, stepSize, 
                optionReturnValue, param);
            m_uebw.DoWork += new DoWorkEventHandler(dw.OnDoWork);
            m_uebw.RunWorkerAsync(param);

            // Wait for the async result
            m_waitHandle.WaitOne();

            Assert.IsFalse(m_complete.Cancelled);
            Assert.IsNotNull(m_complete.Error);

            Assert.IsNotNull(m_unhandledException);
        }

        [Test]
        public void BackgroundCanceled()
        {
            // Progress goes 0, 10, ... 90. The first report at or above 55 is 60, where
            // OnProgressChanged requests cancellation, and the worker sees it at a later step.
            m_percentExpected = 55;

            // Process all these steps
            int totalSteps = 1000;
            int stepSize = 100;
            int optionReturnValue = Int32.MaxValue;
            // OnDoWork skips parsing this value when Cancel is set.
            string param = "startvalue";
            StepWorker dw = new StepWorker(totalSteps, stepSize, 
                optionReturnValue, param);
            m_uebw.DoWork += new DoWorkEventHandler(dw.OnDoWork);
            m_uebw.RunWorkerAsync(param);

            // Wait for the async result
            m_waitHandle.WaitOne();

            Assert.IsTrue(m_complete.Cancelled);
            Assert.IsNull(m_unhandledException);
        }

        private void OnProgressChanged(Object sender, 
            ProgressChangedEventArgs e)
        {
            if(m_percentExpected <= e.ProgressPercentage)
            {
                m_uebw.CancelAsync();
            }
        }

        private void OnWorkerCompleted(Object sender, 
            RunWorkerCompletedEventArgs e)
        {
            // Stash that for our main thread
            m_complete = e;

            // Set comes after storing m_complete so the waiting test thread finds the arguments
            // when it wakes.
            m_waitHandle.Set();
        }
        
        private UEReportingBackgroundWorker m_uebw;
        private RunWorkerCompletedEventArgs m_complete;
        private EventWaitHandle m_waitHandle;
        private System.UnhandledExceptionEventArgs m_unhandledException;
        /// <summary>
        /// Progress percentage at or above which OnProgressChanged calls CancelAsync.
        /// </summary>
        private int m_percentExpected;

        #region NestedClasses

        /// <summary>
        /// Steps a counter from zero toward m_totalSteps in increments of m_stepSize and sleeps
        /// m_stepSize milliseconds per step.
        /// </summary>
        private class StepWorker
        {
            public StepWorker(int totalSteps, int stepSize, 
                int optionReturnValue, object o)
            {
                m_totalSteps = totalSteps;
                m_stepSize = stepSize;
                m_optionReturnValue = optionReturnValue;
                m_param = o;
            }

            public void OnDoWork(Object sender, DoWorkEventArgs e)
            {
                BackgroundWorker bw = sender as BackgroundWorker;
                // The argument given to RunWorkerAsync must arrive as the same object.
                Assert.AreSame(m_param, e.Argument, "Arugments");
                ProcessSteps(bw, e);
                // Result is set only when the work was not cancelled. An exception from
                // ProcessSteps skips this line.
                if (!e.Cancel)
                {
                    e.Result = Int32.Parse((string)e.Argument);
                }
            }

            private void ProcessSteps(BackgroundWorker bw, 
                DoWorkEventArgs e)
            {
                int nSteps = 0;
                while(nSteps < m_totalSteps)
                {
                    if (bw.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Checked before sleeping, so the throw comes at the first step whose counter
                    // exceeds the threshold.
                    if (m_optionReturnValue < nSteps)
                    {
                        throw new System.ApplicationException(String.Format(
                            "An exception, threshhold was {0}", nSteps)); 
                    }
                    System.Threading.Thread.Sleep(m_stepSize);
                    if (bw.WorkerReportsProgress)
                    {
                        // The percentage is taken before the counter advances, so the last report
                        // is below 100, e.g. 90 for 900 of 1000.
                        bw.ReportProgress(100 * nSteps / m_totalSteps);
                    }
                    nSteps = nSteps + m_stepSize;
                }
            }

            private int m_totalSteps;
            private int m_stepSize;
            /// <summary>
            /// Counter value above which ProcessSteps throws. Int32.MaxValue disables it.
            /// </summary>
            private int m_optionReturnValue;
            private object m_param;
        }

        #endregion
    }
}

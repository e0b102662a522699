/*
 * Start stores the batch in fields and runs Run on a background thread named "Batch", so the
 * thread does not keep the program alive. Run takes the jobs in order with the application's
 * shared engine, and each job moves through loading, processing, saving and done. Every SetState
 * call is a checkpoint where a pending cancel throws CancelCurrentJobException. Engine, IO and
 * access failures mark the job failed and the loop moves on, while other exceptions leave the
 * thread. A log line is raised after each job, and the loop stops once cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using pelvavio.Interface;
using pelvavio.Windows.Forms;

namespace pelvavio.Controller.Batch
{
    /// <summary>
    /// Runs a batch's jobs one by one on a worker thread: load, apply the settings file, name
    /// the output, save. Each job's engine objects are released after it; Cancel throws
    /// CancelCurrentJobException into the running job and stops the batch.
    /// </summary>
    public class BatchProcessor
    {
        /// <summary>
        /// Written by the UI thread through Cancel and read by the worker, so it is volatile.
        /// </summary>
        private volatile bool _cancel;
        /// <summary>
        /// Between jobs this holds a NullBatchJob, so the field is never null.
        /// </summary>
        private BatchJob _currentJob = new NullBatchJob();

        /// <summary>Raised on the worker thread whenever a job's state changes.</summary>
        public event Action<BatchJob> JobStateChanged;

        /// <summary>Raised on the worker thread for each line of the log.</summary>
        public event Action<LogContent> Logged;

        // What Start hands to the worker thread.
        private BatchProcess _process;
        private List<BatchJob> _jobs;
        private CheckBox _showLongFilename;

        public Thread Start(BatchProcess process, List<BatchJob> jobs, CheckBox showLongFilename)
        {
            _process = process;
            _jobs = jobs;
            _showLongFilename = showLongFilename;
            Thread worker = new Thread(new ThreadStart(RunStarted));
            worker.IsBackground = true;
            worker.Name = "Batch";
            worker.Start();
            return worker;
        }

        private void RunStarted()
        {
            Run(_process, _jobs, _showLongFilename);
        }

        public void Cancel()
        {
            _cancel = true;
        }

        public void Run(BatchProcess process, List<BatchJob> jobs, CheckBox showLongFilename)
        {
            // Assumes getInstance succeeds, which means the engine was created earlier.
            Engine engine = ApplicationManager.getInstance().getEngine();
            foreach (BatchJob job in jobs)
            {
                EngineObjectDisposer disposer = new EngineObjectDisposer();
                _currentJob = job;
                try
                {
                    SetState(job, JobStateFlag.loading);
                    Picture picture = engine.createPicture(job._sourceFilename);
                    disposer.AddObject(picture);
                    FilterChain chain;
                    // With a settings file, the chain and IPTC come from it and the IPTC is
                    // registered for release; without one an empty chain is created.
                    if (process.SettingsFile != "")
                    {
                        IPTC iptc;
                        engine.loadPictureSettings(process.SettingsFile, out chain, out iptc);
                        disposer.AddObject(iptc);
                    }
                    else
                        chain = engine.createFilterChain(false);
                    disposer.AddObject(chain);
                    chain.setPicture(picture, true);

                    SetState(job, JobStateFlag.processing);
                    // Fills job._outputFilename from the process's renaming pattern; the save step
                    // below relies on it.
                    RenamingHelper.UpdateOutputFilename(job, process);

                    SetState(job, JobStateFlag.saving);
                    // Creates the output folder and any missing parent folders; an existing folder
                    // is left as it is.
                    Directory.CreateDirectory(Path.GetDirectoryName(job._outputFilename));
                    SavePicture save = chain.createSavePicture(job._outputFilename, false);
                    disposer.AddObject(save);
                    save.save();
                    SetState(job, JobStateFlag.done);
                }
                catch (CancelCurrentJobException)
                {
                    // Set directly rather than through SetState, which would throw again while
                    // _cancel is set.
                    job.State = JobStateFlag.canceled;
                    Raise(job);
                }
                catch (EngineException)
                {
                    Failed(job);
                }
                catch (IOException)
                {
                    Failed(job);
                }
                catch (UnauthorizedAccessException)
                {
                    Failed(job);
                }
                finally
                {
                    // Releases the job's engine objects whether it finished, failed or was
                    // cancelled.
                    disposer.TidyUp();
                    _currentJob = new NullBatchJob();
                }
                // Every job processed, including failed and cancelled ones, gets exactly one log
                // line carrying its final state.
                if (Logged != null)
                    Logged(new SourceLogContent(DateTime.Now, job._sourceFilename, job._outputFilename, job.State, showLongFilename));
                // The flag is checked after logging, so the cancelled job is still logged; the
                // jobs after it are never started and keep their earlier state.
                if (_cancel)
                    break;
            }
        }

        /// <summary>Each step first sees whether the batch was cancelled.</summary>
        private void SetState(BatchJob job, string state)
        {
            if (_cancel)
                throw new CancelCurrentJobException();
            job.State = state;
            Raise(job);
        }

        private void Failed(BatchJob job)
        {
            job.State = JobStateFlag.failed;
            Raise(job);
        }

        private void Raise(BatchJob job)
        {
            if (JobStateChanged != null)
                JobStateChanged(job);
        }
    }
}

/*
 * Holds localized status labels for batch jobs, each read once from the language table by its
 * resource id and kept as a fixed string for the rest of the run.
 */
using System;

using Languages;

namespace pelvavio.Controller.Batch
{
    struct JobStateFlag
    {
        /// <summary>
        /// These static readonly fields are filled when the type is first used, so they reflect
        /// whatever language is active at that moment.
        /// </summary>
        internal static readonly String none = Language.Instance.getStringForId("@Application.Batch.None");
        internal static readonly String done = Language.Instance.getStringForId("@Application.Batch.Done");
        internal static readonly String saving = Language.Instance.getStringForId("@Application.Batch.Saving");
        internal static readonly String processing = Language.Instance.getStringForId("@Application.Batch.Processing");
        internal static readonly String loading = Language.Instance.getStringForId("@Application.Batch.Loading");
        internal static readonly String waiting = Language.Instance.getStringForId("@Application.Batch.Waiting");
        internal static readonly String canceled = Language.Instance.getStringForId("@Application.Batch.Canceled");
        internal static readonly String paused = Language.Instance.getStringForId("@Application.Batch.Paused");
        internal static readonly String onhold = Language.Instance.getStringForId("@Application.Batch.Onhold");
        /// <summary>
        /// Uses the same resource id as waiting, so pending and waiting always carry identical
        /// text.
        /// </summary>
        internal static readonly String pending = Language.Instance.getStringForId("@Application.Batch.Waiting");
        internal static readonly String failed = Language.Instance.getStringForId("@Application.Batch.Failed");
        internal static readonly String skipped = Language.Instance.getStringForId("@Application.Batch.Skipped");
    }
}

namespace pelvavio.Controller.Batch
{
	/// <summary>
	/// Summary description for NullBatchJob.
	/// </summary>
	class NullBatchJob : BatchJob
	{
		/// <summary>
		/// Empty strings for both base arguments give a job that stands in where no real job
		/// exists.
		/// </summary>
		internal NullBatchJob()
			: base ( "", "" ) {
		}
	}
}

using System;

namespace pelvavio.Controller.Batch
{
	/// <summary>
	/// Summary description for CancelCurrentJobException.
	/// </summary>
	class CancelCurrentJobException : Exception
	{
		/// <summary>
		/// Carries no message or data; only its type signals that the current job should stop.
		/// </summary>
		public CancelCurrentJobException()
		{
		}
	}
}

/*
 * Gives the delay before a numbered retry, using the try pattern so it can decline a retry.
 */
using System;

namespace Aldevel.Framework.Utils.Rest
{
	public interface IRetryStrategy
	{
		bool TryGetNextRetryDelay(int p_RetryNumber, out TimeSpan p_NextRetryDelay);
	}
}

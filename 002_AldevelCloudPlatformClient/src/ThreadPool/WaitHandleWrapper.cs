/*
 * Waits on any number of wait handles by splitting the array into consecutive batches of at most
 * 64, the most WaitHandle.WaitAll accepts in one call, and waiting on each batch in turn, so it
 * returns only once every batch has been waited on.
 */
using System.Threading;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
    /// <summary>
    /// WaitHandle wrapper
    /// </summary>
    public static class WaitHandleWrapper
    {
        #region Constante

        /// <summary>
        /// Reduce the number of object pass by Thread.Wait to 64
        /// </summary>
        private const int BATCH_SIZE = 64;

        #endregion
        #region Method

        /// <summary>
        /// Wait for all waithandle
        /// </summary>
        /// <param name="p_WaitHandles">The wait handles</param>
        public static void WaitAll(WaitHandle[] p_WaitHandles)
        {
            Precondition.NotNull(p_WaitHandles, () => p_WaitHandles);
            // An empty array returns at once, which also keeps the batch arithmetic below from
            // making an empty batch.
            if (p_WaitHandles.Length == 0)
            {
                return;
            }

            // Ceiling division: 130 handles give (129 / 64) + 1 = 3 batches.
            int batchCount = (p_WaitHandles.Length - 1)/BATCH_SIZE + 1;
            for (int i = 0; i < batchCount; i++)
            {
                var startIndex = i * BATCH_SIZE;
                var endIndex = (i + 1) * BATCH_SIZE - 1;
                // Clamps the last batch: for 130 handles, batch 2 starts at 128 and its end of 191
                // drops to 129, so it holds 2 handles.
                endIndex = (p_WaitHandles.Length - 1) < endIndex ? p_WaitHandles.Length - 1 : endIndex;
                var locWaitHandles = new WaitHandle[endIndex - startIndex + 1];
                System.Array.Copy(p_WaitHandles, startIndex, locWaitHandles, 0, locWaitHandles.Length);

                WaitHandle.WaitAll(locWaitHandles);
            }
        }

        #endregion
    }
}

/*
 * Contract for the context of a thread handler's work: an untyped ContextReference, an InError
 * flag and a ThreadHandlerException. SetException takes a message and the underlying Exception.
 */
using System;

using Sitecore.Diagnostics;

namespace Aldevel.CloudPlatformClientBase.ThreadPool
{
    /// <summary>
    /// Context Reference for Threadhandler
    /// </summary>
    public interface IThreadHandlerContext
    {
        #region InError property
        bool InError { get; set; }
        #endregion

        #region Exception property
        ThreadHandlerException Exception { get; set; }
        #endregion
        
        #region ContextReference property
        object ContextReference { get; set; }
        #endregion
        
        #region SetException method
        void SetException( string p_Message, Exception p_Exception );
        #endregion
    }
}

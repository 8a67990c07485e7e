/*
 * Contract for a batch of index work. Documents to add or update and documents to delete are held
 * in two separate lists, which are filled through AddOrUpdateDocument and DeleteDocument.
 * TotalCount and the boolean properties report on what the batch holds. Thread handler contexts
 * can be attached to the batch. SetThreadHandlerContextException takes one exception for the
 * batch, not one per context.
 */
using System;
using System.Collections.Generic;

using Sitecore.Diagnostics;

using Aldevel.CloudPlatformClientBase.ThreadPool;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Indexables
{
    public interface ICloudIndexableBatch
    {
        #region Id property
        string Id { get;  }
        #endregion

        #region AddOrUpdate property
        /// <summary>
        /// Get-only: callers can change the list's contents but cannot replace the list.
        /// </summary>
        List<ICloudIndexableDocument> AddOrUpdate
        {
            get;
        }
        #endregion
        
        #region Delete property
        List<ICloudDeleteDocument> Delete
        {
            get;
        }
        #endregion

        #region ContainsDocument property
        bool ContainsDocument { get;  }
        #endregion

        #region OnlyContainsOneAddOrUpdate property
        bool OnlyContainsOneAddOrUpdate { get;  }
        #endregion
        
        #region OnlyContainsOneDelete property
        bool OnlyContainsOneDelete { get;  }
        #endregion
        
        #region TotalCount property
        int TotalCount { get; }
        #endregion
        
        #region AddOrUpdateDocument method
        /// <summary>
        /// The add-or-update and delete paths take different document types: the full
        /// ICloudIndexableDocument here, and the lighter ICloudDeleteDocument for deletions.
        /// </summary>
        void AddOrUpdateDocument(ICloudIndexableDocument p_Document );
        #endregion

        #region DeleteDocument method
        void DeleteDocument(ICloudDeleteDocument p_Document);
        #endregion

        #region AddThreadHandlerContext method
        void AddThreadHandlerContext(IThreadHandlerContext p_ThreadHandlerContext);
        #endregion

        #region SetThreadHandlerContextException method
        void SetThreadHandlerContextException(Exception p_Exception);
        #endregion
    }
}

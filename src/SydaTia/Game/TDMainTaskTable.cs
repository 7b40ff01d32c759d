/*****************************************
	*Created by TableTools.
	*File         TDMainTaskTable.cs
	*Date         20230728135749
	*Version      1.0
 *****************************************/
using UnityEngine;
using System;
using Qarth;

namespace SydaTia.Game
{
    public static partial class TDMainTaskTable
    {
        #region MetaData
        /// <summary>
        /// Pairs the class's Parse method with the table name MainTask; TableModule includes this
        /// metadata in its preload array.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "MainTask");
        /// <summary>
        /// Returns the same instance on every call.
        /// </summary>
        public static TDTableMetaData metaData { get { return (m_MetaData); } }
        #endregion
    }

}

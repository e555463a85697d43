/*
 * Exposes one data layer of the current CIF database, identified only by its integer id. The
 * object holds no native layer pointer: every member fetches the layer again with
 * PlugInDBGetDatalayer(getCifDB(), id). A new instance has id -1, so IsValid fails and members
 * return defaults until LayerID is given a value from 0 to 1023. Properties report counts,
 * colours, edit and lock state, plating, polarity and offsets. The pad, trace and part list
 * factories depend on whether the layer is bound or optimized, and return null when the test
 * fails.
 */
using System;

namespace WeldeNor
{
    public partial class EDatalayer : IDatalayer, IDisposable
    {
        private unsafe global::CGCDataLayer * m_layer;
        /// <summary>
        /// Layer id used for every native lookup; -1 means no layer has been assigned yet.
        /// </summary>
        private int m_nId;
        private string m_sName;
        /// <summary>
        /// Leaves the layer pointer null and the id at -1, so the object is unusable until LayerID
        /// is set.
        /// </summary>
        public EDatalayer()
        {
            unsafe
            {
                m_layer = null;
            }
            m_nId = -1;
        }
        /// <summary>
        /// Empty, because this class owns no native memory; the layer stays in the database.
        /// </summary>
        private void ReleaseNative()
        {
        }
        public virtual int ToolListNum
        {
            get
            {
             int nData = 0;
                unsafe
                {
                    if (IsValid())
			        {
				        // The native tool count is increased by one, so a native 4 is reported as
				        // 5. An invalid id gives 0.
				        nData = (int)CifDataManager.PlugInDatalayerGetNumTools(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) + 1;
			        }
                }
                GC.KeepAlive(this);
                return nData;
            }
        }
        public virtual GCB_TOOL_LIST_TYPE ToolListType
        {
            get
            {
                int nData = 0;
                unsafe
                {
                    if (IsValid())
			        {
				        // An invalid id gives (GCB_TOOL_LIST_TYPE)0.
				        nData = (int)CifDataManager.PlugInDatalayerGetToolListType(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId));
			        }
                }
		        GC.KeepAlive(this);
		        return (GCB_TOOL_LIST_TYPE)nData;
            }
        }
        public virtual bool IsEmpty
        {
            get
            {
                unsafe
                {
                CGCDataLayer* pLyr ;
		        bool bRes;
                bool bData = false;
		        if (IsValid())
		        {
			        pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
			        // True only when the part count is 0 and both the pad list and the trace list
			        // have a __count of 0. Because the first test short-circuits, a layer with
			        // parts never has its pad or trace lists read.
			        if((CifDataManager.PlugInDatalayerGetNumPart(pLyr) == 0) && 
				        (CifDataManager.PlugInDatalayerGetPadList(pLyr)->@__count == 0 &&
                         CifDataManager.PlugInDatalayerGetTraceList(pLyr)->@__count == 0))
			        {
				        bRes = true;
			        }
			        else
			        {
				        bRes = false;
			        }

			        // An invalid id leaves false, so false from IsEmpty does not prove that the
			        // layer holds data.
			        bData = bRes;
		        }
                GC.KeepAlive(this);
                return bData;
                }
            }
        }
        /// <summary>
        /// True when the layer holds parts, pads or traces.
        /// </summary>
        public virtual bool HasData
        {
            get
            {
                unsafe
                {
                bool bData = false;
		        if (IsValid())
		        {
			        // Any nonzero result from the part count or from the original pad or trace
			        // list query (arguments 0u, 3u, 0) means data is present. The || chain stops
			        // at the first source found.
			        bData = (CifDataManager.PlugInDatalayerGetNumPart(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0 ||
				        (CifDataManager.GCBGetOriginalPadList(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId), 
				        0u, 3u, 0) != 0 || 
				        CifDataManager.GCBGetOriginalTraceList(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId), 
				        0u, 3u, 0) != 0));
		        }
                bool bRes;
                // bRes only copies bData. An invalid id yields false.
                if (!bData)
                {
                    bRes = false;
                }
                else
                {
                    bRes = true;
                }

                GC.KeepAlive(this);
                return bRes;
                }
            }
        }
        /// <summary>
        /// True only when a pad, trace or part of the layer is marked.
        /// </summary>
        public virtual bool HasMarkedData
        {
            get
            {
                unsafe
                {
                    bool bRes;
                    bool bData = false;
                    if (IsValid())
                    {
                        // Parts are walked first and the loop stops at the first marked one.
                        EPartList parts = new EPartList(m_nId);
                        while (!bData && parts.Next())
                            bData = parts.IsMarked;
                        // If a marked part was found, the || skips both native queries. Otherwise
                        // pads and then traces are tested with 16u in place of the 0u used by
                        // HasData.
                        bData = (bData ||
                        (CifDataManager.GCBGetOriginalPadList(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId),
                        16u, 3u, 0) != 0 ||
                        CifDataManager.GCBGetOriginalTraceList(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId),
                        16u, 3u, 0) != 0));
                    }

                    if (!bData)
                    {
                        bRes = false;
                    }
                    else
                    {
                        bRes = true;
                    }

                    GC.KeepAlive(this);
                    return bRes;
                }
            }
        }
        public virtual bool HasNetData
        {
            get 
            {
                bool bData = false;
                unsafe
                {
                    bool bRes;
                    if (IsValid())
                    {
                        // Any nonzero value from PlugInDatalayerIsBgeData gives true; an invalid
                        // id gives false.
                        if (CifDataManager.PlugInDatalayerIsBgeData(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) == 0)
                        {
                            bRes = false;
                        }
                        else
                        {
                            bRes = true;
                        }
                        bData = bRes;
                    }
                }
		        GC.KeepAlive(this);
		        return bData;
            }
        }
        public virtual bool IsDrillRout
        {
            get 
            {
                bool bData = false;
                unsafe
                {
                    bool bRes;
                    if (IsValid())
                    {
                        // Any nonzero value from PlugInDatalayerIsDrillRouteData gives true; an
                        // invalid id gives false.
                        if (CifDataManager.PlugInDatalayerIsDrillRouteData(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) == 0)
                        {
                            bRes = false;
                        }
                        else
                        {
                            bRes = true;
                        }
                        bData = bRes;
                    }

                }
		        GC.KeepAlive(this);
		        return bData;
            }
        }
        internal virtual int LayerID
        {
            get
            {
                int nData = -1;
                // Returns -1 for an invalid id rather than the stored value.
                if (IsValid()) { nData = m_nId; }
                return nData;
            }
            set
            {
                // Values outside 0..1023 are ignored without an error and the previous id is kept.
                // For example, setting 2000 on a new instance leaves -1.
                if (value >= 0 && value <= 1023) { m_nId = value; }
            }
        }
        public virtual GCB_COLOR TraceColor
        {
            get 
            {
                // -1 is returned as (GCB_COLOR)(-1) when the id is invalid.
                int nData = -1;
                unsafe
                {
                    if (IsValid())
                    {
                        nData = (int)CifDataManager.PlugInDatalayerGetTraceColor(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId));
                    }
                }
                GC.KeepAlive(this);
                return (GCB_COLOR)nData;
            }
        }
        public virtual GCB_COLOR PadColor
        {
            get 
            {
                // Same fallback as TraceColor.
                int nData = -1;
                unsafe
                {
                    if (IsValid())
                    {
                        nData = (int)CifDataManager.PlugInDatalayerGetPadColor(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId));
                    }
                }
                GC.KeepAlive(this);
                return (GCB_COLOR)nData;
            }
        }
        public virtual GCB_LAYER_EDIT_STATUS EditStatus
        {
            get
            {
                GCB_LAYER_EDIT_STATUS nData = GCB_LAYER_EDIT_STATUS.VIEW;
                unsafe
                {
                    if (IsValid())
                    {
                        CGCDataLayer* pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                        // An editable layer reports EDIT and the viewable test is skipped.
                        if (CifDataManager.GCBLayerIsEditable(pLyr) != 0)
                        {
                            nData = GCB_LAYER_EDIT_STATUS.EDIT;
                        }
                        else
                        {
                            int nViewable;
                            if (CifDataManager.GCBLayerIsViewable(pLyr) == 0)
                            {
                                nViewable = 0;
                            }
                            else
                            {
                                nViewable = 1;
                            }

                            // The 0 or 1 viewable flag is cast directly to GCB_LAYER_EDIT_STATUS,
                            // so this depends on the numeric values of that enum. An invalid id
                            // keeps VIEW.
                            nData = (GCB_LAYER_EDIT_STATUS)nViewable;
                        }
                    }
                }

                GC.KeepAlive(this);
                return nData;
            }
            set
            {
                unsafe
                {
                    if (IsValid())
                    {
                        CGCDataLayer* pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                        // EDIT and VIEW each map to their own native call; any other value makes
                        // the layer non-viewable.
                        if (value == GCB_LAYER_EDIT_STATUS.EDIT)
                        {
                            CifDataManager.GCBLayerSetEdit(pLyr);
                        }
                        else if (value == GCB_LAYER_EDIT_STATUS.VIEW)
                        {
                            CifDataManager.GCBLayerSetView(pLyr);
                        }
                        else
                        {
                            CifDataManager.GCBLayerSetNonView(pLyr);
                        }
                    }
                }
		        GC.KeepAlive(this);
            }
        }
        public virtual bool Locked
        {
            get 
            {
                bool bData = false;
                unsafe
                {
                    if (IsValid())
                    {
                        // Any nonzero native value counts as locked.
                        bData = (CifDataManager.GCBLayerIsLocked(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0);
                    }
                }
		        GC.KeepAlive(this);
		        return bData;
            }
            set 
            {
                unsafe
                {
                    if (IsValid())
                    {
                        // Sends 1 to lock and 0 to unlock.
                        CifDataManager.GCBLayerLock(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId), value ? 1 : 0);
                    }
                }
		        GC.KeepAlive(this);
            }
        }
        public virtual int PadAperNum
        {
            get
            {
                int nNum = 0;
                unsafe
                {
                    if (IsValid())
                    {
                        // The getter adds 1 to the native maximum pad number.
                        nNum = (int)CifDataManager.PlugInDatalayerGetMaxPadNum(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) + 1;
                    }
                }
		        GC.KeepAlive(this);
		        return nNum;
            }
            set
            {
                unsafe
                {
                    if (IsValid())
                    {
                        // The setter subtracts 1, so the two round-trip: setting 10 stores 9, and
                        // reading then gives 10. Setting 0 passes (uint)(-1), which wraps to
                        // 4294967295 in the default unchecked context.
                        CifDataManager.PlugInDatalayerSetMaxPadNum(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId), (uint)(value - 1));
                    }
                }
		        GC.KeepAlive(this);
            }
        }

        public virtual int TraceAperNum
        {
            get
            {
                int nNum = 0;
                unsafe
                {
                    if (IsValid())
                    {
                        // Read-only counterpart of PadAperNum: the native maximum trace number
                        // plus one.
                        nNum = (int)CifDataManager.PlugInDatalayerGetMaxTraceNum(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) + 1;
                    }
                }
		        GC.KeepAlive(this);
		        return nNum;
            }
        }
        public virtual GCB_LAYER_PLATING Plating
        {
            get
            {
                GCB_LAYER_PLATING ntData = GCB_LAYER_PLATING.ERR_BAD_PLATING;
                unsafe
                {
                    if (IsValid())
                    {
                        CGCDataLayer* pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                        // Both queries use the same 0u, 3u, 0 arguments.
                        int nHasPlated = CifDataManager.GCBLayerHasPlatedData(pLyr, 0u, 3u, 0);
                        int nHasUnplated = CifDataManager.GCBLayerHasUnplatedData(pLyr, 0u, 3u, 0);
                        // With no plated data the result is UNPLATED. Plated data alone gives enum
                        // value 0, and plated plus unplated data gives enum value 2. An invalid id
                        // keeps ERR_BAD_PLATING.
                        if (nHasPlated != 0)
                        {
                            int nPlating;
                            if (nHasUnplated == 0)
                            {
                                nPlating = 0;
                            }
                            else
                            {
                                nPlating = 2;
                            }
                            ntData = (GCB_LAYER_PLATING)nPlating;
                        }
                        else
                        {
                            ntData = GCB_LAYER_PLATING.UNPLATED;
                        }
                    }
                }

                GC.KeepAlive(this);
                return ntData;
            }
        }
        public virtual GCB_LAYER_POLARITY Polarity
        {
            get 
            {
                // With an invalid id, PolarityType.eNa is reinterpreted as GCB_LAYER_POLARITY
                // through its integer value.
                int nData = (int)PolarityType.eNa;
                unsafe
                {
                    if (IsValid())
                    {
                        nData = (int)CifDataManager.PlugInDatalayerGetPolarity(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId));
                    }
                }
		        GC.KeepAlive(this);
		        return (GCB_LAYER_POLARITY)nData;
            }
        }
        public virtual EDistance Xoffset
        {
            get 
            {
                EDistance eData = new EDistance();
                unsafe
                {
                    if (IsValid())
                    {
                        CGCDataLayer* pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                        // The native X offset is widened to long and converted by
                        // UFromGCBToPhyUnit. An invalid id gives a new EDistance.
                        eData.Value = CifDataManager.UFromGCBToPhyUnit(CifDataManager.getCifDB(), (long)CifDataManager.GCBLayerGetOffsetX(pLyr));
                    }
                }
                GC.KeepAlive(this);
                return eData;
            }
        }
        public virtual EDistance Yoffset
        {
            get 
            {
                EDistance eData = new EDistance();
                unsafe
                {
                    if (IsValid())
                    {
                        CGCDataLayer* pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                        // Same conversion as Xoffset, applied to the Y offset.
                        eData.Value = CifDataManager.UFromGCBToPhyUnit(CifDataManager.getCifDB(), (long)CifDataManager.GCBLayerGetOffsetY(pLyr));
                    }
                }
                GC.KeepAlive(this);
                return eData;
            }
        }
        public virtual EPadList CreatePadList()
        {
            EPadList pdData = null;

            unsafe
            {
                // Only a layer that is not bound gets a pad list; a bound layer or an invalid id
                // returns null, so callers must test the result. CreatePartList uses the opposite
                // test.
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsBound(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) == 0)
                {
                    pdData = new EPadList(m_nId);
                }
            }

            GC.KeepAlive(this);
            return pdData;
        }
        public virtual ETraceList CreateTraceList()
        {
            ETraceList tracedata = null;

            unsafe
            {
                // Same not-bound test as CreatePadList; otherwise null is returned.
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsBound(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) == 0)
                {
                    tracedata = new ETraceList(m_nId);
                }
            }

            GC.KeepAlive(this);
            return tracedata;
        }
        
        public virtual EPartList CreatePartList()
        {
            EPartList pdData = null;

            unsafe
            {
                // The only factory here that requires a bound layer; a layer that is not bound
                // returns null.
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsBound(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0)
                {
                    pdData = new EPartList(m_nId);
                }

            }

            GC.KeepAlive(this);
            return pdData;
        }
        public virtual EStepAndRepeatList CreateStepAndRepeatList()
        {
            EStepAndRepeatList pdData = null;
            unsafe
            {
                // Unlike the other factories, there is no bound or optimized test: any valid id
                // gets a list.
                if (IsValid())
                {
                    pdData = new EStepAndRepeatList(m_nId);
                }
            }
            return pdData;
        }
        public virtual void ClearStepAndRepeatList()
        {
            unsafe
            {
            if (IsValid())
            {
                // Clears the step-and-repeat list of the native layer that the current id refers
                // to.
                CifDataManager.CifDBPlugInDatalayerClearStepAndRepeatList(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId));
            }
            }
		    GC.KeepAlive(this);
        }
        /// <summary>
        /// The list is created only for a valid id of an optimized layer; otherwise null is
        /// returned.
        /// </summary>
        public virtual ETraceList CreateBoundedTraceList(ERect rct, bool bMarked)
        {
            ETraceList pdData = null;

            unsafe
            {
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsOptimized(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0)
                {
                    // The rectangle and marked flag go to the ETraceList constructor together with
                    // the id.
                    pdData = new ETraceList(m_nId, rct, bMarked);
                }
            }
            GC.KeepAlive(this);
            return pdData; 
        }
        /// <summary>
        /// Same condition as CreateBoundedTraceList.
        /// </summary>
        public virtual EPadList CreateBoundedPadList(ERect rct, bool bMarked)
        {
            EPadList pdData = null;

            unsafe
            {
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsOptimized(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0)
                {
                    pdData = new EPadList(m_nId, rct, bMarked);
                }
            }
            GC.KeepAlive(this);
	        return pdData;
        }
        /// <summary>
        /// Created only for a valid id of a bound (part) layer; otherwise null is returned.
        /// </summary>
        public virtual EPartList CreateBoundedPartList(ERect rct, bool bMarked)
        {
            EPartList pdData = null;
            unsafe
            {
                if (IsValid() && CifDataManager.PlugInDatalayerGetIsBound(CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId)) != 0)
                {
                    pdData = new EPartList(m_nId, rct, bMarked);
                }
            }
            GC.KeepAlive(this);
	        return pdData;
        }
        /// <summary>
        /// For logical and physical layers alike, true only when PlugInDatalayerGetSPTableIndex for
        /// nPhyLyr returns exactly 1. A layer that is neither, or an invalid id, gives false.
        /// </summary>
        public virtual bool IsOnThisPhysicalLayer(int nPhyLyr)
        {
            unsafe
            {
                CGCDataLayer* pLyr;
                bool bData = false;

                if (IsValid())
                {
                    pLyr = CifDataManager.PlugInDBGetDatalayer(CifDataManager.getCifDB(), (uint)m_nId);
                    if (CifDataManager.PlugInDatalayerIsLogical(pLyr) != 0)
                    {
                        bData = CifDataManager.PlugInDatalayerGetSPTableIndex(pLyr, nPhyLyr) == 1;
                    }
                    else if (CifDataManager.PlugInDatalayerIsPhysical(pLyr) != 0)
                    {
                        bData = CifDataManager.PlugInDatalayerGetSPTableIndex(pLyr, nPhyLyr) == 1;
                    }
                }

                GC.KeepAlive(this);
                return bData;
            }
        }
        /// <summary>
        /// Returns true when the id is usable. It shows error message 12 and
        /// returns false when the id is out of range.
        /// </summary>
        private bool IsValid()
        {
            bool bData = true;
	        // IsValid is called at the start of almost every member, so a wrong id makes each
	        // access show error message 12.
	        if (m_nId < 0 || m_nId > 1024) 
	        {
		        PIMessage.DisplayPIErrMsg(12);
                bData = false;
	        }
            return bData;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // ReleaseNative is empty in this class, so Dispose only suppresses finalization.
                ReleaseNative();
            }
        }

       
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

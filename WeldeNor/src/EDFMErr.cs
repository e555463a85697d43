/*
 * Wraps one native DFM error record and exposes its severity, type, magnitude, check id, fixed and
 * selected flags, and two feature ids. A wrapper either adopts an existing native pointer through
 * the internal constructor, or allocates a block with cppnew and builds the record in it with
 * PlugInDFMErrorCreate. Every property first tests the pointer with IsValid, then reaches the
 * fields through PlugInDFMErrGetRaw. With a null pointer, getters return defaults and setters do
 * nothing.
 */
using System;

namespace WeldeNor
{
    public partial class EDFMErr:IDisposable
    {
        /// <summary>
        /// Native error record. Null marks an invalid wrapper, and every member then reports
        /// "Invalid EDFMErr object.".
        /// </summary>
        private unsafe global::PlugInDFMError* m_errPtr;
        internal unsafe EDFMErr(global::PlugInDFMError* piErr)
        {
            // Adopts the pointer as it is, with no allocation and no check. A null argument gives
            // an object on which every member shows the invalid-object message.
            m_errPtr = piErr;
        }
        public EDFMErr()
        {
            unsafe
            {
                // Allocates a fixed block of 312 bytes. The same size must be passed to cppdelete
                // in the finally block below.
                global::PlugInDFMError* pMem = (global::PlugInDFMError*)CifDataManager.cppnew(312UL);
                bool bConstructed = false;
                global::PlugInDFMError* pErr;
                try
                {
                    // If cppnew returns null, nothing is created and m_errPtr ends up null, so the
                    // new object is invalid.
                    if (pMem != null)
                        pErr = CifDataManager.PlugInDFMErrorCreate(pMem);
                    else
                        pErr = null;
                    bConstructed = true;
                }
                finally
                {
                    // bConstructed is still false only when PlugInDFMErrorCreate threw. In that
                    // case the raw block is freed before the exception leaves the constructor.
                    // After normal completion the block stays allocated and is reached through
                    // m_errPtr.
                    if (!bConstructed)
                        CifDataManager.cppdelete((void*)pMem, 312UL);
                }
                m_errPtr = pErr;
            }

            GC.KeepAlive(this);
        }
        public virtual EDFMErr Clone
        {
            get
            {
                // With a valid pointer, a new wrapper is built from this one through the
                // EDFMErr-taking constructor. Otherwise a freshly allocated empty record is
                // returned instead of null, after IsValid has shown its message.
                if (IsValid())
                {
                    return new EDFMErr(this);
                }
                else
		        {
			        return new EDFMErr();
		        }
            }
        }
        public virtual GCB_DFM_SEVERITY Severity
        {
            get
            {
                GCB_DFM_SEVERITY nData = GCB_DFM_SEVERITY.NONE;

                unsafe
                {
                    if (IsValid())
                    {
                        int nSeverity;
                        // The native severity is narrowed to short before the switch below.
                        nSeverity = (short)(CifDataManager.PlugInDFMErrGetSeverity(CifDataManager.PlugInDFMErrGetRaw(m_errPtr)));
                        // 1 maps to RED, 2 to YELLOW and 3 to GREEN. Any other value, such as 0 or
                        // 4, and also an invalid pointer, leave NONE.
                        switch (nSeverity)
                        {
                            case 1:
                                nData = GCB_DFM_SEVERITY.RED;
                                break;
                            case 2:
                                nData = GCB_DFM_SEVERITY.YELLOW;
                                break;
                            case 3:
                                nData = GCB_DFM_SEVERITY.GREEN;
                                break;
                        }
                    }
                }
                GC.KeepAlive(this);
                return nData;
            }
        }
        public virtual PI_DFM_ERR Type
        {
            get
            {
                // -1 is the result for an invalid pointer and is cast to PI_DFM_ERR unchanged.
                int nData = -1;
                unsafe
                {
                    if (IsValid())
                    {
                        nData = (int)CifDataManager.PlugInDFMErrGetType(CifDataManager.PlugInDFMErrGetRaw(m_errPtr));
                    }
                }
                GC.KeepAlive(this);
                return (PI_DFM_ERR)nData;
            }
        }
        public virtual double Magnitude
        {
            get
            {
                double nData = 0;

                unsafe
                {
                    if (IsValid())
                    {
                        int nVal;
                        // The native magnitude is read as an int, then widened to long for the
                        // conversion.
                        nVal = (int)CifDataManager.PlugInDFMErrGetMagnitude(CifDataManager.PlugInDFMErrGetRaw(m_errPtr));
                        // UFromGCBToPhyUnit turns the integer into a double in the unit returned
                        // by getCifUnit, so the result follows the current unit setting. An
                        // invalid pointer gives 0.
                        nData= CifDataManager.UFromGCBToPhyUnit(CifDataManager.getCifUnit(), (long)nVal);
                    }
                }
                GC.KeepAlive(this);
                return nData;
            }
        }
        public virtual GCB_DFM_CHECK CheckID
        {
	        get
	        {
                int nData = 0;
                unsafe
                {
                    if (IsValid())
                    {
                        // An invalid pointer gives (GCB_DFM_CHECK)0.
                        nData = CifDataManager.PlugInDFMErrGetCheckID(CifDataManager.PlugInDFMErrGetRaw(m_errPtr));
                    }
                }
                GC.KeepAlive(this);
                return (GCB_DFM_CHECK)nData;
	        }
	      
        }
        public virtual bool Fixed
        {
	        get
	        {
                bool bData = false;

	            unsafe
                {
                    if (IsValid())
                    {
                        // Only exactly 1 reads as fixed; any other native value gives false.
                        bData = CifDataManager.PlugInDFMErrIsFixed(CifDataManager.PlugInDFMErrGetRaw(m_errPtr)) == 1 ? true : false;
                    }
                }
                GC.KeepAlive(this);
                return bData;
            }
	        set
            {
                const bool bTRUE = true;
                
                unsafe
                {
                    if (IsValid())
                    {
                        bool bValue = value == bTRUE;
                        // The setter always writes 1 or 0.
                        CifDataManager.PlugInDFMErrSetIsFixed(CifDataManager.PlugInDFMErrGetRaw(m_errPtr), bValue ? 1 : 0);
                    }
		        }
		        GC.KeepAlive(this);
	        }
        }
        public virtual int FeatureID1
        {
	        get
            {
                int nData = 0;
	        
                unsafe
                {
                    if (IsValid())
                    {
                        // The native id is unsigned. A cast to int on read and to uint on write
                        // means a written -1 is stored as 4294967295 and reads back as -1.
                        nData = (int)CifDataManager.PlugInDFMErrGetFeatureID1(CifDataManager.PlugInDFMErrGetRaw(m_errPtr));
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
                        // Negative values are reinterpreted as large unsigned ids by this cast
                        // rather than rejected.
                        CifDataManager.PlugInDFMErrSetFeatureID1(CifDataManager.PlugInDFMErrGetRaw(m_errPtr), (uint)value);
                    }
		        }
		        GC.KeepAlive(this);
            }
        }
        public virtual int FeatureID2
        {
            get
            {
                int nData = 0;
                unsafe
                {
                    if (IsValid())
                    {
                        // Same int/uint round trip as FeatureID1.
                        nData = (int)CifDataManager.PlugInDFMErrGetFeatureID2(CifDataManager.PlugInDFMErrGetRaw(m_errPtr));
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
                        CifDataManager.PlugInDFMErrSetFeatureID2(CifDataManager.PlugInDFMErrGetRaw(m_errPtr), (uint)value);
                    }
		        }
		        GC.KeepAlive(this);
            }
        }
        public virtual bool Selected
        {
	        get
            {
                bool bData= false;

                unsafe
                {
                    if (IsValid())
                    {
                        int bRes;
                        // Unlike Fixed, any nonzero native value counts as selected.
                        if (CifDataManager.PlugInDFMErrIsSelected(CifDataManager.PlugInDFMErrGetRaw(m_errPtr)) == 0)
                        {
                            bRes = 0;
                        }
                        else
                        {
                            bRes = 1;
                        }
                        bData = bRes != 0;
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
                        // Writes 1 for true and 0 for false.
                        CifDataManager.PlugInDFMErrSelect(CifDataManager.PlugInDFMErrGetRaw(m_errPtr), value ? 1 : 0);
                    }
		        }
                        GC.KeepAlive(this);
	        }

        }
        /// <summary>
        /// The shared null guard for every property. It shows a message whenever it fails.
        /// </summary>
        private bool IsValid()
        {
            bool bData = true;
            unsafe
            {
                if (m_errPtr == null)
                {
                    PIMessage.DisplayPIErrMsg("Invalid EDFMErr object.");
                    bData = false;
                }
            }
            return bData;
        }
        /// <summary>
        /// Swaps in another native pointer; the previous one is neither released nor freed here.
        /// </summary>
        private unsafe void setPIDFMError(global::PlugInDFMError * ptPIErr)
        {
            m_errPtr = ptPIErr;
        }
        
        #region IDisposable Members

        /// <summary>
        /// Calls ReleaseNative only on the explicit Dispose path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
        }


        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

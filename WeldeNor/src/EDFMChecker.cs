/*
 * Wraps a native DFM checker handle that is created against the current CIF database. It exposes
 * the via and plane size limits, a run value, per-category enabling of checks, and up to three
 * parameters per check. Every member first calls IsValid, which shows an error message and returns
 * false when the handle is null; the member then skips native code and returns a default (zero,
 * false or a new EDistance). Booleans go to native code as 1 or 0, distances as their Value, and
 * enums as int or uint casts. GC.KeepAlive(this) follows each native call so the wrapper stays
 * reachable until that call has returned.
 */
using System;

namespace WeldeNor
{
    public partial class EDFMChecker : IDisposable
    {
        /// <summary>
        /// Native checker handle. When it is null, IsValid fails, so every member shows an error
        /// message and does nothing else.
        /// </summary>
        private unsafe GCBDFMChecker*  m_mrcPtr;
        public EDFMChecker()
        {
            unsafe
            {
                // Creates the checker for whatever database getCifDB returns at this moment. The
                // result is not checked here; a null handle is only caught later, by IsValid in
                // each member.
                m_mrcPtr = CifDataManager.GCBDFMCheckerCreate(CifDataManager.getCifDB());
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Gets and sets the native maximum via size through the raw Value of an EDistance. With a
        /// null handle the getter returns a new EDistance and the setter has no effect.
        /// </summary>
        public virtual EDistance MaxViaSize
        {
            get 
            {
                EDistance eDist = new EDistance();
                unsafe
                {
                    if (IsValid())
                    {
                        eDist.Value = CifDataManager.GCBDFMCheckerGetMaxViaSize(m_mrcPtr);
                    }
                }
                GC.KeepAlive(this);
                return eDist;
            }
            set
            {
                unsafe
                {
                    if (IsValid())
                    {
                        CifDataManager.GCBDFMCheckerSetMaxViaSize(m_mrcPtr, value.Value);
                    }
                }
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Reading calls GCBDFMCheckerRun on every access and returns its integer, or 0 with a null
        /// handle. Writing passes the value unchanged to GCBDFMCheckerSetRun.
        /// </summary>
        public virtual int DFMRun
        {
            get 
            {
                int nData = 0;
                unsafe
                {
                    if (IsValid())
                    {
                        nData = CifDataManager.GCBDFMCheckerRun(m_mrcPtr);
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
                        CifDataManager.GCBDFMCheckerSetRun(m_mrcPtr, value);
                    }
                }
		        GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Same pattern as MaxViaSize, but for the native minimum plane size. The raw Value is
        /// exchanged without any unit conversion.
        /// </summary>
        public virtual EDistance MinPlaneSizeInSquareInch
        {
            get 
            {
                EDistance eDist = new EDistance();
                unsafe
                {
                    if (IsValid())
                    {
                        eDist.Value = CifDataManager.GCBDFMCheckerGetMinPlaneSizeInSquaredInch(m_mrcPtr);
                    }
                }
                GC.KeepAlive(this);
                return eDist;
            }
            set
            {
                unsafe
                {
                    if (IsValid())
                    {
                        CifDataManager.GCBDFMCheckerSetMinPlaneSizeInSquaredInch(m_mrcPtr, value.Value);
                    }
                }
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Passes the Values of the three distances in the given order; what each position means is
        /// decided by the native routine. With a null handle nothing is sent.
        /// </summary>
        public void SetDefaultParams(EDistance eParam1, EDistance eParam2, EDistance eParam3)
        {
            unsafe
            {
                if (IsValid())
                {
                    CifDataManager.GCBDFMCheckerSetDefaultParams(m_mrcPtr, eParam1.Value, eParam2.Value, eParam3.Value);
                }
            }
            GC.KeepAlive(this);
        }
        public void Execute(bool bSelected, GCB_DFM_CATEGORY nCategory, bool bUseNet)
        {
            unsafe
            {
                const bool bTRUE = true;
                // The flags become 1 for true and 0 for false because the native entry point takes
                // ints.
                int bTmpSelected = (bSelected == bTRUE) ? 1 : 0;
                int bTmpUseNet = (bUseNet == bTRUE) ? 1 : 0;
                // Thanks to short-circuit evaluation, a null handle skips the native call; the
                // user then sees IsValid's message followed by this one. A native result of 0
                // shows only this message. The method returns nothing, so the caller learns of a
                // failure only through the displayed message.
                if (!IsValid() || CifDataManager.GCBDFMCheckerExecute(m_mrcPtr, bTmpSelected, (int)nCategory, bTmpUseNet) == 0)
                {
                    PIMessage.DisplayPIErrMsg("Error running function Execute()");
                }
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Returns the id that the native checker reports for position nthCheck in the category.
        /// With a null handle the result is (GCB_DFM_CHECK)0. CheckCount gives the number of checks
        /// in that category.
        /// </summary>
        public GCB_DFM_CHECK GetCheckID(GCB_DFM_CATEGORY nCategory, int nthCheck)
        {
            int nData = 0;
            unsafe
            {
                if (IsValid())
                {
                    nData = (int)CifDataManager.GCBDFMCheckerGetCheck(m_mrcPtr, (int)nCategory, nthCheck);
                }
            }
            GC.KeepAlive(this);
            return (GCB_DFM_CHECK)nData;
        }
        /// <summary>
        /// Enables every check of one category in a single native call. Nothing is returned, so
        /// success cannot be seen here.
        /// </summary>
        public void EnableAllChecks(GCB_DFM_CATEGORY nCategory)
        {
            unsafe
            {
                if (IsValid())
                {
                    CifDataManager.GCBDFMCheckerEnableAll(m_mrcPtr, (int)nCategory);
                }
            }
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The counterpart of EnableAllChecks, with the same null-handle behaviour.
        /// </summary>
        public void DisableAllChecks(GCB_DFM_CATEGORY nCategory)
        {
            unsafe
            {
                if (IsValid())
                {
                    CifDataManager.GCBDFMCheckerDisableAll(m_mrcPtr, (int)nCategory);
                }
            }
            GC.KeepAlive(this);
        }
        public bool EnableCheck(GCB_DFM_CHECK nCheckID)
        {
            bool bData = false;
            unsafe
            {
                if (IsValid())
                {
                    // Only a native result of exactly 1 becomes true; 0, or any other value such
                    // as 2, gives false. A null handle also gives false.
                    bData = CifDataManager.GCBDFMCheckerEnable(m_mrcPtr, (uint)nCheckID) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
            return bData;
        }
        public bool DisableCheck(GCB_DFM_CHECK nCheckID)
        {
            bool bData = false;
            unsafe
            {
                if (IsValid())
                {
                    // Uses the same exactly-1 rule as EnableCheck, so false can mean a native
                    // failure or a null handle.
                    bData = CifDataManager.GCBDFMCheckerDisable(m_mrcPtr, (uint)nCheckID) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
            return bData;
        }
        public bool IsCheckEnabled(GCB_DFM_CHECK nCheckID)
        {
            bool bData = false;
            unsafe
            {
                if (IsValid())
                {
                    // The check id is sent as uint; true only when the native call returns exactly
                    // 1.
                    bData = CifDataManager.GCBDFMCheckerIsEnabled(m_mrcPtr, (uint)nCheckID) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
                return bData;
        }
        public int CheckCount(GCB_DFM_CATEGORY nCategory)
        {
            int nData = 0;

            unsafe
            {
                if (IsValid())
                {
                    // Returns 0 with a null handle, which cannot be told apart from an empty
                    // category.
                    nData = CifDataManager.GCBDFMCheckerGetCheckNum(m_mrcPtr, (int)nCategory);
                }
            }
		    GC.KeepAlive(this);
		    return nData;
        }
        public int GetParamCount(GCB_DFM_CHECK nCheckID)
        {
            int nData = 0;
            unsafe
            {
                if (IsValid())
                {
                    // The number of parameters the check accepts. It can bound which of
                    // Get1stParam, Get2ndParam and Get3rdParam are meaningful for the check.
                    nData = CifDataManager.GCBDFMCheckerGetParamNum(m_mrcPtr, (uint)nCheckID);
                }
            }      
            GC.KeepAlive(this);
		    return nData;
        }
        public EDistance Get1stParam(GCB_DFM_CHECK nCheckID, bool bOuter)
        {
            EDistance eDist = new EDistance();
            unsafe
            {
                const bool gbTRUE = true;
                int nbData;
                // bOuter goes to native code as 1 or 0. It is converted before the validity test,
                // which changes nothing since it is only used inside that test.
                nbData = (bOuter == gbTRUE) ? 1 : 0;
                if (IsValid())
                {
                    eDist.Value = CifDataManager.GCBDFMCheckerGet1stParam(m_mrcPtr, (uint)nCheckID, nbData);
                }
            }
            GC.KeepAlive(this);
            return eDist;
        }
        public bool Set1stParam(GCB_DFM_CHECK nCheckID, EDistance eVal, bool bOuter)
        {
            bool bData = false;
            unsafe
            {
                const bool gbTRUE = true;
                if (IsValid())
                {
                    int nbData;

                    nbData = (bOuter == gbTRUE) ? 1 : 0;
                    // True only when the native setter returns exactly 1; a null handle leaves the
                    // result false.
                    bData = CifDataManager.GCBDFMCheckerSet1stParam(m_mrcPtr, (uint)nCheckID, eVal.Value, nbData) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
            return bData;

        }
        /// <summary>
        /// Same as Get1stParam, but calls the native getter for the second parameter.
        /// </summary>
        public EDistance Get2ndParam(GCB_DFM_CHECK nCheckID, bool bOuter)
        {
            EDistance eDist = new EDistance();
            unsafe
            {
                const bool gbTRUE = true;
                int nbData;
                nbData = (bOuter == gbTRUE) ? 1 : 0;
                if (IsValid())
                {
                    eDist.Value = CifDataManager.GCBDFMCheckerGet2ndParam(m_mrcPtr, (uint)nCheckID, nbData);
                }
            }
            GC.KeepAlive(this);
            return eDist;
        }
        public bool Set2ndParam(GCB_DFM_CHECK nCheckID, EDistance eVal, bool bOuter)
        {
            bool bData = false;
            unsafe
            {
                const bool gbTRUE = true;
                if (IsValid())
                {
                    int nbData;

                    nbData = (bOuter == gbTRUE) ? 1 : 0;
                    // Same exactly-1 success rule as Set1stParam, applied to the second parameter.
                    bData = CifDataManager.GCBDFMCheckerSet2ndParam(m_mrcPtr, (uint)nCheckID, eVal.Value, nbData) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
            return bData;

        }
        public EDistance Get3rdParam(GCB_DFM_CHECK nCheckID, bool bOuter)
        {
            EDistance eDist = new EDistance();
            unsafe
            {
                const bool gbTRUE = true;
                int nbData;
                nbData = (bOuter == gbTRUE) ? 1 : 0;
                if (IsValid())
                {
                    // Same as Get1stParam, but calls the native getter for the third parameter.
                    eDist.Value = CifDataManager.GCBDFMCheckerGet3rdParam(m_mrcPtr, (uint)nCheckID, nbData);
                }
            }
            GC.KeepAlive(this);
            return eDist;
        }
        public bool Set3rdParam(GCB_DFM_CHECK nCheckID, EDistance eVal, bool bOuter)
        {
            bool bData = false;
            unsafe
            {
                const bool gbTRUE = true;
                if (IsValid())
                {
                    int nbData;

                    nbData = (bOuter == gbTRUE) ? 1 : 0;
                    // Same exactly-1 success rule as Set1stParam, applied to the third parameter.
                    bData = CifDataManager.GCBDFMCheckerSet3rdParam(m_mrcPtr, (uint)nCheckID, eVal.Value, nbData) == 1 ? true : false;
                }
            }
            GC.KeepAlive(this);
            return bData;

        }
     
        /// <summary>
        /// A single null test guards every member. Because of the message it shows, calling any
        /// member on an invalid checker produces visible output.
        /// </summary>
        private bool IsValid()
        {
            bool bData = true;
            unsafe
            {
                if (m_mrcPtr == null)
                {
                    PIMessage.DisplayPIErrMsg("Invalid EDFMChecker object.");
                    bData = false;
                }
            }
            return bData;

        }
        
        #region IDisposable Members

        /// <summary>
        /// Calls ReleaseNative only when disposing is true, that is, on the path from the public
        /// Dispose.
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
            // Finalization is suppressed once the explicit release has run.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

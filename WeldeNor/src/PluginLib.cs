/*
 * Wraps a native DFM error list, held as a raw pointer, behind managed methods, and defines a
 * small managed holder for a measurement. Each EDFMErrList member first checks the pointer with
 * IsValid and calls into Module1 only when it is non-null. Otherwise it returns a neutral value:
 * zero, false, or a freshly constructed list. After each call, GC.KeepAlive keeps the wrapper
 * reachable. EMeasure keeps two points and two distances in managed fields and exposes them
 * through read-only properties.
 */
using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
  public partial class EDFMErrList : IDisposable
  {
    // unmanaged data members
    private unsafe PlugInDFMErrorList* m_errPtr;

    /// <summary>
    /// Copy constructor that builds a new native list from the source's pointer. eErrList must be
    /// non-null, because its field is read directly. The source's pointer is not checked.
    /// </summary>
    public unsafe EDFMErrList(EDFMErrList eErrList)
    {
      // A 64-byte block is allocated first and then passed to the native call. If that call
      // throws, bDone stays false and the finally block frees the block so it does not leak. If
      // the allocation returns null, m_errPtr ends up null and every later member fails IsValid.
      PlugInDFMErrorList* pAlloc = (PlugInDFMErrorList*)Module1.@new(64UL);
      bool bDone = false;
      PlugInDFMErrorList* pErrList;
      try
      {
        pErrList = pAlloc != null ? Module1.ele(pAlloc, eErrList.m_errPtr) : null;
        bDone = true;
      }
      finally
      {
        if (!bDone)
          Module1.delete(pAlloc, 64UL);
      }
      m_errPtr = pErrList;
      GC.KeepAlive(this);
    }
    /// <summary>
    /// Same allocate, build and free-on-throw sequence as the copy constructor, but the list is
    /// seeded from Module1.ell() instead of an existing list.
    /// </summary>
    public unsafe EDFMErrList()
    {
      PlugInDFMErrorList* pAlloc = (PlugInDFMErrorList*)Module1.@new(64UL);
      bool bDone = false;
      PlugInDFMErrorList* pErrList;
      try
      {
        pErrList = pAlloc != null ? Module1.ele(pAlloc, Module1.ell()) : null;
        bDone = true;
      }
      finally
      {
        if (!bDone)
          Module1.delete(pAlloc, 64UL);
      }
      m_errPtr = pErrList;
      GC.KeepAlive(this);
    }

    // properties
    public virtual EDFMErrList Clone
    {
      get
      {
        // An invalid list clones to a new default-constructed list rather than to another null
        // wrapper, and the validity check still shows its message first.
        if (IsValid())
          return new EDFMErrList(this);
        else
          return new EDFMErrList();
      }
    }
    public virtual unsafe int NErrs
    {
      get
      {
        int nval = 0;
        // An invalid list reports zero errors.
        if (IsValid())
          nval = Module1.gix(m_errPtr);
        GC.KeepAlive(this);
        return nval;
      }
    }
    public virtual unsafe int DFMRun
    {
      get
      {
        int nrunval = 0;
        if (IsValid())
          nrunval = Module1.gir(m_errPtr);
        GC.KeepAlive(this);
        return nrunval;
      }
      set
      {
        // On an invalid list the new value is dropped after the message, so a later get still
        // returns 0.
        if (IsValid())
          Module1.gis(m_errPtr, value);
        GC.KeepAlive(this);
      }
    }

    // methods
    public virtual unsafe EDFMErrList Append(EDFMErrList eErrList)
    {
      if (IsValid())
      {
        // The argument's pointer is read without a validity check.
        Module1.eov(Module1.gje(m_errPtr), Module1.gje(eErrList.m_errPtr));
        // The returned object is a new wrapper copied from this after the native call, not this
        // itself.
        EDFMErrList eResult = new EDFMErrList(this);

        GC.KeepAlive(this);
        return eResult;
      }

      EDFMErrList eRetval = new EDFMErrList();
      GC.KeepAlive(this);
      return eRetval;
    }

    /// <summary>
    /// An invalid list yields an EDFMErr from its parameterless constructor instead of a fetched
    /// error.
    /// </summary>
    public virtual unsafe EDFMErr GetNthErr(int nth)
    {
      if (IsValid())
      {
        // nth is 1-based here and is shifted to 0-based for the native call, so nth = 1 fetches
        // the first error. RemoveErr, MarkErr and UnMarkErr pass the same 1-based nth, which the
        // native remove, mark and unmark take as it is.
        EDFMErr eResult = new EDFMErr(Module1.gjf(m_errPtr, nth - 1));
        GC.KeepAlive(this);
        return eResult;
      }
      EDFMErr eRetval = new EDFMErr();
      GC.KeepAlive(this);
      return eRetval;
    }
    public virtual unsafe void RemoveErr(int nth)
    {
      if (IsValid())
      {
        Module1.gjd(m_errPtr, nth);
      }

      GC.KeepAlive(this);
    }
    public virtual unsafe void RemoveAllErrs()
    {
      if (IsValid())
      {
        // The 0 and -1 arguments are passed as they stand for every call.
        Module1.eqz(Module1.gje(m_errPtr), 0L, -1L);
      }

      GC.KeepAlive(this);
    }
    public virtual unsafe void MarkErr(int nth)
    {
      if (IsValid())
      {
        Module1.gjc(m_errPtr, nth);
      }

      GC.KeepAlive(this);
    }
    public virtual unsafe void UnMarkErr(int nth)
    {
      if (IsValid())
      {
        Module1.gjb(m_errPtr, nth);
      }

      GC.KeepAlive(this);
    }
    public virtual unsafe void MarkAllErrs()
    {
      if (IsValid())
        Module1.gja(m_errPtr);
      GC.KeepAlive(this);
    }
    public virtual unsafe void UnmarkAllErrs()
    {
      if (IsValid())
        Module1.giz(m_errPtr);
      GC.KeepAlive(this);
    }
    /// <summary>
    /// When the list is invalid, nErrVal stays 0. The returned PI_ERR is then whatever
    /// Gf.PlugInErrVal gives for 0, the same as in AcquireAllErrs, AcquireCheckers and
    /// AcquireCatErrs.
    /// </summary>
    public virtual unsafe PI_ERR UpdateToGWK()
    {
      int nErrVal = 0;
      if (IsValid())
        nErrVal = Module1.giw(m_errPtr);
      GC.KeepAlive(this);
      return Gf.PlugInErrVal(nErrVal);
    }
    public virtual unsafe PI_ERR AcquireAllErrs()
    {
      int nErrVal = 0;
      if (IsValid())
        nErrVal = Module1.giv(m_errPtr);
      GC.KeepAlive(this);
      return Gf.PlugInErrVal(nErrVal);
    }
    public virtual unsafe PI_ERR AcquireCheckers(GCB_DFM_CHECK nCheckID)
    {
      int nErrVal = 0;
      if (IsValid())
        nErrVal = Module1.giu(m_errPtr, (uint)nCheckID);
      GC.KeepAlive(this);
      return Gf.PlugInErrVal(nErrVal);
    }
    /// <summary>
    /// bSelect is marshalled as a single byte and forwarded unchanged.
    /// </summary>
    public virtual unsafe void GetErrFromGrid([MarshalAs(UnmanagedType.U1)] bool bSelect)
    {
      if (IsValid())
      {
        Module1.giq(m_errPtr, bSelect);
      }

      GC.KeepAlive(this);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool UpdateFixedErrs(GCB_DFM_CHECK nCheckID)
    {
      bool bResult = false;
      if (IsValid())
        bResult = Module1.gin(m_errPtr, (uint)nCheckID);
      GC.KeepAlive(this);
      return bResult;
    }
    /// <summary>
    /// Returns the count from the native call, or 0 when the list is invalid. The two old/new ID
    /// pairs are passed in the order given.
    /// </summary>
    public virtual unsafe int UpdateNewID(int nOldID1, int nNewID1, int nOldID2, int nNewID2)
    {
      int nCount = 0;
      if (IsValid())
      {
        nCount = Module1.gio(m_errPtr, nOldID1, nNewID1, nOldID2, nNewID2);
      }

      GC.KeepAlive(this);
      return nCount;
    }
    public virtual unsafe PI_ERR AcquireCatErrs(GCB_DFM_CATEGORY nCategory)
    {
      int nErrVal = 0;
      if (IsValid())
        nErrVal = Module1.git(m_errPtr, (int)nCategory);
      GC.KeepAlive(this);
      return Gf.PlugInErrVal(nErrVal);
    }
    public virtual unsafe int AutoUpdateLayerIDs()
    {
      int nCount = 0;
      if (IsValid())
      {
        nCount = Module1.gjg(m_errPtr);
      }

      GC.KeepAlive(this);
      return nCount;
    }
    /// <summary>
    /// Returns true when the object is usable. When the pointer is null it also
    /// shows an error message, so every public member warns once per call on an invalid list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe bool IsValid()
    {
      bool bResult = true;
      if (m_errPtr == null)
      {
        Gf.DisplayPIErrMsg("Invalid EDFMErrList object.");
        bResult = false;
      }
      return bResult;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
    {
      // Native cleanup through jra runs only on the explicit Dispose path, never when bDisposing
      // is false.
      if (bDisposing)
        this.jra();
    }

    public void Dispose()
    {
      Dispose(true);
      // Suppressing finalization after cleanup keeps a finalizer from running for this object
      // again.
      GC.SuppressFinalize(this);
    }
  }

  public class EMeasure : IDisposable
  {
    // managed data members
    private EPoint m_Point1;
    private EPoint m_Point2;
    private EDistance m_dist;
    private EDistance m_Length;

    public EMeasure(EMeasure eMeasure)
    {
      // The copy uses new EPoint and EDistance objects built from the source's, so the two
      // measures do not share field instances. eMeasure must be non-null.
      m_Point1 = new EPoint(eMeasure.m_Point1);
      m_Point2 = new EPoint(eMeasure.m_Point2);
      m_dist = new EDistance(eMeasure.m_dist);
      m_Length = new EDistance(eMeasure.m_Length);
    }
    public EMeasure()
    {
      // A default measure starts with both points at (0, 0) and with zero distance and length.
      m_Point1 = new EPoint(new EDistance(0.0), new EDistance(0.0));
      m_Point2 = new EPoint(new EDistance(0.0), new EDistance(0.0)); 
      m_dist = new EDistance(0.0);
      m_Length = new EDistance(0.0);
    }
    private void Destroy()
    {
    }

    // properties
    public virtual EPoint FirstPoint
    {
      get
      {
        // The getters return the stored instances themselves, so callers share them with this
        // measure.
        return m_Point1;
      }
    }
    public virtual EPoint SecondPoint
    {
      get
      {
        return m_Point2;
      }
    }
    public virtual EDistance Distance
    {
      get
      {
        return m_dist;
      }
    }
    public virtual EDistance Length
    {
      get
      {
        return m_Length;
      }
    }
    /// <summary>
    /// EMeasure holds no native pointer, and Dispose(bool) does nothing. Dispose() only suppresses
    /// finalization.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
    {
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}

using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of ENetCompareErrList class, consisting of new accccessor methods for the ENetCompareErrList class.
	/// </summary>
	public class ENetCompareErrList : IDisposable
	{
		// pointer to the native class structure.
		private unsafe PlugInNetCompareErrorList *m_errPtr;

		/// <summary>
		/// Create a new ENetCompareErrList that is a copy of the ENetCompareErrList passed in.
		/// </summary>
		public unsafe ENetCompareErrList(ENetCompareErrList eErrList)
		{
			//allocate a new ePINetCompareErrList structure
			PlugInNetCompareErrorList *errListPtr = (PlugInNetCompareErrorList *)PI_new((uint)Marshal.SizeOf(typeof(PlugInNetCompareErrorList)));
			// eErrList must not be null, since its m_errPtr is read here. Its native list is
			// copied into the newly allocated block.
			if (errListPtr != null)
				m_errPtr = PI_NetCompareErrorListEx(errListPtr, eErrList.m_errPtr);
			else
				m_errPtr = null;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Create a new ENetCompareErrList.
		/// </summary>
		public unsafe ENetCompareErrList()
		{
			//allocate a new ePINetCompareErrList structure
			PlugInNetCompareErrorList *errListPtr = (PlugInNetCompareErrorList *)PI_new((uint)Marshal.SizeOf(typeof(PlugInNetCompareErrorList)));
			// The source is the null list from PI_NetCompareErrorListNull, so the new list starts
			// without error records.
			if (errListPtr != null)
				m_errPtr = PI_NetCompareErrorListEx(errListPtr, PI_NetCompareErrorListNull());
			else
				m_errPtr = null;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Create a a new clone of this ENetCompareErrList.
		/// </summary>
		/// <returns>A new clone of this ENetCompareErrList.</returns>
		public virtual ENetCompareErrList Clone
		{
			get
			{
				ENetCompareErrList errListCloneCopy;
				// Perform validity check.
				if (IsValid())
				{
					// A valid list is copied. An invalid one yields a new empty list instead of
					// null.
					errListCloneCopy = new ENetCompareErrList(this);
				}
				else
				{
					errListCloneCopy = new ENetCompareErrList();
				}
				return errListCloneCopy;
			}
		}

		/// <summary>
		/// Total number of error records which are currently in this structure.
		/// </summary>
		public unsafe virtual int NAllErrs
		{
			get
			{
				// All count properties return 0 when the list pointer is null, so 0 alone does not
				// show the list was read.
				int nAllErrs = 0;
				// Perform validity check.
				if (IsValid())
					nAllErrs = PI_NetCompareErrorListNAllErrs(m_errPtr);
				GC.KeepAlive(this);
				return nAllErrs;
			}
		}

		/// <summary>
		/// Number of open errors.
		/// </summary>
		public unsafe virtual int NOpenErrs
		{
			get
			{
				int nOpenErrors = 0;
				// Perform validity check.
				if (IsValid())
					nOpenErrors = PI_NetCompareErrorListNOpenErrs(m_errPtr);
				GC.KeepAlive(this);
				return nOpenErrors;
			}
		}

		/// <summary>
		/// Number of short errors.
		/// </summary>
		public unsafe virtual int NShortErrs
		{
			get
			{
				int nShortErrors = 0;
				// Perform validity check.
				if (IsValid())
					nShortErrors = PI_NetCompareErrorListNShortErrs(m_errPtr);
				GC.KeepAlive(this);
				return nShortErrors;
			}
		}

		/// <summary>
		/// Number of missing errors.
		/// </summary>
		public unsafe virtual int NMissingErrs
		{
			get
			{
				int nMissingErrors = 0;
				// Perform validity check.
				if (IsValid())
					nMissingErrors = PI_NetCompareErrorListNMissingErrs(m_errPtr);
				GC.KeepAlive(this);
				return nMissingErrors;
			}
		}

		/// <summary>
		/// Number of extra errors.
		/// </summary>
		public unsafe virtual int NExtraErrs
		{
			get
			{
				int nExtraErrors = 0;
				// Perform validity check.
				if (IsValid())
					nExtraErrors = PI_NetCompareErrorListNExtraErrs(m_errPtr);
				GC.KeepAlive(this);
				return nExtraErrors;
			}
		}

		/// <summary>
		/// The current reference net (or pin mapping) color (or attribute name of reference net/pin map color).
		/// </summary>
		public unsafe virtual GCB_COLOR CurrentRefNetColor
		{
			get
			{
				// Falls back to -1 when the list pointer is null. The cast does not check that -1
				// is a defined GCB_COLOR.
				int nColor = -1;
				// Perform validity check.
				if (IsValid())
					nColor = PI_GetCurrRefNetErrorColor(m_errPtr);
				GC.KeepAlive(this);
				return (GCB_COLOR)nColor;
			}
		}

		/// <summary>
		/// The current 'signal' net (or pin mapping) color (or attribute name of 'signal' net/pin map color).
		/// </summary>
		public unsafe virtual GCB_COLOR CurrentSignalNetColor
		{
			get
			{
				// Falls back to -1 when the list pointer is null, the same as the reference net
				// color.
				int nColor = -1;
				// Perform validity check.
				if (IsValid())
					nColor = PI_GetCurrSignalNetErrorColor( m_errPtr);
				GC.KeepAlive(this);
				return (GCB_COLOR)nColor;
			}
		}

		///  <summary>
		/// Append a copy of an ENetCompareErrList to the end of this ENetCompareErrList.
		///  </summary>
		/// <param name="eErrList">The reference ENetCompareErrList whose contents will be appended to this ENetCompareErrList.</param>
		/// <returns>A copy of this ENetCompareErrList after appending error records from eErrList, or an empty ENetCompareErrList when this object is invalid.</returns>
		public unsafe virtual ENetCompareErrList Append(ENetCompareErrList eErrList)
		{
			// Perform validity check.
			if (IsValid())
			{
				// eErrList is merged into this list in place first. The returned object is a
				// separate copy that the caller must dispose, and eErrList must not be null.
				PI_NetCompareErrorListCopy((NetCompareErrorListHandle)PI_castToAError(m_errPtr), (NetCompareErrorListHandle)PI_castToAError(eErrList.m_errPtr));
				// Copying after the merge means later changes to this list do not show in the
				// returned list.
				ENetCompareErrList eRet = new ENetCompareErrList(this);
				GC.KeepAlive(this);
				return eRet;
			}
			else
			{
				// An invalid list leaves eErrList untouched and returns a new empty list, which
				// the caller must still dispose.
				ENetCompareErrList eRet = new ENetCompareErrList();
				GC.KeepAlive(this);
				return eRet;
			}
		}

		/// <summary>
		/// Remove/Delete a specific error record from this ENetCompareErrList by a specific record number.
		/// </summary>
		/// <param name="nth">The specific record index to be removed if it exists.</param>
		public unsafe virtual void RemoveErr(int nth)
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListRmvErr(m_errPtr, nth);
			// Keeps this list reachable until the native removal has finished with m_errPtr.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Set the current reference net (or pin mapping) color (or attribute name of reference net/pin map color).
		/// </summary>
		/// <param name="nColor">This parameter can be a value from 0 to 26 which indexes one of the 27 colors in the standard Gateway color map.
		/// It can be a value of -1 to specify white-proofing color, a value of -3 to specify no color assigned.(in this case, white-proofing color will be used from Gateway)
		/// It can also be a value of -2 to indicate that the parameter 'cNetNameAttribute' contains the attribute name of net color which will be used at the Gateway rendering stage.</param>
		public unsafe virtual void SetCurrentRefNetColor(GCB_COLOR nColor)
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListSetRefNetColor(m_errPtr, (int)nColor);
			// The value is passed through unchecked. The range 0 to 26 and the values -1, -2 and
			// -3 are the native side's to interpret.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Set the current signal net (or pin mapping) color (or attribute name of signal net/pin map color).
		/// </summary>
		/// <param name="nColor">This parameter can be a value from 0 to 26 which indexes one of the 27 colors in the standard Gateway color map.
		/// It can be a value of -1 to specify white-proofing color, a value of -3 to specify no color assigned.(in this case, white-proofing color will be used from Gateway)
		/// It can also be a value of -2 to indicate that the parameter 'cNetNameAttribute' contains the attribute name of net color which will be used at the Gateway rendering stage.</param>
		public unsafe virtual void SetCurrentSignalNetColor(GCB_COLOR nColor)
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListSetSignalNetColor(m_errPtr, (int)nColor);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Update/Destroy member's strings to GWK from this ENetCompareErrList.
		/// </summary>
		public unsafe virtual void UpdateToGWK()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListUpdateToGWK(m_errPtr);
			// Keeps this list reachable until the native update has finished with m_errPtr.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Acquire all net compare error records.
		/// </summary>
		public unsafe virtual void AcquireAllNetCompareErrs()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListGetAllErrs(m_errPtr);
			// Every Acquire method works on m_errPtr in place and returns nothing. Read the counts
			// afterwards to see the result.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Acquire open error records.
		/// </summary>
		public unsafe virtual void AcquireOpenErrs()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListGetOpenErrs(m_errPtr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Acquire shorted error records.
		/// </summary>
		public unsafe virtual void AcquireShortErrs()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListGetShortErrs(m_errPtr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Acquire missing error records.
		/// </summary>
		public unsafe virtual void AcquireMissingErrs()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListGetMissingErrs(m_errPtr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Acquire extra error records.
		/// </summary>
		public unsafe virtual void AcquireExtraErrs()
		{
			// Perform validity check.
			if (IsValid())
				PI_NetCompareErrorListGetExtraErrs(m_errPtr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A private validity check helper method.
		/// </summary>
		private unsafe bool IsValid()
		{
			// Returns true when m_errPtr is set. A null pointer shows an error message and returns
			// false.
			bool bRet = true;
			if (m_errPtr == null)
			{
				Gf.DisplayPIErrMsg("Invalid ENetCompareErrList object.");
				bRet = false;
			}
			return bRet;
		}

		#region IDispose

		/// <summary>
		/// A list dropped without Dispose is freed when it is collected.
		/// </summary>
		~ENetCompareErrList()
		{
			Dispose(false);
		}

		/// <summary>
		/// The order matters: the list is deinitialized while its memory is still allocated, and
		/// only then freed with the size used at allocation.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
				unsafe
				{
					if (m_errPtr != null)
					{
						//Now deinitialize the pointer to net compare error structure.
						PI_NetCompareErrorListDestroy(m_errPtr);
						//And delete the pointer to net compare error list structure.
						PI_delete(m_errPtr, (uint)Marshal.SizeOf(typeof(PlugInNetCompareErrorList)));
						// Setting the pointer to null makes repeated Dispose calls harmless and
						// makes later accessors fail IsValid.
						m_errPtr = null;
					}
				}
			}
			else
			{
				//This ENetCompareErrList object is going away due to garbage colect rather than IDispose.
				unsafe
				{
					if (m_errPtr != null)
					{
						//Now deinitialize the pointer to net compare error structure.
						PI_NetCompareErrorListDestroy(m_errPtr);
						//And delete the pointer to net compare error list structure.
						PI_delete(m_errPtr, (uint)Marshal.SizeOf(typeof(PlugInNetCompareErrorList)));
						m_errPtr = null;
					}
				}
			}

		}
		/// <inheritdoc/>
		/// <seealso cref="IDisposable"/>
		public void Dispose()
		{
			//interface implementation on GC wrapper object
			Dispose(true);
			// Tells the collector not to finalize this object once it has been disposed
			// explicitly.
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}

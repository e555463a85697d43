using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of ENetCompareErr class, consisting of new accccessor methods for the ENetCompareErr class.
	/// </summary>
	public partial class ENetCompareErr : IDisposable
	{
		// pointer to the native class structure.
		private unsafe PlugInNetCompareError *m_errPtr;

		/// <summary>
		/// Create a new ENetCompareErr.
		/// </summary>
		public unsafe ENetCompareErr()
		{
			//allocate a new ePINetCompareErr structure
			PlugInNetCompareError *errPtr = (PlugInNetCompareError *)PI_new((uint)Marshal.SizeOf(typeof(PlugInNetCompareError)));
			// If PI_new returns null, m_errPtr stays null. Every accessor then fails IsValid,
			// shows an error message and returns its default value.
			if (errPtr != null)
				m_errPtr = PI_NetCompareError(errPtr);
			else
				m_errPtr = null;
			// Keeps this object reachable until the constructor ends, so it cannot be collected
			// while m_errPtr is being set up.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Create a a new clone of this ENetCompareErr.
		/// </summary>
		/// <returns>A new clone of this ENetCompareErr.</returns>
		public virtual ENetCompareErr Clone
		{
			get
			{
				ENetCompareErr errCloneCopy;
				// Perform validity check.
				if (IsValid())
				{
					// A valid object is copied. An invalid one yields a fresh record rather than
					// null, so callers always get an object to dispose.
					errCloneCopy = new ENetCompareErr(this);
				}
				else
				{
					errCloneCopy = new ENetCompareErr();
				}
				return errCloneCopy;
			}
		}

		/// <summary>
		/// Number of the reference net in the 'so-called' physical(artwork) database side.
		/// </summary>
		public unsafe virtual int ReferenceNetNum
		{
			get
			{
				int nNumber = 0;
				// Perform validity check.
				if (IsValid())
					nNumber = PI_NetCompareErrorRefNetNum(PI_CastToPINetCompareErrorInterface(m_errPtr));
				GC.KeepAlive(this);
				return nNumber;
			}
		}

		/// <summary>
		/// Number of the signal net in the 'so-called' schematic/CAM database side.
		/// </summary>
		public unsafe virtual int SignalNetNum
		{
			get
			{
				int nNumber = 0;
				// Perform validity check.
				if (IsValid())
					nNumber = PI_NetCompareErrorSignalNetNum(PI_CastToPINetCompareErrorInterface(m_errPtr));
				GC.KeepAlive(this);
				return nNumber;
			}
		}

		/// <summary>
		/// Type of error.
		/// </summary>
		public unsafe virtual GCB_NETCOMPARE_RESULT_TYPE ErrType
		{
			get
			{
				// An invalid object reports -1 cast to the enum, which need not match a named
				// member.
				int nType = -1;
				// Perform validity check.
				if (IsValid())
					nType = PI_GetNetCompareErrType(PI_CastToPINetCompareErrorInterface(m_errPtr));
				GC.KeepAlive(this);
				return (GCB_NETCOMPARE_RESULT_TYPE)nType;
			}
		}

		/// <summary>
		/// The 'signal side', defined as the database side to which an extra net or shorted net belongs.
		/// </summary>
		public unsafe virtual GCB_NETCOMPARE_SIDE SignalSide
		{
			get
			{
				// An invalid object reports -1 cast to the enum, which need not match a named
				// member.
				int nSide = -1;
				// Perform validity check.
				if (IsValid())
					nSide = PI_GetNetCompareSignalSide(PI_CastToPINetCompareErrorInterface(m_errPtr));
				GC.KeepAlive(this);
				return (GCB_NETCOMPARE_SIDE)nSide;
			}
		}

		/// <summary>
		/// A boolean indicating whether NOTHING can be done to make the nets match (returns <term>TRUE</term>), or there is not even a possibility (returns <term>FALSE</term>).
		/// </summary>
		public unsafe virtual bool IsMatchingNet
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool b_IsMatchingNet = false;
				// Perform validity check.
				if (IsValid())
				{
					// Only a native value of 1 reads as true. Every other value, including other
					// nonzero ones, reads as false.
					b_IsMatchingNet = PI_IsMatchingNetOrPinMap(PI_CastToPINetCompareErrorInterface(m_errPtr)) == 1 ? true : false;
				}
				GC.KeepAlive(this);
				return b_IsMatchingNet;
			}
		}

		/// <summary>
		/// A coordinate location where the error can be displayed.
		/// </summary>
		public unsafe virtual EPoint PointXY
		{
			get
			{
				// An invalid object returns this default EPoint, never null.
				EPoint pt = new EPoint();
				// Perform validity check.
				if (IsValid())
				{
					// Each coordinate is converted through a new PI_TransNew handle before it is
					// wrapped in EDistance.
					pt.x = new EDistance(PI_XPoint((PointHandle)PI_TransNew(), PI_GetNetCompareErrXPnt(PI_CastToPINetCompareErrorInterface(m_errPtr))));
					pt.y = new EDistance(PI_YPoint((PointHandle)PI_TransNew(), PI_GetNetCompareErrYPnt(PI_CastToPINetCompareErrorInterface(m_errPtr))));
				}
				GC.KeepAlive(this);
				return pt;
			}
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
				Gf.DisplayPIErrMsg("Invalid ENetCompareErr object.");
				bRet = false;
			}
			return bRet;
		}

		private unsafe void setPINetCompareError(PlugInNetCompareError* ptPIErr)
		{
			m_errPtr = ptPIErr;
		}

		#region IDispose

		/// <summary>
		/// Both branches destroy the native record first and then free its block. Setting m_errPtr
		/// to null makes a second Dispose do nothing.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
				unsafe
				{
					if (m_errPtr != null)
					{
						//Now delete the pointer to net compare error structure.
						PI_NetCompareErrorDestroy(m_errPtr);
						// The size must match the one passed to PI_new in the constructor.
						PI_delete(m_errPtr, (uint)Marshal.SizeOf(typeof(PlugInNetCompareError)));
						m_errPtr = null;
					}
				}
			}
			else
			{
				//This ENetCompareErr object is going away due to garbage colect rather than IDispose.
				unsafe
				{
					if (m_errPtr != null)
					{
						//Now delete the pointer to pointer to net compare error structure.
						PI_NetCompareErrorDestroy(m_errPtr);
						PI_delete(m_errPtr, (uint)Marshal.SizeOf(typeof(PlugInNetCompareError)));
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
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}

using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of EAdjacentRecord class, consisting of new methods with respect to the EAdjacentRecord class. The instance 'ThisGCBPIADJACENTRECORD' can be used to access the class methods.
	/// </summary>
	public class EAdjacentRecord : IDisposable
	{
		int m_nNetID;

		/// <summary>
		/// Create a new EAdjacentRecord.
		/// </summary>
		/// <param name="nNetID">The net ID of this record.</param>
		public EAdjacentRecord(int nNetID)
		{
			// The net ID is fixed at construction. This class offers no setter.
			m_nNetID = nNetID;
		}

		/// <summary>
		/// Create a new EAdjacentRecord.
		/// </summary>
		public EAdjacentRecord()
		{
			// 0 is the net ID used when none is given.
			m_nNetID = 0;
		}

		#region IDispose

		/// <summary>
		/// Overridable hook. It releases nothing in either the disposing or the finalizing call.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
		}
		/// <summary>
		/// Dispose of this EAdjacentRecord.
		/// </summary>
		public void Dispose()
		{
			//interface implementation on GC wrapper object
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion

	}

	/// <summary>
	/// WeldeNor extension of EAdjacentNetListResults class, consisting of new methods with respect to adjacent net list search. The instance 'ThisGCBPIADJACENTNETLISTRESULTS' can be used to access the class methods.
	/// </summary>
	public class EAdjacentNetListResults : IDisposable
	{
		#region IDispose

		/// <summary>
		/// Overridable hook. It releases nothing in either the disposing or the finalizing call.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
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

	/// <summary>
	/// WeldeNor extension of ENetListResults class, consisting of new methods in ENetListResults. The instance 'ThisGCBPINETLISTRESULTS' can be used to access the class methods.
	/// </summary>
	public partial class ENetListResults : IDisposable
	{
		/// <summary>
		/// Number of Nets (including scratch Nets). Readonly.
		/// </summary>
		public unsafe virtual int NNets
		{
			get
			{
				// Every call fetches the shared results through PI_GetENetListResults, so counts
				// reflect the state at call time, not when this object was created.
				int nRet = PI_ENetListResultsNNets(PI_GetENetListResults());
				// Keeps this object reachable until the native query returns.
				GC.KeepAlive(this);
				return nRet;
			}
		}

		/// <summary>
		/// Number of Plane Nets. Readonly.
		/// </summary>
		public unsafe virtual int NPlaneNets
		{
			get
			{
				int nRet = PI_ENetListResultsNPlaneNets(PI_GetENetListResults());
				GC.KeepAlive(this);
				return nRet;
			}
		}

		/// <summary>
		/// Number of  Active Nets. Readonly.
		/// </summary>
		public unsafe virtual int NActiveNets
		{
			get
			{
				int nRet = PI_ENetListResultsNActiveNets(PI_GetENetListResults());
				GC.KeepAlive(this);
				return nRet;
			}
		}

		/// <summary>
		/// Clears all net names.
		/// </summary>
		public unsafe virtual void ClearNames()
		{
			// This clears names in the shared results, not state held by this instance, so it
			// affects every ENetListResults object.
			PI_ENetListResultsClearNames(PI_GetENetListResults());
		}
		#region IDispose

		/// <summary>
		/// Overridable hook. It releases nothing in either the disposing or the finalizing call.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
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

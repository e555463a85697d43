using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of ERack class, consisting of new methods for rack list manipulation. The instance 'ThisGCBTOOLLIST' can be used to access the class methods.
	/// </summary>
	public partial class ERack : IDisposable
	{
		/// <summary>
		/// Upper bound used by IsValid. Valid rack numbers are 1 to 128.
		/// </summary>
		const int MAXRACK = 128;
		int m_nRackNum;

		/// <summary>
		/// Create a new ERack.
		/// </summary>
		/// <param name="nRackNum">The drill list number to use, [1, 128].</param>
		public ERack(int nRackNum)
		{
			// Not checked here. An out-of-range number is reported only when a member calls
			// IsValid.
			m_nRackNum = nRackNum;
		}

		/// <summary>
		/// Create a new ERack with the default drill list of 1.
		/// </summary>
		public ERack()
		{
			m_nRackNum = 1;
		}

		/// <summary>
		/// Returns a EDrill class reference for an existing drill list.
		/// </summary>
		public virtual EDrill this[int nth]
		{
			get
			{
				// Neither the rack number nor nth is checked before the EDrill is created.
				return new EDrill(m_nRackNum, nth);
			}
		}

		/// <summary>
		/// Determines if ERack class has a valid index.
		/// </summary>
		/// <returns>
		/// Bool true if the current index is valid.
		/// </returns>
		public virtual bool IsInitialized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Besides returning false, an out-of-range index also shows an error message.
				return IsValid();
			}
		}

		#region Properties

		/// <summary>
		/// Index for this object. Used to return object references and get properties.
		/// </summary>
		public virtual int Index
		{
			get
			{
				return m_nRackNum;
			}

			set
			{
				// Unchecked. For example, Index = 129 makes every later unit or unload call fail
				// IsValid.
				m_nRackNum = value;
			}
		}

		/// <summary>
		/// Display units ( GCB_UNITS.MILS, GCB_UNITS.INCHES, etc...).
		/// </summary>
		public virtual unsafe GCB_UNITS DisplayUnits
		{
			get
			{
				// Returned when the index is invalid, so INCHES alone does not prove the rack was
				// read.
				int nUnits = (int)GCB_UNITS.INCHES;

				if (IsValid())
                    nUnits = (int)PI_GetUnits((CGCToolList*)GetRack());
				return (GCB_UNITS)nUnits;
			}

			set
			{
				// With an invalid index the new units are dropped after the error message is
				// shown.
				if (IsValid())
                    PI_SetUnits((CGCToolList*)GetRack(), (uint)value, 0);
			}
		}
		#endregion

		//
		// Helper Methods
		//

		/// <summary>
		/// Unloads all tool list elements held in this ERack.
		/// </summary>
		public unsafe void Unload()
		{
			// Unloads through the CGCRack cast, while the unit accessors cast the same rack to
			// CGCToolList.
			if(IsValid())
				PI_UnloadCGCRack((CGCRack*)GetRack(), 0);
		}

		/// <summary>
		/// Determines if ERack class has a valid index.
		/// </summary>
		/// <returns>
		/// Bool true if the current index is valid.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsValid()
		{
			bool bRet = true;

			// For example, 0 and 129 are rejected, while 1 and 128 are accepted.
			if (m_nRackNum <= 0 || m_nRackNum > MAXRACK)
			{
				Gf.DisplayPIErrMsg("Invalid ERack object.");
				bRet = false;
			}
			return bRet;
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

	/// <summary>
	/// WeldeNor extension of ERacks class, consisting of new methods for indexed access to ERack objects.
	/// </summary>
	public class ERacks
	{
		/// <summary>
		/// Returns a reference to an ERack object for an existing rack list. Any attempt to access a non-existant list will cause an error. The error code is GCE_INVALID_INDEX.
		/// </summary>
		/// <param name="nth">The index of the rack list to return [1,12].</param>
		/// <returns>
		/// Reference to the indexed ERack object.
		/// </returns>
		public ERack this[int nth] => new ERack(nth);

	   /// <summary>
		/// Returns a reference to an ERack object for an existing rack list. Any attempt to access a non-existant list will cause an error. The error code is GCE_INVALID_INDEX.
		/// </summary>
		/// <param name="nth">The index of the rack list to return [1,12].</param>
		/// <returns>
		/// Reference to the indexed ERack object.
		/// </returns>
		public static ERack get_ThisRack(int nth) => new ERack(nth);
   }
}

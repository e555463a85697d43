using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of EAList class, consisting of new methods for aperture list manipulation. The instance 'ThisGCBTOOLLIST' can be used to access the class methods.
	/// </summary>
	public partial class EAList : IDisposable
	{
		/// <summary>
		/// Upper bound used by IsValid. Valid list numbers are 1 to 128.
		/// </summary>
		const int MAXALIST = 128;
		int m_nAListNum;

		/// <summary>
		/// Create a new EAList.
		/// </summary>
		/// <param name="nAListNum">The aperture list number to use, [1, 128].</param>
		public EAList(int nAListNum)
		{
			// Not checked here. An out-of-range number is reported only when a member calls
			// IsValid.
			m_nAListNum = nAListNum;
		}

		/// <summary>
		/// Create a new EAList with the default aperture list of 1.
		/// </summary>
		public EAList()
		{
			m_nAListNum = 1;
		}

		/// <summary>
		/// EAper class accessor by index of an aperture list.
		/// </summary>
		/// <param name="nth">The aperture index in the current list to return [1, MAXTOOLNUM].</param>
		/// <returns>An EAper instance for the specified aperture.</returns>
		public virtual EAper this[int nth]
		{
			get
			{
				// Neither the list number nor nth is checked before the EAper is created.
				return new EAper(m_nAListNum, nth);
			}
		}

		/// <summary>
		/// Determines if EAList class has a valid index.
		/// </summary>
		/// <returns>
		/// Bool true if the current index is valid.
		/// </returns>
		public virtual bool IsInitialized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Besides returning false, an out-of-range index also shows an error message, so
				// polling this has a visible side effect.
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
				return m_nAListNum;
			}

			set
			{
				// Unchecked. For example, Index = 0 makes every later unit or unload call fail
				// IsValid.
				m_nAListNum = value;
			}
		}

		/// <summary>
		/// Display units ( GCB_UNITS.MILS, GCB_UNITS.INCHES, etc...).
		/// </summary>
		public virtual unsafe GCB_UNITS DisplayUnits
		{
			get
			{
				// Returned when the index is invalid, so INCHES alone does not prove the list was
				// read.
				int nUnits = (int)GCB_UNITS.INCHES;

				if (IsValid())
                    nUnits = (int)PI_GetUnits((CGCToolList*)GetAperList());
				return (GCB_UNITS)nUnits;
			}

			set
			{
				// With an invalid index the new units are dropped after the error message is
				// shown.
				if (IsValid())
                    PI_SetUnits((CGCToolList*)GetAperList(), (uint)value, 0);
			}
		}
		#endregion


		//
		// Helper Methods
		//

		/// <summary>
		/// Unloads all aperture elements held in this EAList.
		/// </summary>
		public unsafe void Unload()
		{
			// With an invalid index nothing is unloaded, and only the error message is shown.
			if(IsValid()) 
				PI_UnloadCGCToolList((CGCToolList*)GetAperList(), 0);
		}

		/// <summary>
		/// Determines if EAList class has a valid index.
		/// </summary>
		/// <returns>
		/// Bool true if the current index is valid.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool IsValid()
		{
			bool bRet = true;

			// For example, 0 and 129 are rejected, while 1 and 128 are accepted.
			if (m_nAListNum <= 0 || m_nAListNum > MAXALIST)
			{
				//This error msg says apert list
				Gf.DisplayPIErrMsg("Invalid EAList object.");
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
	/// WeldeNor extension of EALists class, consisting of new methods for indexed access to and creation EAList objects.
	/// </summary>
	public class EALists
	{
		/// <summary>
		/// Returns a reference to an EAList object for an existing aperture list. Any attempt to access a non-existant list will cause an error. The error code is GCE_INVALID_INDEX.
		/// </summary>
		/// <param name="nth">The index of the aperture list to return [1,12].</param>
		/// <returns>
		/// Reference to the indexed EAList object.
		/// </returns>
		public EAList this[int nth] => new EAList(nth);

	   /// <summary>
		/// Returns a reference to an EAList object for an existing aperture list. Any attempt to access a non-existant list will cause an error. The error code is GCE_INVALID_INDEX.
		/// </summary>
		/// <param name="nth">The index of the aperture list to return [1,12].</param>
		/// <returns>
		/// Reference to the indexed EAList object.
		/// </returns>
		public static EAList get_ThisList(int nth) => new EAList(nth);
   }
}

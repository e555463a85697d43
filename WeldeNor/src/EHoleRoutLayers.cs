using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of IHoleRoutLayers class, consisting of new methods for the IHoleRoutLayers class. The instance 'ThisGCBHOLEROUTLAYERS' can be used to access the class methods.
	/// </summary>
	public partial class EHoleRoutLayers : IHoleRoutLayers, IDisposable
	{
		/// <summary>
		/// Insert a copy of the mth hole and rout layer after the nth hole and rout layer.
		/// </summary>
		/// <param name="m">The index of the source hole and rout layer to be copied [1,<see cref="IHoleRoutLayers.NHoleRoutLayers"/>].</param>
		/// <param name="n">The index of the target hole and rout layer set to insert after [0,<see cref="IHoleRoutLayers.NHoleRoutLayers"/>]. The copied set is inserted as the (n + 1)th hole and rout layer set, or as the first hole and rout layer set when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the hole and route layer is successfully copied; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR CopyMthHoleRoutLayerAfterNth(int m, int n)
		{
			// The third argument picks the copy path (true) of the shared helper, so copying and
			// moving a hole and rout layer set follow one set of index rules.
			return CopyMoveMthHoleRoutLayerAfterNthHelper(m, n, true);
		}

		/// <summary>
		/// Move the mth hole and rout layer after the nth hole and rout layer.
		/// </summary>
		/// <param name="m">The index of the source hole and rout layer to be moved [1,<see cref="IHoleRoutLayers.NHoleRoutLayers"/>].</param>
		/// <param name="n">The index of the target hole and rout layer set to insert after [0,<see cref="IHoleRoutLayers.NHoleRoutLayers"/>]. The moved set is inserted as the (n + 1)th hole and rout layer set, or as the first hole and rout layer set when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the hole and route layer is successfully moved; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR MoveMthHoleRoutLayerAfterNth(int m, int n)
		{
			// Passing false picks the move path of the shared helper. n = 0 inserts the set first,
			// as documented above.
			return CopyMoveMthHoleRoutLayerAfterNthHelper(m, n, false);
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
			// Tells the collector not to finalize this object once it has been disposed
			// explicitly.
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}

using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of IPhysicalLayers class, consisting of new methods for the IPhysicalLayers class. The instance 'ThisGCBPHYSICALLAYERS' can be used to access the class methods.
	/// </summary>
	public partial class EPhysicalLayers : IPhysicalLayers, IDisposable
	{
		/// <summary>
		/// Insert a copy of the mth physical layer after the nth physical layer.
		/// </summary>
		/// <param name="m">The index of the source physical layer to be copied [1,<see cref="IPhysicalLayers.NPhysicalLayers"/>].</param>
		/// <param name="n">The index of the target physical layer to insert after [0,<see cref="IPhysicalLayers.NPhysicalLayers"/>]. The copied layer is inserted as the (n + 1)th physical layer, or as the first physical layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the copied layer is successfully inserted; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR CopyMthPhysicalLayerAfterNth(int m, int n)
		{
			// The third argument picks the copy path (true) of the shared helper, so copy and move
			// apply the same index rules for m and n.
			return CopyMoveMthPhysicalLayerAfterNthHelper(m, n, true);
		}

		/// <summary>
		/// Move the mth physical layer after the nth physical layer.
		/// </summary>
		/// <param name="m">The index of the source physical layer to be moved [1,<see cref="IPhysicalLayers.NPhysicalLayers"/>].</param>
		/// <param name="n">The index of the target physical layer to insert after [0,<see cref="IPhysicalLayers.NPhysicalLayers"/>]. The moved layer is inserted as the (n + 1)th physical layer, or as the first physical layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the layer is successfully moved; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR MoveMthPhysicalLayerAfterNth(int m, int n)
		{
			// Passing false picks the move path of the same helper the copy uses, so m and n
			// follow the ranges documented above.
			return CopyMoveMthPhysicalLayerAfterNthHelper(m, n, false);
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

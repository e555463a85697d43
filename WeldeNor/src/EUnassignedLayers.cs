using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of IUnassignedLayers class, consisting of new methods for the IUnassignedLayers class. The instance 'ThisGCBUNASSIGNEDLAYERS' can be used to access the class methods.
	/// </summary>
	public partial class EUnassignedLayers : IUnassignedLayers, IDisposable
	{
		/// <summary>
		/// Add a new normal unassigned layer.
		/// </summary>
		/// <param name="nInsertAfter">The unassigned layer index to insert the new layer after [0,<see cref="IUnassignedLayers.NUnassignedLayers"/>]. The new layer is inserted as the (n + 1)th unassigned layer, or as the first unassigned layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the layer is successfully added; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR AddNewUnassignedLayer(int nInsertAfter)
		{
			// Normal and scratch layers are created by one helper. The second argument false asks
			// for a normal layer, and nInsertAfter = 0 places it first.
			return AddNewNormalOrScratchUnassignedLayerHelper(nInsertAfter, false);
		}

		/// <summary>
		/// Add a new scratch unassigned layer.
		/// </summary>
		/// <param name="nInsertAfter">The unassigned layer index to insert the new layer after [0,<see cref="IUnassignedLayers.NUnassignedLayers"/>]. The new layer is inserted as the (n + 1)th unassigned layer, or as the first unassigned layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the layer is successfully added; otherwise, a negative error code is returned.</returns>
		public virtual unsafe PI_ERR AddNewUnassignedScratchLayer(int nInsertAfter)
		{
			// Passing true asks the shared helper for a scratch layer. The insert position follows
			// the same rule as the normal layer.
			return AddNewNormalOrScratchUnassignedLayerHelper(nInsertAfter, true);
		}

		/// <summary>
		/// Insert a copy of the mth unassigned layer after the nth unassigned layer.
		/// </summary>
		/// <param name="m">The index of the source unassigned layer to be copied [1,<see cref="IUnassignedLayers.NUnassignedLayers"/>].</param>
		/// <param name="n">The index of the target unassigned layer to insert after [0,<see cref="IUnassignedLayers.NUnassignedLayers"/>]. The copied layer is inserted as the (n + 1)th unassigned layer, or as the first unassigned layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the copied layer is successfully inserted; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR CopyMthUnassignedLayerAfterNth(int m, int n)
		{
			// The third argument true picks the copy path of the shared helper. For example, m =
			// 3, n = 0 puts the copy of layer 3 at position 1.
			return CopyMoveMthUnassignedLayerAfterNthHelper(m, n, true);
		}

		/// <summary>
		/// Move the mth unassigned layer after the nth unassigned layer.
		/// </summary>
		/// <param name="m">The index of the source unassigned layer to be moved [1,<see cref="IUnassignedLayers.NUnassignedLayers"/>].</param>
		/// <param name="n">The index of the target unassigned layer to insert after [0,<see cref="IUnassignedLayers.NUnassignedLayers"/>]. The moved layer is inserted as the (n + 1)th unassigned layer, or as the first unassigned layer when n = 0.</param>
		/// <returns>**PI_SUCCESS** when the layer is successfully moved; otherwise, a negative error code is returned.</returns>

		public virtual unsafe PI_ERR MoveMthUnassignedLayerAfterNth(int m, int n)
		{
			// Passing false picks the move path of the same helper, so moving uses the same index
			// ranges as copying.
			return CopyMoveMthUnassignedLayerAfterNthHelper(m, n, false);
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

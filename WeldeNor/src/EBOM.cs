using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// WeldeNor extension of EBOM class, consisting of new methods for access to EComponent instances. The instance 'ThisGCBPIBOM' can be used to access the object methods.
	/// </summary>
	public partial class EBOM : IDisposable
	{
		/// <summary>
		/// Return a reference to a component in this BOM.
		/// </summary>
		/// <param name="nth">The index of the component to return [1,EBOM.NComponents].</param>
		/// <returns>
		/// Reference to the indexed EComponent object.
		/// </returns>
		public virtual EComponent this[int nth] => new EComponent(nth);

		/// <summary>
		/// Returns a reference to an EComponent object.
		/// </summary>
		/// <param name="nth">The index of the component to return [1,EBOM.NComponents].</param>
		/// <returns>
		/// Reference to the indexed EComponent object.
		/// </returns>
		public static EComponent get_Component(int nth) => new EComponent(nth);

		#region IDispose

		/// <summary>
		/// Overridable hook. It releases nothing, since component access only builds EComponent
		/// objects by index.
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

using System;
using System.Runtime.InteropServices;

namespace WeldeNor
{
	/// <summary>
	/// Referenced by WeldeNor, EPackageList provides access to EPackage objects (i.e. package list).
	/// </summary>
	public partial class EPackageList : IDisposable
	{
		/// <summary>
		/// Return a reference to a package in the package list.
		/// </summary>
		/// <param name="nth">The index of the package to return [1,<see cref="IPackageList.NPackages"/>].</param>
		/// <returns>
		/// Reference to the indexed EPackage object.
		/// </returns>
		public virtual EPackage this[int nth] => new EPackage(nth);

		/// <summary>
		/// Return a reference to a package in the package list.
		/// </summary>
		/// <param name="nth">The index of the package to return [1,<see cref="IPackageList.NPackages"/>].</param>
		/// <returns>
		/// Reference to the indexed EPackage object.
		/// </returns>
		public static EPackage get_Package(int nth) => new EPackage(nth);

		#region IDispose

		/// <summary>
		/// Overridable hook. It releases nothing, since package access only builds EPackage objects
		/// by index.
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

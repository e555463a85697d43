/*
 * Wraps a package list that the constructor creates empty.
 */
using WeldeNor;

namespace WeldeNorHelper
{
    public class Packages
    {
        EPackageList gcPackages;
        private EPackageList pkgLst { get; set; }
        public Packages() 
        {
            gcPackages = new EPackageList();
        }
        private void GetPackages()
        {
        }
    }
}

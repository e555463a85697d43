// Stand-in for the host program: the interfaces of its layer API. Nothing is called through them.
namespace WeldeNor
{
    public interface IDatalayer { }
    public interface IPhysicalLayer { }
    public interface IPhysicalLayers { }
    public interface IHoleRoutLayers { }
    public interface IUnassignedLayers { }
}

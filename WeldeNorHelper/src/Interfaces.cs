using WeldeNor;

namespace WeldeNorHelper
{
    /// <summary>
    /// A placement record that ImportCADXY turns into a part.
    /// </summary>
    public interface IComponent
    {
        string RefDes { get; }
        EDistance X { get; }
        EDistance Y { get; }
        double Theta { get; }
        string PartNumber { get; }
        string PackageName { get; }
        PartType CompType { get; }
    }

    public interface IPackage
    {
        string PackageName { get; }
    }

    public interface IPartInfomation
    {
        string PartNumber { get; }
        bool HasAltPartNumbers { get; }
    }

    public interface IComponentPin
    {
    }

    /// <summary>
    /// A machine program writer.
    /// </summary>
    public interface ISMTMCTOut
    {
    }
}

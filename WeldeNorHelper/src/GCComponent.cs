/*
 * Component record implementing IComponent that stores position as EDistance and rotation as
 * Angle, while exposing double views of both. It can be built from raw values or from a GCPart.
 * The package, part-info and machine-parameter members report false and stay null, because no
 * constructor assigns them.
 */
using System.Collections.Generic;
using WeldeNor;

namespace WeldeNorHelper
{
    public class GCComponent : IComponent
    {
        public string RefDes { get; set; }
        /// <summary>
        /// Theta is a double view of Rotation: setting it replaces Rotation with a new Angle, and
        /// reading it requires Rotation to be set.
        /// </summary>
        public double Theta
        {
            get { return Rotation.Value; }
            set { Rotation = new Angle(value); }
        }

        public Angle Rotation { get; set; }
        public BoardSide CompSide { get; set; }
        public int Feeder { get; set; }
        public EDistance X { get; set; }
        /// <summary>
        /// Lower-case x reads 0.0 when X is unset and writes by wrapping the value in a new
        /// EDistance; y does the same for Y.
        /// </summary>
        public double x { get { if (X == null) { return 0.0; } return X.ToDouble(); } set { X = new EDistance(value); } }
        public EDistance Y { get; set; }
        public double y { get { if (Y == null) { return 0.0; } return Y.ToDouble(); } set { Y = new EDistance(value); } }
        public Units Unit { get; set; }
        public string PackageDescription { get; set; }
        public IPackage Package { get; }
        public bool HasPackage { get { return false; } }
        public string PackageName { get; }
        public bool HasPartInformation { get { return false; } }
        public IPartInfomation PartInfo { get; }
        public string PartNumber { get; }
        public bool HasAltPartNumber { get { return false; } }
        public PartType CompType { get; set; }
        public bool HasMachineParameters { get { return false; } }
        public List<string> MachineParameters { get; }

        /// <summary>
        /// Coordinates and angle go through the x, y and Theta setters, so they are stored as
        /// EDistance and Angle. Unit defaults to millimetres and PartNumber to an empty string.
        /// </summary>
        public GCComponent(string RefDes, double X, double Y, double Theta, string PackageName, BoardSide CompSide, string PartNumber = "", PartType CompType = PartType.Component, Units unit = Units.MM)
        {
            this.RefDes = RefDes;
            x = X;
            y = Y;
            this.Theta = Theta;
            this.PackageName = PackageName;
            this.CompSide = CompSide;
            this.CompType = CompType;
            Unit = unit;
            this.PartNumber = PartNumber;
        }
        /// <summary>
        /// Unlike the value constructor, this leaves PartNumber unset. Feeder stays 0 in every
        /// constructor.
        /// </summary>
        public GCComponent()
        {
            RefDes = "";
            X = new EDistance(0.0);
            Y = new EDistance(0.0);
            Theta = 0.0;
            PackageName = "";
            CompSide = BoardSide.None;
            CompType = PartType.Component;
            Unit = Units.MM;
        }

        /// <summary>
        /// PackageName is not copied from the part; CompType is Fiducial for a fiducial, else
        /// Component. Unit comes from the current job unit.
        /// </summary>
        public GCComponent(GCPart part)
        {
            RefDes = part.Refdes;
            X = part.eX;
            Y = part.eY;
            Rotation = part.Rotation;
            CompSide = part.Side;
            PartNumber = part.PartNumber;
            CompType = part.IsFiducial ? PartType.Fiducial : PartType.Component;
            Unit = GCExtensions.ConvertGCB_UnitsToUnits(Gf.JobUnit);
        }
    }
}

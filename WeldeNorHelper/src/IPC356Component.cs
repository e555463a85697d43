using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WeldeNor;

namespace WeldeNorHelper
{
    public class IPC356Component : IComponent
    {
        private IPC356ComponentPackage IPCPackage;

        public IPC356Component() 
        {
            // The unit is read from the current job at construction, so a component keeps the unit
            // in force when it was created.
            Unit = Gf.JobUnit.ToUnits();
            IPCPins = new List<IPC365ComponentPin>();
        }

        #region IComponent
        public string RefDes { get; set; }

        /// <summary>
        /// rotation
        /// </summary>
        public double Theta { get; set; }

        /// <summary>
        /// The side of the board the component is on
        /// </summary>
        public BoardSide CompSide { get; set; }

        public int Feeder { get; set; }

        /// <summary>
        /// This is the XY location of the component
        /// </summary>
        public EDistance X { get; set; }

        /// <summary>
        /// These double accessors convert through EDistance, so X must be set before x is read.
        /// </summary>
        public double x
        {
            get { return X.ToDouble(); }
            set { X = value.ToEDistance(); }
        }

        public EDistance Y { get; set; }

        public double y
        {
            get { return Y.ToDouble(); }
            set { Y = value.ToEDistance(); }
        }
        public Units Unit { get; set; }

        public IPackage Package
        {
            get
            {
                // No code here assigns IPCPackage, so Package stays null and PackageName returns
                // an empty string.
                return IPCPackage;
            }
        }
        public bool HasPackage { get { return Package != null; } }

        /// <summary>
        /// will return empty string if there is no package information available for the component
        /// use HasPackage to test for this situation.
        /// </summary>
        public string PackageName
        {
            // Empty string rather than null lets callers format the value without a null check.
            get { return (Package != null) ? Package.PackageName : ""; }
        }

        public bool HasPartInformation { get { return PartInfo != null; } }

        /// <summary>
        /// Should not be null if there is no part information, used the HasPartInformation to check.
        /// </summary>
        public IPartInfomation PartInfo { get; set; }

        /// <summary>
        /// gets the PartNumber of the specified component
        /// will return empty string if there is no partofmation available for the component
        /// use Has HasPartInformation to tes thi condition
        /// </summary>
        public string PartNumber
        {
            // Empty string when PartInfo is null, so callers cannot tell a missing part from a
            // blank part number without HasPartInformation.
            get { return (PartInfo != null) ? PartInfo.PartNumber : ""; }
        }

        /// <summary>
        /// If there is no part information this this will return false.
        /// When this returns true there will be part informatin to call.
        /// </summary>
        public bool HasAltPartNumber
        {
            get { return (PartInfo != null) ? PartInfo.HasAltPartNumbers : false; }
        }

        /// <summary>
        /// The component type, 
        /// This class will work with Testpoint information look IPC356ReferenceNet for example
        /// </summary>
        public PartType CompType { get; set; }

        /// <summary>
        /// The MachineParameter listing.
        /// This is extra infomation that is generally intended for the way the component is being used
        /// </summary>
        public bool HasMachineParameters { get { return MachineParameters != null; } }
        /// <summary>
        /// The MachineParameter listing.
        /// This is extra infomation that is generally intended for the way the component is being used
        /// </summary>
        public List<string> MachineParameters { get; set; }
        #endregion

        public List<IPC365ComponentPin> IPCPins { get; set; }

        public bool RefDesISNumOnly()
        {
            // Anchored, so only a RefDes of numbers, alone or joined by dots, matches, for example
            // "123" or "1.2"; "TP1.23" does not.
            Regex rNumM = new Regex(@"^\d+(\.\d+)*$");
            // Throws ArgumentNullException from Regex.Match when RefDes is null.
            return rNumM.Match(RefDes).Success;
        }

        /// <summary>
        /// Idempotent: calling it again changes nothing, and part information already there is
        /// kept.
        /// </summary>
        public void SetAsTestPad()
        {
            CompType = PartType.TestPad;
            if (PartInfo == null)
            {
                PartInfo = new IPC356PartInformation()
                {
                    PartNumber = "TESTPOINT",
                    AltPartNumbers = new List<string>(),
                    PartType = PartType.TestPad,
                    PartValue = "",
                    Polarised = false,
                    PartDescription = "",
                    NegativeTolerance = 0,
                    PositiveTolerance = 0
                };
            }
        }
    }

    public class IPC365ComponentPin : IComponentPin
    {
        /// <summary>
        /// Defaults to 0; nothing here derives it from PinName.
        /// </summary>
        private int _pinnum = 0;

        /// <summary>
        /// Determie the XY or the pad, not the XY of the copmonent.
        /// The X component of the pad in EDistance.
        /// GCPS x is of type EDistance
        /// </summary>
        public double x
        {
            get { return X.ToDouble(); }
            set { X = value.ToEDistance(); }
        }
        public EDistance X { get; set; }
        /// <summary>
        /// Determie the XY or the pad, not the XY of the copmonent.
        /// The X component of the pad in double.
        /// GCPS y is of type EDistance
        /// </summary>
        public double y
        {
            get { return Y.ToDouble(); }
            set { Y = value.ToEDistance(); }
        }
        public EDistance Y { get; set; }

        /// <summary>
        /// Form what I can tell we do not have the x and y of the pad when a component is created
        /// inthe PCB so we determie this from the net name that is created from the first pad that is connected
        /// to the component that we find in the IPC356 data. We use this and store the value in the list of pins
        /// that we are creating and use this later to find the extent of all of the pads for the creation
        /// and the X yof the component.
        /// </summary>
        public ERect PadExtent { get; set; }

        /// <summary>
        /// The Net Name of the component pad.
        /// </summary>
        public string NetName { get; set; }

        /// <summary>
        /// The IPC356 data has the pincode of the part in the data.
        /// If mutiple pins are used then a pin number need tobe created and flagged in the Net as a pin number.
        /// So taking this out of the Pin Name we can create pinnumers out of the IPC356 net data.
        /// </summary>
        public int PinNum
        {
            get { return _pinnum; }
            set { _pinnum = value; }
    }

        /// <summary>
        /// The name of the part pin.
        /// </summary>
        public string PinName { get; set; }
    }

    public class IPC356ComponentPackage : IPackage
    {
        public IPC356ComponentPackage() { }

        public string PackageName { get; set; }
        public string PackageDescription { get; set; }

        public int PinCount { get; set; }

        public GCB_PACKAGE_TYPE Type { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// Unit of measurment
        /// </summary>
        public Units Unit { get; set; }

        /// <summary>
        /// the sides of the pins as PinSides in the host application
        /// </summary>
        public int PinSides { get; set; }

        /// <summary>
        /// the lead type of the pins as LeadType in the host application
        /// </summary>
        public string LeadType { get; set; }
        /// <summary>
        /// From the host application LeadPitch
        /// </summary>
        public double LeadPitch { get; set; }
        /// <summary>
        /// From the host application LeadHeight
        /// </summary>
        public double LeadHeight { get; set; }

        public double DrillDiameter { get; set; }

        /// <summary>
        /// The allocated feeder name as FeederName as specifiedi nt he host application
        /// </summary>
        public string FeederName { get; set; }
    }

    public class IPC356PartInformation : IPartInfomation
    {
        /// <summary>
        /// Returns a true if the part number is not null
        /// </summary>
        public bool HasPartNumber { get { return PartNumber != null; } }

        /// <summary>
        /// PartNumber in GCPS is PART NUMBER
        /// </summary>
        public string PartNumber { get; set; }

        /// <summary>
        /// Description of the Part
        /// </summary>
        public string PartDescription { get; set; }

        /// <summary>
        /// Generally the host application will store these a MEASURMENT_MODEL values.
        /// Does not need to be used for components as there is more data that can be directly connected to the part.
        /// For testpoints it will be used in TCL Drive shell to import to ICT testers
        /// </summary>
        public bool HasAltPartNumbers { get { return AltPartNumbers != null; } }
        public List<string> AltPartNumbers { get; set; }

        /// <summary>
        /// This type of part component, will be one of the values of PartType
        /// there will be types that are allocated for use in Gerber files, normally the IPC356 for this
        /// would just be a Testpoint type.
        /// host application will store this as SMTTYPE.
        /// </summary>
        public PartType PartType { get; set; }

        /// <summary>
        /// PRT PLRTY
        /// </summary>
        public bool Polarised { get; set; }

        /// <summary>
        /// A positive tolerance on a value. This is refers to the part not the test pad.
        /// GCPS NUMBER MAXIMUM
        /// </summary>
        public double PositiveTolerance { get; set; }

        /// <summary>
        /// A negative tolerance on a value. This is refers to the part not the test pad.
        /// GCPS NUMBER MINIMUM
        /// </summary>
        public double NegativeTolerance { get; set; }

        /// <summary>
        /// The value of the part, :
        /// GSPS NUMBER VALUE
        /// </summary>
        public string PartValue { get; set; }
    }
}

/*
 * Wraps a board part record in an object that the rest of the helper can read and edit, and adds
 * list helpers for groups of such objects. The constructor taking a part copies the record's
 * designator, part number, machine parameters, package data, side, layer group, position,
 * rotation, feeder, fiducial group, marked state and pins into properties. Each Update method
 * changes the cached value and can then move the held part list onto this part's feature id and
 * write the value back. GetPart and GotoPartList rebuild that list from the first layer of the
 * stored layer group, so they depend on the constructor having run. The static class adds bulk
 * designator clearing, auto-numbering and datum filtering over lists of these objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using static WeldeNor.Gf;
using static WeldeNorHelper.GCExtensions;
using static WeldeNorHelper.GCPartsExtensionFunction;
using WeldeNor;
using System.Runtime.InteropServices.ComTypes;
using System.Drawing.Drawing2D;
using System.Security.Policy;
namespace WeldeNorHelper
{
    public class GCPart
    {
        public const string refType = "REFERENCE";
        String _refdes;
        public String Refdes
        {
            get { return _refdes; }
            // Trimming happens in the setter, so every path that assigns Refdes stores it without
            // leading or trailing whitespace.
            private set { _refdes = value.Trim(); }
        }
        private int idFeature;
        /// <summary>
        /// Writing back needs an instance built from a part, because only that constructor sets
        /// PartList and idFeature.
        /// </summary>
        public void UpdateRefDes(String refdes, bool UpdateSource = true)
        {
            Refdes = refdes.Trim();
            if (UpdateSource)
            {
                // The list is moved onto this part's feature first, so the following assignment
                // lands on this part's record and not on the one the list last pointed at.
                PartList.GotoThisPart(idFeature);
                PartList.RefDes = Refdes;
            }
        }
        public BoardSide Side { get; set; }

        String _partnumber;
        public String PartNumber
        {
            get { return _partnumber; }
            private set { _partnumber = value.Trim(); }
        }

        public void UpdatePartNumber(String partnumber, bool UpdateSource = true)
        {
            PartNumber = partnumber.Trim();
            if (UpdateSource)
            {
                PartList.GotoThisPart(idFeature);
                PartList.PartNumber = PartNumber;
            }
        }

        String _MCParams;
        private PartMachineParameters PartMachineParams { get; set; }
        public String MCParams
        {
            get { return _MCParams; }
            // Each assignment also reparses the string into PartMachineParams, which IsDatum and
            // the SetAs methods later read.
            private set { _MCParams = value.Trim();
                PartMachineParams = new PartMachineParameters(_MCParams);
            }
        }
        /// <summary>
        /// A null argument keeps the current string but still writes it back. This method has no
        /// UpdateSource flag, so it always writes to the part list.
        /// </summary>
        public void UpdateMCParams(String mcParams)
        {
            if (mcParams != null)
            {
                MCParams = mcParams;
            }
            PartList.GotoThisPart(idFeature);
            PartList.PartMachineParam = _MCParams.Trim();
        }


        public int PartFeeder { get; private set; }
        public int FidGroup { get; private set; }
        public GCB_PART_TYPE PartType;
        public GCB_PACKAGE_TYPE PackageType;

        public int PackageNumPins;
        public ELayerGroup LayerGroup;

        private WeldeNor.EPartList PartList;

        public List<GCPartPin> GCPartPins { get; private set; }
        public enum OutlineType
        {
            PAD ,
            TRACE          
        } 


        public double X { get; private set; }
        public double Y { get; private set; }
        public Angle Rotation { get; private set; }
        

        public void UpdateRotation(double Rot, bool UpdateSource = true)
        {
            Rotation = new Angle(Rot);
            if (UpdateSource)
            {
                PartList.GotoThisPart(idFeature);
                PartList.Rotation = Rotation.Value;
            }
        }

        /// <summary>
        /// This is recomputed from X on each read, so it follows any later change from RotatePart.
        /// </summary>
        public EDistance eX
        {
            get { return GCExtensions.ToEDistance(X); } 
        }
        public EDistance eY
        {
            get { return GCExtensions.ToEDistance(Y); }
        }

        public void UpdatePartFeeder(int feederNo, bool UpdateSource = true)
        {
            PartFeeder = feederNo;
            if (UpdateSource)
            {
                PartList.GotoThisPart(idFeature);
                PartList.PartFeeder = PartFeeder;
            }
        }


        public GCPart()
        {
        }

        /// <summary>
        /// A null argument throws NullReferenceException instead of leaving an empty object.
        /// </summary>
        public GCPart(EPartList part):this()
        {
            if (part != null)
            {
                Refdes = part.RefDes;
                idFeature = part.FeatureId;
                PartNumber = part.PartNumber;
                MCParams = part.PartMachineParam;
                PartType = part.PartType;
                PackageType = (GCB_PACKAGE_TYPE)part.PackageType;
                PackageNumPins = part.PackageNumPins;
                Side = part.GetPartSide();
                PartList = part;
                // The layer group stored here is what GetPart and GotoPartList later use to
                // recreate the part list.
                LayerGroup = (part.GetDataLyr() as EDatalayer).ToLayerGroup();
                X = part.x;
                Y = part.y;
                Rotation = new Angle(part.Rotation);
                PartFeeder = part.PartFeeder;
                FidGroup = part.PartFidGroup;
                IsMarked = part.IsMarked;
                // The pin list is always created, so it stays empty but non-null when the package
                // has no pins.
                GCPartPins = new List<GCPartPin>();
                if (PackageNumPins > 0)
                {
                    ENetListResults enetListResults = new ENetListResults();
                    // Pins are read with 1-based indexes: with PackageNumPins = 3, pins 1, 2 and 3
                    // are queried, in that order.
                    for (int i = 1; i <= PackageNumPins; i++)
                    {
                        GCPartPins.Add(new GCPartPin()
                        {
                            PinLocation = part.GetPartPinLocation(i),
                            PinName = part.GetPartPinName(i),
                            PinExtent = part.GetPartPinExtent(i),
                            PinShape = part.GetPartPinShape(i)
                        });
                    }
                }
            }
            else throw new NullReferenceException("part");
        }

        /// <summary>
        /// The Part is cast to EPartList and passed to the main constructor, so all copying and the
        /// null check happen there.
        /// </summary>
        public GCPart(Part part): this((EPartList)part)
        { 
        }
        
        public Part GetPart()
        {
            // This replaces the held PartList with a newly created one, so later Update calls
            // write through this new list.
            PartList = LayerGroup.GetFirstLayer().CreatePartList();
            PartList.GotoThisPart(idFeature);
            return new Part(PartList);
        }

        /// <summary>
        /// When GetPart yields null, an empty ERect is returned instead of extents.
        /// </summary>
        public ERect GetPartExtends()
        {
            Part part = GetPart();
            if (part != null)
            {
                return part.GetPartExtents();
            }
            else return new ERect(); 
        }
        public void GotoPartList()
        {
            PartList = LayerGroup.GetFirstLayer().CreatePartList();
            PartList.GotoThisPart(idFeature);
        }
        public  void GotoPartrefDesLocation()
        {
            // The part list must be positioned before the jump, since the jump acts on the list's
            // current part.
            GotoPartList();
            PartList.GfJumpToThisPart();
        }       

        /// <summary>
        /// Both the cached flag and the flag on a freshly fetched Part are set, so the two agree
        /// afterwards.
        /// </summary>
        public void MarkPart(bool select = true)
        {
            IsMarked = select;
            Part p = GetPart();
            p.IsMarked = select;
        }

        /// <summary>
        /// The part extents are grown by OverSizeX and OverSizeY before drawing; PAD makes one pad
        /// covering them, while TRACE and any other value draw an unfilled clockwise rectangle.
        /// </summary>
        public void CreatePartOutline(ELayerGroup lgOutline, double OverSizeX, double OverSizeY, OutlineType ot)
        {
            ERect refdesRect = GetPartExtends();
            // The outline group is put into edit mode before any boxes or pads are created on it.
            lgOutline.Edit();
            Part part = GetPart();
            refdesRect.Grow(OverSizeX, OverSizeY);
            switch (ot)
            {
                case OutlineType.TRACE:
                    lgOutline.CreateBoxes(refdesRect.xMin.ToEDistance(), refdesRect.yMin.ToEDistance(), refdesRect.xMax.ToEDistance(), refdesRect.yMax.ToEDistance(), GCB_DIRECTION.GCB_CW, GCB_BOX_TYPE.GCB_UNFILLED_RECT, new EDistance());
                    break;
                case OutlineType.PAD:
                    // The pad is centred on the grown rectangle, takes that rectangle's width and
                    // height, and is placed on the group's first layer with a zero third argument.
                    lgOutline.GetFirstLayer().CreatePadNonCustom(refdesRect.GetCentrePoint().x, refdesRect.GetCentrePoint().y, 0, GCB_APER_TYPE.GCB_AT_RECTANGLE, refdesRect.SizeX(), refdesRect.SizeY());
                    break;
                default:
                    lgOutline.CreateBoxes(refdesRect.xMin.ToEDistance(), refdesRect.yMin.ToEDistance(), refdesRect.xMax.ToEDistance(), refdesRect.yMax.ToEDistance(), GCB_DIRECTION.GCB_CW, GCB_BOX_TYPE.GCB_UNFILLED_RECT, new EDistance());
                    break;           
            }
     }

        public bool IsSMD => PackageType == GCB_PACKAGE_TYPE.FBIS_PKG_SMD;
        /// <summary>
        /// This is true for any of the three hole-mounted package kinds: through-hole, radial or
        /// axial.
        /// </summary>
        public bool IsAllThriHole => (IsThruHole || IsRadial || IsAxial);        
        public bool IsThruHole => PackageType == GCB_PACKAGE_TYPE.FBIS_PKG_THRU_HOLE;
        public bool IsAxial => PackageType == GCB_PACKAGE_TYPE.FBIS_PKG_AXIAL;
        public bool IsRadial => PackageType == GCB_PACKAGE_TYPE.FBIS_PKG_RADIAL;
        public bool IsUnkown => (int)PackageType == 999;
        public bool IsFiducial { get { return PartType == GCB_PART_TYPE.FBIS_PART_TYPE_FIDUCIAL; } }
        public bool IsMarked
        { get; private set; }

        /// <summary>
        /// Only the in-memory type, part number and parsed parameters change. Nothing here writes
        /// to the part list.
        /// </summary>
        public void SetAsFiducial()
        {
            PartType = GCB_PART_TYPE.FBIS_PART_TYPE_FIDUCIAL;
            PartNumber = "FIDUCIAL";
            PartMachineParams.AddParameter("FIDUCIAL", true);
        }

        /// <summary>
        /// This reads the parsed parameters, so it needs MCParams to have been assigned, as the
        /// part constructor does.
        /// </summary>
        public bool IsDatum { get { return PartMachineParams.GetParameterAsBool("DATUM"); } }
        public void SetAsDatum()
        {
            PartType = GCB_PART_TYPE.FBIS_PART_TYPE;
            PartNumber = "DATUM";
            PartMachineParams.AddParameter("DATUM", true);
        }

        public List<Pad> GetPadCoveredByThis(EDatalayer lyrCoveredBy, double selectWindow = 0, bool Marked = false)
        {

            // A selectWindow of 0 picks a default size from the job units. For example, in thous
            // the default is 4, so the pads are searched in a window of size 4 built around the
            // part's origin.
            double windowSize;
            if (selectWindow == 0)
            {
                switch (WeldeNor.Gf.JobUnit)
                {
                    case GCB_UNITS.GCB_MICRONS:
                        windowSize = 10; break;
                    case GCB_UNITS.GCB_THOUS:
                        windowSize = 4; break;
                    case GCB_UNITS.GCB_INCHES:
                        windowSize = 0.004; break;
                    default:
                        windowSize = 0.01; break;
                }
            }
            else
            {
                windowSize = selectWindow;
            }
            // The Marked flag is passed straight to the bounded pad list.
            return lyrCoveredBy.CreateBoundedPadList(Pad.RECTFromPOint(this.ToEPoint(), windowSize), Marked).GetPadEnumerator().ToList();
        }

        public EPoint ToEPoint()
        {
            return new EPoint( this.eX, this.eY );
        }

        /// <summary>
        /// The datum is subtracted first and then x is negated. For example, part (5, 3) with datum
        /// (2, 1) gives (3, 2), which mirrors to (-3, 2).
        /// </summary>
        public EPoint ToEPointDatumXMirror(EPoint Datum, bool MirrorX = true)
        {            
            EPoint retPoint = GCExtensions.Substract(ToEPoint(), Datum);
            if (MirrorX)
            {
                retPoint.x.Value *= -1;
            }
            return retPoint;
        }

        public GCComponent ToGCComponent()
        {
            return new GCComponent(this);
        }


        // Calculate the transformation for part.
        public void RotatePart(double Rotation, EPoint RotateCentrePoint)
        {
            Angle rotateMe = new Angle(Rotation);
            Matrix matrix = new Matrix();
            matrix.RotateAt((float)Rotation, new System.Drawing.PointF((float)RotateCentrePoint.x.Value, (float)RotateCentrePoint.y.Value));

            TransformPartXY(matrix);
            // The matrix is disposed once the point is transformed and before the angle is added.
            matrix.Dispose();
            this.Rotation += rotateMe;
        }

        protected void TransformPartXY(Matrix TransformationMatrix)
        {
            // TransformPoints works on arrays, so the single position is wrapped in a one-element
            // array. The float conversion can drop precision from X and Y.
            System.Drawing.PointF[] partxy = new System.Drawing.PointF[] { new System.Drawing.PointF((float)X, (float)Y) };
            TransformationMatrix.TransformPoints(partxy);
            System.Drawing.PointF transformedPoint = partxy[0];
            X = transformedPoint.X;
            Y = transformedPoint.Y;
        }

    }

    public class GCPartPin
    {       
        public String PinName { get; internal set; }
        public EPoint PinLocation { get; internal set; }
        public ERect PinExtent { get; internal set; }
        public int PinShape { get; internal set; }

        /// <summary>
        /// Defaults give each property a non-null value, so a pin built this way can be read
        /// without null checks.
        /// </summary>
        public GCPartPin()
        {
            PinName = "";
            PinLocation = new EPoint();
            PinShape = 0;
            PinExtent = new ERect();
        }

        public GCPartPin(String PinName, EPoint PinLocation, ERect PinExtent, int PinShape)
        {
            this.PinName = PinName;
            this.PinLocation = PinLocation;
            this.PinExtent = new ERect();
            this.PinShape = PinShape;
            this.PinExtent = PinExtent;
        }

    }


    public static class GCPartsExtensionFunction
    {
        /// <summary>
        /// The result always comes from the constructor taking a Part, so a null part throws there.
        /// </summary>
        public static GCPart GetGCPart(this Part part)
        {
            GCPart retpart = new GCPart();
            if (retpart != null)
            {
                retpart = new GCPart(part); 
            }
            return retpart;
        }

        public static int ClearRefDes(this List<GCPart> gCParts, String Pattern = "", bool SelectedOnly = false, bool ClearPartNumber = true )
        {
            int counter = 0;
            // IsMatch looks for the pattern anywhere in the designator, not only as a whole match.
            System.Text.RegularExpressions.Regex refDesRegex = new System.Text.RegularExpressions.Regex(Pattern);
            foreach(GCPart p in gCParts)
            {
                bool include = false;
                if (refDesRegex.IsMatch(p.Refdes))
                { 
                    if (SelectedOnly)
                    {
                        // The marked state is read from a freshly fetched Part, not from the
                        // cached IsMarked.
                        if (p.GetPart().IsMarked)
                        {
                            include = true;
                        }
                        else
                        {
                            include = false;
                        }
                    }
                    else
                    {
                        include = true;
                    }

                    if (include)
                    {
                        // Clearing writes back to the source, and the count includes each
                        // designator cleared, whether or not the part number is also cleared.
                        p.UpdateRefDes("", true);
                        counter++;
                        if (ClearPartNumber)
                        {
                            p.UpdatePartNumber("", true);
                        }
                    }
                }
            }
            return counter;
        }

        public static int AutoSetRefDes(this List<GCPart> gCParts, String RefDesPrefix = "_Unkown", bool SelectedOnly = false, bool ClearPartNumber = false)
        {           
            int counter = 0;
            foreach (GCPart p in gCParts)
            {
                bool include = false;
                if (SelectedOnly)
                {
                    if (p.GetPart().IsMarked)
                    {
                        include = true;
                    }
                    else
                    {
                        include = false;
                    }
                }
                else
                {
                    include = true;
                }
                // Only parts whose designator passes ISNullOrEmpty are renumbered, so existing
                // designators are kept.
                if (include && (p.Refdes.ISNullOrEmpty()))
                {
                    // The post-increment starts numbering at 0. With prefix "U" and three
                    // qualifying parts, they become U0, U1 and U2, and 3 is returned.
                    p.UpdateRefDes(RefDesPrefix + counter++.ToString(), true);
                    if (ClearPartNumber)
                    {
                        p.UpdatePartNumber("", true);
                    }
                }
            }
            return counter;
        }

        public static List<GCPart> AsGCPartLIst(this IEnumerable<Part> Parts)
        {
            List<GCPart> gc = new List<GCPart>();    
            foreach(Part p in Parts)
            {
                // Output order matches the input order.
                gc.Add(p.AsGCPart());
            }
            return gc;
        }

        public static List<GCPart> GetDatums(this List<GCPart> GCParts)
        {
            // A datum is any part whose parsed parameters hold DATUM as true, for example one set
            // by SetAsDatum.
            return GCParts.Where(p => p.IsDatum).ToList();
        }

    }
}

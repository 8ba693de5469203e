namespace BRABETRA
{
    /// <summary>
    /// The choices of CreateFoundationBedForm: the foundation (wall type, floor type, top level, layout) and the
    /// waterproofing (wall type, floor type, level), by name. checkResult marks a finished choice.
    /// </summary>
    public class FoundationBedData
    {
        public string levTrenT_F;
        public string wallT_F;
        public string floorT;
        public bool raetType;
        public bool craeteBeam;
        public double beamDegree;
        public bool raetTypeWithFloor;
        public string levTrenT_W;
        public string wallT_W;
        public string floorT_W;
        public bool createFoundation;
        public bool createWaterProof;
        public bool checkResult;

        public FoundationBedData(string levTop, string wallType, string floorType, bool raftType, bool createBeam, double beamDegree, bool raftTypeWithFloor,
            string levTopWaterProof, string wallTypeWaterProof, string floorTypeWaterProof, bool createFoundation, bool createWaterProof, bool checkResult)
        {
            levTrenT_F = levTop;
            wallT_F = wallType;
            floorT = floorType;
            raetType = raftType;
            craeteBeam = createBeam;
            this.beamDegree = beamDegree;
            raetTypeWithFloor = raftTypeWithFloor;
            levTrenT_W = levTopWaterProof;
            wallT_W = wallTypeWaterProof;
            floorT_W = floorTypeWaterProof;
            this.createFoundation = createFoundation;
            this.createWaterProof = createWaterProof;
            this.checkResult = checkResult;
        }
    }

    /// <summary>
    /// The waterproofing that CreateFoundationBedForm sets up.
    /// </summary>
    public class WaterProof
    {
    }
}

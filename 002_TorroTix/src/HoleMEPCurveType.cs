/// <summary>
/// Flags for which MEP kinds apply. Constructor order is pipe, duct, cable tray, machine, conduit.
/// </summary>
public class HoleMEPCurveType
{
   public HoleMEPCurveType(bool HasPipe, bool HasDuct, bool HasCableTray, bool HasMachine, bool HasConduit)
    {
        this.HasPipe = HasPipe;
        this.HasDuct = HasDuct;
        this.HasCableTray = HasCableTray;
        this.HasMachine = HasMachine;
        this.HasConduit = HasConduit;
    }
    public bool HasPipe { get; set; }
    public bool HasDuct { get; set; }

    public bool HasCableTray { get; set; }

    public bool HasMachine { get; set; }
    public bool HasConduit { get; set; }
}

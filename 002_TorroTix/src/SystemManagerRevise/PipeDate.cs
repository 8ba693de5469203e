/*
 * Mirrors MechData property for property, with pipeTypeId in place of mechTypeId, as a plain data
 * holder without validation.
 */
namespace SystemManagerRevise
{
  public class PipeDate
  {
    public int[] IdAndClassification { get; set; }
    public int Classification { get; set; }

    public string Name { get; set; }
    public int pipeTypeId { get; set; }

    public string ABB { get; set; }// 管種略称

    public int MaterialId { get; set; }
    public string MaterialName { get; set; }
    public int LinePattId { get; set; }
    public int LineWei { get; set; }
    public string LineColor { get; set; }

    /// <summary>
    /// Defaults to false until a caller sets it.
    /// </summary>
    public bool IsCheck { get; set; }
  }
}

/*
 * Holds one spreadsheet row: element ID, clear height and level, kept as cell text.
 */
namespace RenroNor
{
  public class ExcelInfo
  {
    public string ID;
    public string BCH;
    public string Level;
    public ExcelInfo(string ID, string BCH, string Level)
    {
      this.ID = ID;
      this.BCH = BCH;
      this.Level = Level;
    }

    public ExcelInfo()
    {

    }
  }
}

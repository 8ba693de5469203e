/*
 * Orders Revit levels by ascending project elevation, for use with List.Sort.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

public class LevelComparer : IComparer<Level>
{
  public int Compare(Level level1, Level level2)
  {
    return level1.ProjectElevation.CompareTo(level2.ProjectElevation);
  }
}

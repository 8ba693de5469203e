using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Level = Autodesk.Revit.DB.Level;

namespace BRABETRA
{
    /// <summary>
    /// Manual mode: Revit opens no transaction for this command, so every model change must run
    /// inside one the command starts itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class AddBeamInWall : IExternalCommand
    {
        /// <summary>
        /// Static settings are shared by all instances and keep their values between runs in the
        /// same Revit session.
        /// </summary>
        public static bool m_isPick;
        public static bool m_isBeam;
        public static bool m_isYD;
        public static bool m_isDoBeam;

        public static double m_length_out;
        public static double m_height_beam;
        public static double m_width_beam;

        public static IList<Element> m_levels;
        public static List<Level> m_levelNums;

        public static List<int> m_lLimit;
        public static List<int> m_uLimit;
        public static List<BeamSize> m_sizes;

        public static List<string> m_wallTypeNames;
        public static List<string> m_wallTypeNeeded;

        public static bool m_isDoor;
        public static bool m_isWindow;
        public static bool m_isOpening;
        public static double m_height_yd;
        public static double m_length_out_yd;
        public static double m_width_yd;

        public static bool m_isEqualWall;
        public static double m_width_wall;
        
        private Level m_level;
        private double m_width_core;//芯的宽度 如果是复合墙只按照第一个整更芯的宽度
        private CompoundStructure m_cs; //复合墙面数组
        private double m_len_beam;

        /// <summary>
        /// 标高数量
        /// </summary>
        public static int LevelSize { get; set; }
        
        private string familyDir1;
        private string familyDir2;
        private bool m_isDoYD;
        /// <summary>
        /// Instance field, so it is reset to true on every run, unlike the static settings above.
        /// </summary>
        private bool m_changeBeamLineToCenter = true;
        
        private bool m_isCannotCreateBeam;
        private string m_strCannotCreateBeam = "";
        private List<BeamHostClass> beamHostList;
        public bool beamHostInWall;
    }
}

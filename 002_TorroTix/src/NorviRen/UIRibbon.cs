/*
 * Holds the state of a Revit external application as fields plus one native import; no method
 * bodies appear here. Static members (tab list, login and user details, language, command data
 * service) are shared by every instance of the class, while the other fields belong to the single
 * application object. Fields without an initializer start at their default value (null, false or
 * 0) until code assigns them.
 */
#region NameSpaces
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Windows;

using Microsoft.Win32;

using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

using Newtonsoft.Json.Linq;

using OkCommand.Infrastructure;
using OkCommand.Model;
using OkCommand.Services;
using OkCommand.View;
using OkCommand.ViewModel;

using CalreRen;

using Binding = System.Windows.Data.Binding;
#endregion

namespace NorviRen
{
    [Transaction(TransactionMode.Manual)]
    public partial class UIRibbon : IExternalApplication
    {
        /// <summary>
        /// The native library is resolved on the first call, not when the add-in loads, so a
        /// missing DllTest.dll only throws DllNotFoundException when DllRegisterServer is invoked.
        /// </summary>
        [DllImport("DllTest.dll")]
        public static extern int DllRegisterServer();

        /// <summary>
        /// Kept without a dot because mDllExtension supplies it, so together they give
        /// "NorviRen.dll".
        /// </summary>
        const string mDllName = "NorviRen";
        const string mDllExtension = ".dll";

        string mDllFullName;
        string mFamilyManager;
        string mMEPDll;
        string mDecorateDll;

        string mDecorateDllF;
        string mHanger;
        string mDllEncrypt;
        string mDllDrawing;
        string mDllBrick;
        string mQTOTujian;
        string mRamp;
        string mCons;
        string mZxa;
        string mTujianModel;
        string mDecoMEP;
        string mTJKM;
        string mPCFloor;
        string mPCWall;
        string mCalreRen;
        /// <summary>
        /// Declared without an initializer, so it is null until assigned, and adding to it before
        /// then throws NullReferenceException.
        /// </summary>
        public static List<string> mBrirodorTabList;
        int isNew9Style;
        EvleTraStyle mUIStyle;

        /// <summary>
        /// Being readonly, this can only be set in a constructor of this class; otherwise it stays
        /// null.
        /// </summary>
        private readonly DockablePaneId _dpid;

        UIControlledApplication _app;
        KeyBoardListener _kbl;
        MainPage _mainDockableWindow;
        MainPage _mainSearchCmdDockableWindow;
        MainVm _mainSearchCmdVm;
        DockPanelMenuPage _dockPanelMenuWindow;
        DockPanelMenuPageViewModel _dockPanelMenuVm;
        RibbonManager _ribbonManager;
        static XmlIRevitCmdDataServices _xmlIRevitCmdDataServices;

        string mImagePath;
        const string mImageFolderName = "Images";

        public string mSystemDrawing;

        /// <summary>
        /// Both lists start empty rather than null, so items can be added without a null check.
        /// </summary>
        List<int> needDeleteFileList = new List<int>();
        List<string> deleteFileFullNameList = new List<string>();
        ExternalEvent mExtEvent;
        BRABETRA.Form_gridnumber f_gn;
        ExternalCommandData globalcmddata;

        public System.Collections.Generic.List<string> mRevitExistShortcutList;//系统目前已经存在的快捷键
        public System.Collections.Generic.List<string> existOBVAZAShortCutList;

        public string brirodorSKSetting;

        public string mHelpURLTipSC;

        /// <summary>
        /// These flags and strings start as false or null, so a user counts as not logged in until
        /// isLoggedIn is set.
        /// </summary>
        public static bool startedShowGridName;
        public static string gCellPhone;
        public static string gUserName;
        public static bool isLoggedIn;

        public int mRevitAppVer;
        string kmVersion;
        string openedDocVer;

        public static LanguageType gLanType;
        public string justClosedDocumentPathName;
        public static bool IsCybevexVersion;
    }
}

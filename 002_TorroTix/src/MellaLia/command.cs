#region Namespaces

//这是C#的系统自带的工具，就像C++中的Std、C中的stdio.h等库一样 
//导入Revit中的基本类，如 Document、XYZ等等各种操作必备工具
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Creation;
using GalaSoft.MvvmLight.Messaging;

#endregion

namespace MellaLia
{
    // 必须添加[Transaction(TransactionMode.Manual)] 否则会弹出Log全英文句子，而且创建动作，回退不掉
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    //继承接口，主程要内容
    public partial class command : IExternalCommand
    {
    }

}

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using BRIRODOR.Families;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

public class SharedParameterTool
{

    public static string kSharedParamsGroupAPI = "BRIRODOR.Families.ElementInstanceParameters";   //共享参数组的名字(相同的共享参数组名字相同才能添加到同一个组内)
    public static string kSharedParamsPath = "C:\\ProgramData\\BrabeTra\\";     //共享参数在计算机的硬盘中的路径（每个文件对应的路径都一样）
    public static string sharedParamsFileNameOrigin = "";       //共享参数文件的名字
    public static string paramValue = "";

    #region 为Revit的项目添加共享参数的方法
    /// <summary>
    /// 将参数实际作用到族实例中，也就是平时所说的为某个类别添加参数（如：为梁添加一个参数"结构材质"）
    /// </summary>
    /// <param name="catSet">记录族中包含的模型类别，如：梁、结构框架、MEP管道等</param>
    /// <param name="doc">当前操作的Revit文档</param>
    /// <param name="paramName">参数名字</param>
    /// <param name="bipg">参数的属性名组名（所属参数组名）如：结构、机械、PVC...</param>
    /// <param name="paramType">参数类型（长度："Integer"、文字："Text"、布尔值："YesNo"）</param>
    /// <param name="defGroupName">参数定义组（所属共享参数文件内部的分组分类）如：BRIRODOR_PDMIKM_PROJECT_PARAM、BRIRODOR_PDMIKM_SHARED_PARAM</param>
    /// <param name="isInstance">true表示Instance，false表示Type</param>
    /// <param name="message">用来把执行过程中相关的信息返回给调用此方法的上级</param>
    /// <returns></returns>
    public static bool AddSharedParameter(CategorySet catSet, Document doc, string paramName, BuiltInParameterGroup bipg, ParameterType paramType,
      string defGroupName, bool isInstance, bool isVisible, out string message)
    {
        message = "";

        try
        {
            //1.参数绑定的入口
            Autodesk.Revit.ApplicationServices.Application app = doc.Application;

            //2.绑定的所需参数
            BindingMap bindingMap = doc.ParameterBindings;

            //3.查找指定的项目参数（迭代器）
            DefinitionBindingMapIterator iter = bindingMap.ForwardIterator();
            while (iter.MoveNext())
            {
                #region
                Definition def = iter.Key;
                if (def.Name != paramName)
                {
                    continue;
                }
                #endregion
                else
                {
                    message = "存在此参数！";
                    return false;
                }
            }

            //4.绑定的入口关联文件，使用共享参数的重要保证：如果没有共享参数文件会报错
            DefinitionFile sharedParamsFile = GetSharedParamsFile(app);

            //5. 获得组参数
            if (sharedParamsFile.Groups == null || sharedParamsFile.Groups.Size == 0)
            {
                message += "共享参数组为空, 文件路径:" + sharedParamsFile.Filename;
                return false;
            }
            DefinitionGroup defGroup = sharedParamsFile.Groups.get_Item(defGroupName);
            if (defGroup == null)
            {
                message += "共享参数不存在, 文件路径:" + sharedParamsFile.Filename;
                return false;
            }

            //6. 检查参数中具体项目的定义，如：是否存在结构材质、结构裂缝编号参数
          
            //7. 参数为第6的返回的结果
            Definition definition = defGroup.Definitions.get_Item(paramName);
            if (definition == null)
            {
                message = "定义的项目不存在, 族文件路径:" + sharedParamsFile.Filename;
                return false;
            }
            //8. 对应许多个族类型（族实例），如：管，管接件，弯头；梁，框架，喧融；墙，体量...
            if (isInstance)
            {
                InstanceBinding instanceBinding = app.Create.NewInstanceBinding(catSet);
                if (definition == null)
                {
                    return false;
                }
                else
                {
                    //9. 绑定访问权限
                    bool result = bindingMap.Insert(definition, instanceBinding, bipg);
                    if (result == false)
                    {
                        result = bindingMap.ReInsert(definition, instanceBinding, bipg);
                        return result;
                    }
                }
            }
            else
            {
                //10. 定义其他类型的族，比如墙类别（体量、墙）就是墙类型，
                CategorySet catSet2 = app.Create.NewCategorySet();
                foreach (Category cat in catSet)
                {
                    catSet2.Insert(cat);
                }
                //10.1为Type属性赋值定义规则
                TypeBinding typeBinding = app.Create.NewTypeBinding(catSet2);

                if (definition == null)
                {
                    return false;
                }
                else
                {
                    bool result = bindingMap.Insert(definition, typeBinding, bipg);
                    if (result == false)
                    {
                        result = bindingMap.ReInsert(definition, typeBinding, bipg);
                        return result;
                    }
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
    }


    /// <summary>
    /// 为项目信息添加共享参数并写入参数值
    /// </summary>
    /// <param name="doc">文档</param>
    public static bool SaveSharedParameterValue(Document doc)
    {
        CategorySet catSet = doc.Application.Create.NewCategorySet();
        Category cat = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ProjectInformation);
        catSet.Insert(cat);
        bool result = false;
        string message;
        try
        {
            using (Transaction transaction = new Transaction(doc, "任务"))
            {
                transaction.Start();
                result = AddSharedParameter(catSet, doc, "测试信息", BuiltInParameterGroup.PG_DATA, ParameterType.Text, SharedParameterTool.kSharedParamsGroupAPI, true, true, out message);
                transaction.Commit();
            }
        }
        catch (Exception ex)
        {
            return false;
        }

        if (result || message == "存在此参数！")
        {
            ProjectInfo prjInfo = doc.ProjectInformation;
            Parameter param = prjInfo.LookupParameter("测试信息");
            if(param == null)
            {
                ExceptionHandle.BRIRODORHandle("sharedParamValue is null");
                return false;
            }
            try
            {
                using (Transaction transaction = new Transaction(doc, "任务"))
                {
                    transaction.Start();
                    if (param.StorageType == StorageType.String)
                        param.Set(paramValue);

                    transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        return false;
    }

    #region 项目信息要添加的参数
    /// <summary>
    /// 装配式构件编号
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool AddMarkToProjectInfo(Document doc, string value)
    {
        paramValue = value;
        return SaveSharedParameterValue(doc);
    }
    /// <summary>
    /// 装配式构件编号
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static string GetMarkFromProjectInfo(Document doc)
    {
        string value = "";

        ProjectInfo prj = doc.ProjectInformation;
        Parameter p = prj.LookupParameter("测试信息");
        if (p == null)
        {
            ExceptionHandle.BRIRODORHandle("value is null");
        }
        else
        {
            value = p.AsString();
        }
        return value;
    }
    #endregion

    /// <summary>
    /// 判断是否存在共享参数
    /// </summary>
    /// <param name="app"></param>
    /// <returns></returns>
    public static DefinitionFile GetSharedParamsFile(Autodesk.Revit.ApplicationServices.Application app)
    {
        try
        {
            sharedParamsFileNameOrigin = "共享参数_22-04.ini";             //共享参数文件的名字

            bool fileExist = System.IO.File.Exists(kSharedParamsPath + sharedParamsFileNameOrigin);

            #region 如果不存在共享参数，就创建一个
            if (!fileExist)
            {
                System.IO.File.Create(kSharedParamsPath + sharedParamsFileNameOrigin).Close();
            }

            #endregion
            app.SharedParametersFilename = kSharedParamsPath + sharedParamsFileNameOrigin;

            // Once SharedParameterFileName property is set
            // Open shared parameter file and return the reference 
            DefinitionFile sharedparamsFile;

            using (StreamWriter writer = new StreamWriter(kSharedParamsPath + sharedParamsFileNameOrigin))
            {
                writer.WriteLine("# This is an Autodesk Revit shared parameter file.");
                writer.WriteLine("# Do not edit manually.");
                writer.WriteLine("*META   VERSION   MINVERSION");
                writer.WriteLine("META   2   1");
                writer.WriteLine("*GROUP	ID	NAME");
                writer.WriteLine("GROUP	3	" + SharedParameterTool.kSharedParamsGroupAPI);
                writer.WriteLine("*PARAM	GUID	NAME	DATATYPE	DATACATEGORY	GROUP	VISIBLE	DESCRIPTION	USERMODIFIABLE	HIDEWHENNOVALUE");
                writer.WriteLine("PARAM   a80ef6bc-aab0-4f38-be49-4da949d168c9   测试信息  TEXT  		3  1   	1         0");
            }
            sharedparamsFile = app.OpenSharedParameterFile();
            if (sharedparamsFile == null)
            {
                ExceptionHandle.BRIRODORHandle("sharedparamsFile null");
            }
            return sharedparamsFile;
        }
        catch (Exception ex)
        {
            ExceptionHandle.BRIRODORHandle(ex.Message, ex);
        }

        return null;
    }


    /// <summary>
    /// 返回共享参数的组定义
    /// </summary>
    /// <param name="sharedParametersFile"></param>
    /// <param name="groupName"></param>
    /// <returns></returns>
    public static DefinitionGroup GetOrCreateSharedParamsGroup(DefinitionFile sharedParametersFile, string groupName)
    {
        DefinitionGroup defGroup;

        if (null != sharedParametersFile.Groups.get_Item(groupName))
        {
            defGroup = sharedParametersFile.Groups.get_Item(groupName);
        }
        else
        {
            defGroup = sharedParametersFile.Groups.Create(groupName);
        }

        return defGroup;
    }

    /// <summary>
    /// 创建外部定义
    /// </summary>
    /// <param name="defGroup"></param>
    /// <param name="defType"></param>
    /// <param name="defName"></param>
    /// <param name="visible"></param>
    /// <returns></returns>
    public static Definition GetOrCreateSharedParamsDefinition(DefinitionGroup defGroup, ParameterType defType, string defName, bool visible)
    {
        Definition definition;
        if (null != defGroup.Definitions.get_Item(defName))
        {
            definition = defGroup.Definitions.get_Item(defName);
        }
        else
        {
            ExternalDefinitionCreationOptions externalDefinitionCreationOptions = new ExternalDefinitionCreationOptions(defName, defType);
            externalDefinitionCreationOptions.Visible = visible;
            definition = defGroup.Definitions.Create(externalDefinitionCreationOptions);
        }

        return definition;
    }
    #endregion



}

using System.Collections.Generic;

/// <summary>
/// The add-in's main window; the forms read its interface language from here.
/// </summary>
public class FormMain : System.Windows.Forms.Form
{
    /// <summary>
    /// The interface language; null or "English" keeps the forms' English texts.
    /// </summary>
    public static string currentLanguage;
}

/// <summary>
/// The forms' English texts and their translations into the interface language.
/// </summary>
public static class TextTranslation
{
    public static IDictionary<string, string> initialTextDictionary = new Dictionary<string, string>
    {
        ["Please select Rvt/Rfa files:"] = "请选择Rvt/Rfa文件:",
        ["Add Files"] = "添加文件",
        ["Remove"] = "移除",
        ["OK"] = "确定",
        ["Cancel"] = "取消",
        ["Add Links: "] = "添加链接: ",
        ["Category"] = "类别",
        ["Count in View"] = "视图中数量",
        ["Select a category then delete the rest."] = "选择一个类别, 然后删除其余的。",
    };
}

namespace RevitAPIUI_ValdeLinModel
{
    /// <summary>
    /// 图纸中的CAD块实体：识别块生成族实例时，随新实例一起交给提交事件的块
    /// </summary>
    public class CADBlockEntity
    {
    }
}

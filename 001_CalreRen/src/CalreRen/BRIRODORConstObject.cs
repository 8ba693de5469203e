/*
 * Keeps four parameter names as constants, so all code that uses these parameters shares one
 * spelling.
 */
namespace CalreRen
{
    /// <summary>
    /// 构件清单编码共享参数的名称
    /// </summary>
    public static class BRIRODORConstObject
    {
        public const string PARAMPOZ_QINGDAN_CODE = "清单编码";
        public const string PARAMPOZ_QINGDAN_NAME = "清单名称";
        public const string PARAMPOZ_CLASS_FIRST = "一级分类";
        public const string PARAMPOZ_CLASS_SECOND = "二级分类";
    }
}

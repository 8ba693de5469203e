/*
 * Holds the chosen product type and its parameter flag as static state, which only SetProductType
 * changes, setting both together.
 */
namespace CalreRen
{
    /// <summary>
    /// 当前选择的产品类型
    /// </summary>
    public static class BRIRODORUtility
    {
        public static string ProductType { get; private set; }

        /// <summary>产品类型是否按参数方式使用</summary>
        public static bool IsParameter { get; private set; }

        public static void SetProductType(string product, bool isParameter)
        {
            ProductType = product;
            IsParameter = isParameter;
        }
    }
}

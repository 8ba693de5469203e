namespace BRIRODORRevitDAC
{
    public static partial class StaticVariable
    {
        /// <summary>
        /// 数据访问：缓存的数据表。
        /// </summary>
        public static CachedDataViewRelationalImplement DACAccess = new CachedDataViewRelationalImplement();
    }
}

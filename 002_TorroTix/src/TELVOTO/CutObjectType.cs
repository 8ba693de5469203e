namespace TELVOTO
{
    /// <summary>
    /// 층바닥벽몰딩 대상: 벽, 벽과 기둥, 바닥, 기둥
    /// </summary>
    public enum CutObjectType
    {
        Wall,
        WallColumn,
        Slab,
        Column
    }
}

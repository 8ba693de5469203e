namespace MiviRel
{
    /// <summary>
    /// 管线所在模型: the MEP curves are in this model or in a linked one (FormBeamHole's local and
    /// linked radios).
    /// </summary>
    public enum MEPCurveModel
    {
        Local,
        Linked
    }

    /// <summary>
    /// 开洞/套管尺寸方式: the hole size follows the pipe, or is the one specified; the casing is
    /// for a rigid (inflex) or a flexible (soft) pipe.
    /// </summary>
    public enum OpenCasingSizeMode
    {
        Auto,
        Specify,
        InflexPipe,
        SoftPipe
    }
}

namespace ARPG.Common
{
    /// <summary>
    /// 左右の向き
    /// </summary>
    public enum TypeDirection
    {
        Left,
        Right,
    }
}

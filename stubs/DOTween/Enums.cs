// Stand-in for DOTween's Ease, LoopType and RotateMode (DOTween's numbering; only the values in use).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear = 1,
        OutQuad = 6,
        OutCubic = 9,
        InBack = 26,
        OutBack = 27,
    }

    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
    }

    public enum RotateMode
    {
        FastBeyond360 = 1,
    }
}

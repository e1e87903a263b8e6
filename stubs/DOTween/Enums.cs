// Stand-in for DOTween's Ease and LoopType enums.
namespace DG.Tweening
{
    public enum Ease { Linear, InQuart, OutQuart, OutQuad, OutCubic, InCubic, OutBack }

    public enum LoopType { Restart, Yoyo }
}

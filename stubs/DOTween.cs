// Stand-in for the DOTween asset (namespace DG.Tweening): LevelSelection names it and uses nothing
// in it. A namespace shows in a referenced assembly only through a type, so it holds one.
namespace DG.Tweening
{
    internal class Placeholder
    {
    }
}

// Stand-in for the GUI Animator asset (namespace GUIAnimator): LevelSelection names it and uses
// nothing in it. A namespace shows in a referenced assembly only through a type, so it holds one.
namespace GUIAnimator
{
    internal class Placeholder
    {
    }
}

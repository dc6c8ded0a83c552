/*
 * Stand-in: namespaces that the game's scripts name in using lines only (TextMesh Pro, an easing
 * package and two DOTween namespaces). Nothing in them is called.
 */
namespace TMPro
{
}

namespace Ease
{
}

namespace DG.Tweening.Core
{
}

namespace DG.Tweening.Plugins.Options
{
}

// Stand-in for the DOTween tweening library: GunSelectionHandler imports its namespace and calls nothing of it.
namespace DG.Tweening
{
}

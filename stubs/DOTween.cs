// Stand-in for DOTween: Billboard3DUIFollow imports the namespace and calls nothing in it.
namespace DG.Tweening
{
}

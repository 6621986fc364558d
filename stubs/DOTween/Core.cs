// Stand-in for DOTween's getter/setter delegates (DG.Tweening.Core), the parameter types of DOTween.To.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

/*
 * Declares one method that takes a page index to show.
 */
namespace UnityEngine.UI
{
    public interface IPage
    {
        void ShowPage(int index);

    }
}

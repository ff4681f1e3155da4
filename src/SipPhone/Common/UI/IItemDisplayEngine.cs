using SipPhone.Common.Enumerations;
using SipPhone.Common.Interfaces;

namespace SipPhone.Common.UI
{
    /// <summary>
    /// What the rows and panes of a list ask of the list's engine: the window it serves, the kind of list shown,
    /// and the picking, showing and closing of one item.
    /// </summary>
    public interface IItemDisplayEngine<U> : IItemEngine<U>
    {
        IGlobalAccess AppGA { get; }

        EnumEngineListViewType ListViewType { get; }

        void selectItem(U item);

        void showItemEdit(U item);

        void showItemView(U item);

        void actionCancel();

        void SortItems();
    }
}

namespace SipPhone.Common.Enumerations
{
    /// <summary>
    /// Which items an engine's list shows: all of them, or the favourites.
    /// </summary>
    public enum EnumEngineListViewType
    {
        elvtBase,
        elvtFav
    }
}

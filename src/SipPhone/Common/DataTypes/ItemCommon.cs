using System;

namespace SipPhone.Common.DataTypes
{
    /// <summary>
    /// What every item an item engine holds has: an id, unique among the engine's items, given a fresh value when
    /// the item is made, and a first name the detail views show.
    /// </summary>
    public class ItemCommon
    {
        public string Id = Guid.NewGuid().ToString("N");
        public string FirstName = "";
    }
}

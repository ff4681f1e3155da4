using System;
using System.Runtime.CompilerServices;
using SipPhone.App.Enums;
using SipPhone.Common.Contacts;

namespace SipPhone.App.DataTypes
{
    /// <summary>
    /// One account's registration and online state as the views read it.
    /// </summary>
    public interface IAppAccInfo
    {
        int Id { get; }
        bool IsDefault { get; }
        string AccUri { get; }
        bool HasRegistration { get; }
        int Expires { get; }
        pjsip_status_code Status { get; }
        int RegLastErr { get; }
        string StatusText { get; }
        bool OnlineStatus { get; }
        string OnlineStatusText { get; }
        bool LoginChanged { get; }
        string Name { get; }
        string Domain { get; }
        string LongName { get; }
        string DispName { get; }
    }

    /// <summary>
    /// A recording of one or more calls: the file the engine writes, its engine id (Rec_id, -1 before the engine
    /// has one), the time recorded so far and the remote party of the call it belongs to.
    /// </summary>
    public class RecordingDataItem
    {
        public TimeSpan Duration;
        public string FileName;
        public int Rec_id = -1;
        public bool IsVideo;
        public Contact Contact;
        public string Address;
        public bool AddressInt;
        public string Username;
        public DateTime DateEdited;
        public bool Is_on;
        public bool Destroy;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingDataItem()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingDataItem(RecordingDataItem source)
        {
            source.CopyTo(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(RecordingDataItem target)
        {
            target.Duration = Duration;
            target.FileName = FileName;
            target.Rec_id = Rec_id;
            target.IsVideo = IsVideo;
            target.Contact = Contact;
            target.Address = Address;
            target.AddressInt = AddressInt;
            target.Username = Username;
            target.DateEdited = DateEdited;
            target.Is_on = Is_on;
            target.Destroy = Destroy;
        }
    }

    /// <summary>
    /// A WAV file playing for a call: the engine's player id and what to call when playing starts and stops.
    /// </summary>
    public class WavPlayerData
    {
        public string Call_id;
        public int Player_id;
        public Action PlayStarted;
        public Action PlayStopped;
    }

    /// <summary>
    /// A name with a number, such as a codec with its priority.
    /// </summary>
    public class IntStrData
    {
        public int Int;
        public string Name;
    }
}

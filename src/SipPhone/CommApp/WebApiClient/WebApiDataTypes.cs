using System;
using System.Collections.Generic;

namespace SipPhone.CommApp.WebApiClient
{
    /// <summary>One phone number or profile of a contact as the program sends it to the web service.</summary>
    public class CTitemShort
    {
        public string label;
        public int type;
        public string value;
        public string countryCode;
    }

    /// <summary>One phone number or profile of a contact as the web service returns it; a non-empty login marks a profile.</summary>
    public class CTitem : CTitemShort
    {
        public string login;
        public string firstName;
        public string lastName;
        public string email;
        public string city;
        public string country;
    }

    /// <summary>A new contact sent to the web service.</summary>
    public class CTcontactAdd
    {
        public string firstName;
        public string lastName;
        public int favorite;
        public List<CTitemShort> items = new List<CTitemShort>();
    }

    /// <summary>A changed contact sent to the web service, named by its server id.</summary>
    public class CTcontactChange : CTcontactAdd
    {
        public int id;
    }

    /// <summary>The server id of a contact to delete.</summary>
    public class CTcontactDelete
    {
        public int id;
    }

    /// <summary>A contact as the web service keeps it.</summary>
    public class CTcontact
    {
        public int id;
        public string firstName;
        public string lastName;
        public int favorite;
        public List<CTitem> items = new List<CTitem>();
    }

    /// <summary>The user's personal data: the profile fields plus the time zone.</summary>
    public class CTpresonalData : ProfileApi.ContactClass
    {
        public string tz;
    }

    /// <summary>A login whose avatar changed; sorted by login.</summary>
    public class ATcheck : IComparable<ATcheck>
    {
        public string l;

        public int CompareTo(ATcheck other)
        {
            return string.CompareOrdinal(l, other == null ? null : other.l);
        }
    }

    /// <summary>One rate; a negative value means the service has no rate.</summary>
    public class CRrate
    {
        public double r;
    }

    /// <summary>The call rate (cr) and the message rate (sr) of one number.</summary>
    public class CRnumber
    {
        public CRrate cr = new CRrate();
        public CRrate sr = new CRrate();
    }

    /// <summary>One SIP server and the number prefix it serves.</summary>
    public class BOneServer
    {
        public string dns;
        public string prefix;
    }

    /// <summary>The servers the program is to use and the TURN server.</summary>
    public class BServers
    {
        public List<BOneServer> servers = new List<BOneServer>();
        public string turn;
    }

    /// <summary>The answer to hello: the lowest program version the service accepts.</summary>
    public class HData
    {
        public string mv;
    }

    /// <summary>The answer to authorize: the SIP login and its password.</summary>
    public class CTauthorize
    {
        public string l;
        public string p;
    }

    /// <summary>The account balance.</summary>
    public class CTbalance
    {
        public double bv;
    }
}

namespace ProfileApi
{
    /// <summary>The user's profile; "NULL" in a field clears it on the server.</summary>
    public class ContactClass
    {
        public string fn;
        public string ln;
        public string un;
        public string em;
        public string co;
        public string cc;
        public string ci;
        public string sx;
        public string bd;
        public string sp;
        public string pn;
    }
}

/*
 * Parses a contact line, such as a SIP header value, into a display name, URI, identity and
 * domain, all inside the constructor; afterwards the object is only read through its getters. The
 * quoted part gives the name. The text after "sip:", up to '>', gives the URI, which is trimmed of
 * parameters and split at '@'. An "INT" prefix on the identity is stripped and flagged, and the
 * stripped identity can stand in for the name.
 */
using System;
using System.Text.RegularExpressions;

namespace SipPhone.Common.Contacts
{
    public class ContactExtractor
    {
        protected string defLine;
        private string username;
        private string uri;
        private string ident;
        private string domain;
        private bool isInt;

        private ContactExtractor()
        {
        }

        public ContactExtractor(string newDefLine)
        {
            defLine = newDefLine;
        
            // name stored between "..."
            int posn1 = defLine.IndexOf("\"");
            int posn2 = -1;
            if (posn1 >= 0)
            {
                posn2 = defLine.IndexOf("\"", posn1 + 1);
            }

            if (posn2 > 1)
            {
                username = defLine.Substring(posn1 + 1, posn2 - 1 - posn1);
                // An all-digit name longer than two characters is treated as a phone number and
                // gets a leading '+', e.g. "12345" becomes "+12345".
                if (username.Length > 2 &&
                    Regex.IsMatch(username, "^[0-9]+$") &&
                    '+' != username[0])
                {
                    username = "+" + username;
                }
            }
            else
            {
                username = "";
            }

            // uri stored between '<' '>' or after "sip:"
            posn1 = defLine.IndexOf("sip:");
            if (posn1 >= 0)
            {
                posn2 = defLine.IndexOf(">", posn1 + 1);
            }
            else
            {
                posn2 = -1;
            }

            // The check requires at least one character between "sip:" and '>': for "\"Bob\"
            // <sip:100@host>" the URI becomes "100@host". With no '>', the rest of the line is
            // used; with no "sip:", the whole line is.
            if (posn2 > posn1 + 5)
            {
                uri = defLine.Substring(posn1 + 4, posn2 - 4 - posn1);
            }
            else if (posn1 >= 0)
            {
                uri = defLine.Substring(posn1 + 4);
            }
            else
            {
                uri = defLine;
            }

            // An empty URI returns early, leaving Ident and Domain null and IsInt false.
            if (String.IsNullOrEmpty(uri))
            {
                return;
            }

            // The URI is cut at whichever ends later, the first ';' or the end of "user=phone":
            // "100@host;transport=udp" becomes "100@host", while "100@host;user=phone" is kept
            // whole.
            posn2 = uri.IndexOf(";");
            int posn3 = uri.IndexOf("user=phone");
            if (posn3 > 0)
            {
                posn3 += 10;
            }
            posn2 = Math.Max(posn2, posn3);
            if (posn2 > 0)
            {
                uri = uri.Substring(0, posn2);
            }
            if (String.IsNullOrEmpty(uri))
            {
                return;
            }

            posn1 = uri.IndexOf("@");
            // Without a '@' that has text on both sides, the whole URI becomes the identity, Uri
            // is cleared and Domain stays null.
            if (posn1 > 0 && posn1 < uri.Length - 1)
            {
                ident = uri.Substring(0, posn1);
                domain = uri.Substring(posn1 + 1);
            }
            else
            {
                ident = uri;
                uri = "";
            }

            if (0 == ident.ToUpperInvariant().IndexOf("INT"))
            {
                ident = ident.Substring(3);
                isInt = true;
            }
            // For example, "int200@host" with no quoted name gives both Ident and Username "200".
            if (String.IsNullOrEmpty(username) && isInt)
            {
                username = ident;
            }
        }

        /// <summary>
        /// Reparses the source line, then keeps the source's username in place of the parsed one.
        /// </summary>
        public ContactExtractor(ContactExtractor source) 
            : this(source.defLine)
        {
            username = source.username;
        }
        
        public string DefLine
        {
            get
            {
                return defLine;
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
        }

        public bool HaveUsername
        {
            get
            {
                return !String.IsNullOrEmpty(username);
            }
        }

       public string Uri
        {
            get
            {
                return uri;
            }
        }

        public bool HaveUri
        {
            get
            {
                return !String.IsNullOrEmpty(uri);
            }
        }

        public string Ident
        {
            get
            {
                return ident;
            }
        }

        public bool HaveIdent
        {
            get
            {
                return !String.IsNullOrEmpty(ident);
            }
        }

       public string Domain
        {
            get
            {
                return domain;
            }
        }

        public bool HaveDomain
        {
            get
            {
                return !String.IsNullOrEmpty(domain);
            }
        }

        public bool IsInt
        {
            get
            {
                return isInt;
            }
        }
    };
};

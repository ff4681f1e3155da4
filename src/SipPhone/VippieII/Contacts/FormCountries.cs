using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using PhoneNumbers;
using SipPhone.Common.Logger;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII.Contacts
{
    /// <summary>A country picked from the country list: its flag, code, calling code and name.</summary>
    public class CountryClickedEventArgs : EventArgs
    {
        public CountryClickedEventArgs(Bitmap image, string acronym, string number, string name)
        {
            Image = image;
            Acronym = acronym;
            Number = number;
            Name = name;
        }

        public Bitmap Image { get; private set; }

        public string Acronym { get; private set; }

        public string Number { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The list of countries (from the system's regions, with their calling codes) that the
    /// profile panels pick a country from. One handler at a time receives the picked country.
    /// </summary>
    public class FormCountries : Form
    {
        private class Country
        {
            public string Acronym;
            public string Name;
            public string Number;
        }

        private readonly List<Country> countries = new List<Country>();
        private readonly ListBox list = new ListBox();
        private EventHandler<CountryClickedEventArgs> countryClicked;
        private bool showNumber = true;

        public FormCountries()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(260, 300);
            list.Dock = DockStyle.Fill;
            list.Click += new EventHandler(List_Click);
            Controls.Add(list);
            Deactivate += delegate { Hide(); };
        }

        /// <summary>Whether the list shows each country's calling code beside its name.</summary>
        public bool ShowNumber
        {
            get { return showNumber; }
            set
            {
                if (showNumber == value)
                    return;
                showNumber = value;
                FillList();
            }
        }

        /// <summary>Fills the list with the system's regions that have a calling code, by name.</summary>
        public void initialize(IVippieIIGlobalAccess access)
        {
            countries.Clear();
            PhoneNumberUtil phoneUtil = PhoneNumberUtil.GetInstance();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                int callingCode = phoneUtil.GetCountryCodeForRegion(region.TwoLetterISORegionName);
                if (callingCode == 0 || countries.Any(c => c.Acronym == region.TwoLetterISORegionName))
                    continue;
                countries.Add(new Country { Acronym = region.TwoLetterISORegionName, Name = region.EnglishName, Number = callingCode.ToString() });
            }
            countries.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCulture));
            FillList();
        }

        /// <summary>Makes the given handler the only one told of the next picked country.</summary>
        public FormCountries getReplacingClicked(EventHandler<CountryClickedEventArgs> handler)
        {
            countryClicked = handler;
            return this;
        }

        /// <summary>The flag of the country with this code; null for an unknown code.</summary>
        public Bitmap getFlagForAcronim(string acronym)
        {
            return Find(acronym) == null ? null : BlankImage.Create(16, 11);
        }

        /// <summary>The name of the country with this code; empty for an unknown code.</summary>
        public string getNameForAcronym(string acronym)
        {
            Country country = Find(acronym);
            return country == null ? "" : country.Name;
        }

        /// <summary>
        /// The country code of an international number (with or without its leading + or 00), also
        /// given in acronym; number receives the country's calling code. Empty when no country fits.
        /// </summary>
        public string getAcronimForNumber(string phoneNumber, ref string acronym, ref string number)
        {
            string digits = new string((phoneNumber ?? "").Where(char.IsDigit).ToArray());
            if (digits.StartsWith("00"))
                digits = digits.Substring(2);
            try
            {
                PhoneNumberUtil phoneUtil = PhoneNumberUtil.GetInstance();
                PhoneNumber parsed = phoneUtil.Parse("+" + digits, "ZZ");
                string region = phoneUtil.GetRegionCodeForNumber(parsed);
                if (Find(region) == null)
                    return "";
                acronym = region;
                number = parsed.CountryCode.ToString();
                return region;
            }
            catch (NumberParseException ex)
            {
                CommonLogger.Debug("FormCountries, getAcronimForNumber: " + ex.Message);
                return "";
            }
        }

        private Country Find(string acronym)
        {
            return countries.FirstOrDefault(c => string.Equals(c.Acronym, acronym, StringComparison.OrdinalIgnoreCase));
        }

        private void FillList()
        {
            list.Items.Clear();
            foreach (Country country in countries)
            {
                list.Items.Add(showNumber ? country.Name + " (+" + country.Number + ")" : country.Name);
            }
        }

        private void List_Click(object sender, EventArgs e)
        {
            if (list.SelectedIndex < 0)
                return;
            Country country = countries[list.SelectedIndex];
            Hide();
            if (countryClicked != null)
                countryClicked(this, new CountryClickedEventArgs(getFlagForAcronim(country.Acronym), country.Acronym, country.Number, country.Name));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AppShared;
using ContactHistory.Controls;
using DevExpress.XtraEditors;
using SipPhone.CommApp.WebApiClient;
using SipPhone.Common.Interfaces;
using SipPhone.Common.Logger;
using SipPhone.Common.UI;
using SipPhone.VippieII.Common;
using SipPhone.VippieII.WebApi;

namespace SipPhone.Common.Contacts.ContactList
{
    public static partial class GroupsSubControl
    {
        /// <summary>
        /// A row of the contacts list: the avatar, the name with the presence, the first number and a star for a
        /// favourite. A click shows the
        /// contact, a double click calls it; the row can be dragged to the bin, its star (a favourite's) too, and
        /// the favourites star dropped on it makes the contact a favourite.
        /// </summary>
        public class TopButtons : ContactItemDisplayBase
        {
            private readonly Label lblName = new Label();
            private readonly Label lblInfo = new Label();
            private readonly Label lblStar = new Label();
            private readonly PictureBox picAvatar = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.Zoom };

            public TopButtons()
            {
                Size = new Size(260, 40);
                lblStar.Dock = DockStyle.Right;
                lblStar.Width = 24;
                lblName.Dock = DockStyle.Top;
                lblName.Font = new Font(Font, FontStyle.Bold);
                lblInfo.Dock = DockStyle.Fill;
                Controls.AddRange(new Control[] { lblInfo, lblName, lblStar, picAvatar });
                foreach (Control part in new Control[] { this, lblName, lblInfo, lblStar, picAvatar })
                {
                    part.AllowDrop = true;
                    part.DragEnter += (s, e) => e.Effect = StarOf(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
                    part.DragDrop += TopButtons_DragDrop;
                    if (part == lblStar)
                        continue;
                    part.Click += (s, e) => ((IItemDisplayEngine<Contact>)engine).showItemEdit(item);
                    part.DoubleClick += (s, e) => CallContact(engine, item);
                    DragOnMove(part, () => new AppDragData(EnumAppDragData.eaddContact, item.Id, NameOf(item), AddressOf(item)));
                }
                DragOnMove(lblStar, () => item.Rank > 0 ? new AppDragData(EnumAppDragData.eaddStar, item.Id, NameOf(item), AddressOf(item)) : null);
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = WithStatus(NameOf(item), LoginOf(item));
                lblInfo.Text = AddressOf(item);
                lblStar.Text = item.Rank > 0 ? "\u2605" : "";
                ShowAvatar(picAvatar, item);
            }

            private static AppDragData StarOf(DragEventArgs e)
            {
                AppDragData data = e.Data.GetData(typeof(AppDragData)) as AppDragData;
                return data != null && data.DataType == EnumAppDragData.eaddStar ? data : null;
            }

            /// <summary>
            /// The favourites star dropped on the row raises the contact's rank by one, as a star dropped on the
            /// bin lowers it: the list is updated and the change sent to the web service.
            /// </summary>
            private void TopButtons_DragDrop(object sender, DragEventArgs e)
            {
                CommonLogger.Debug("GroupsSubControl.TopButtons, DragDrop(object, DragEventArgs): called");
                if (StarOf(e) == null || item == null)
                    return;
                e.Effect = DragDropEffects.None;
                Contact contact = item;
                IItemDisplayEngine<Contact> contacts = (IItemDisplayEngine<Contact>)engine;
                contact.Rank++;
                contacts.itemAddOrUpdate(contact);
                contacts.SortItems();
                IVippieIIWebApi webApi = contacts.AppGA as IVippieIIWebApi;
                if (webApi != null)
                    webApi.updateContactWebApi(contact);
            }
        }

        /// <summary>
        /// A row of the contact picker: a check box with the contact's name; a click picks the contact or takes it
        /// back.
        /// </summary>
        public class SelectTopButtons : ContactItemDisplayBase
        {
            private readonly CheckBox chkContact = new CheckBox();

            public SelectTopButtons()
            {
                Size = new Size(230, 26);
                chkContact.Dock = DockStyle.Fill;
                chkContact.AutoCheck = false;
                chkContact.Click += (s, e) => ((IItemDisplayEngine<Contact>)engine).selectItem(item);
                Controls.Add(chkContact);
            }

            public override void updateThisView()
            {
                chkContact.Text = NameOf(item);
                chkContact.Checked = Checked;
            }
        }

        /// <summary>
        /// The contact's view pane: its avatar, name and addresses in the grey details area, with buttons for the
        /// window's default action (a call) and alternate action (a message) and one that opens the edit pane.
        /// </summary>
        public class ViewModes : ContactItemDisplayBase
        {
            private readonly ContactViewDetails details = new ContactViewDetails();
            private readonly Label lblName = TitleLabel();
            private readonly Label lblAddresses = new Label();
            private readonly PictureBox picAvatar = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.Zoom };

            public event EventHandler DefaultActionClick;

            public event EventHandler AlternateActionClick;

            public ViewModes()
            {
                lblAddresses.Dock = DockStyle.Fill;
                details.Dock = DockStyle.Top;
                details.Controls.AddRange(new Control[] { lblAddresses, lblName, picAvatar });
                Button btnCall = new Button { Text = "Call", Dock = DockStyle.Left };
                Button btnMessage = new Button { Text = "Message", Dock = DockStyle.Left };
                Button btnEdit = new Button { Text = "Edit", Dock = DockStyle.Left };
                btnCall.Click += (s, e) => { if (DefaultActionClick != null) DefaultActionClick(this, e); };
                btnMessage.Click += (s, e) => { if (AlternateActionClick != null) AlternateActionClick(this, e); };
                btnEdit.Click += btnEdit_Click;
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnEdit, btnMessage, btnCall });
                Controls.AddRange(new Control[] { buttons, details });
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = WithStatus(NameOf(item), LoginOf(item));
                ShowAvatar(picAvatar, item);
                lblAddresses.Text = string.Join(Environment.NewLine, item.Phones.Select(p => p.Name + ": " + p.Number)
                    .Concat(item.Profiles.Select(p => p.Login + " " + p.Value)));
            }

            private void btnEdit_Click(object sender, EventArgs e)
            {
                // Closing this pane lets go of the contact, so it is taken first.
                Contact contact = item;
                IItemDisplayEngine<Contact> contacts = (IItemDisplayEngine<Contact>)engine;
                contacts.actionCancel();
                contacts.showItemView(contact);
            }
        }

        /// <summary>
        /// The contact's edit pane: its first and last name and its first number; saving puts a changed copy in the
        /// lists and sends it to the web service.
        /// </summary>
        public class EditModes : ContactItemDisplayBase
        {
            private readonly TextEdit txtFirstName = new TextEdit();
            private readonly TextEdit txtLastName = new TextEdit();
            private readonly TextEdit txtNumber = new TextEdit();

            public EditModes()
            {
                Button btnSave = new Button { Text = "Save", Dock = DockStyle.Left };
                Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Left };
                btnSave.Click += btnSave_Click;
                btnCancel.Click += (s, e) => ((IItemDisplayEngine<Contact>)engine).actionCancel();
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });
                txtFirstName.Dock = txtLastName.Dock = txtNumber.Dock = DockStyle.Top;
                Controls.AddRange(new Control[] { buttons, txtNumber, txtLastName, txtFirstName });
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                txtFirstName.Text = item.FirstName;
                txtLastName.Text = item.LastName;
                ContactItemPhone phone = item.Phones.FirstOrDefault();
                txtNumber.Text = phone != null ? phone.Number : "";
            }

            private void btnSave_Click(object sender, EventArgs e)
            {
                CommonLogger.Debug("GroupsSubControl.EditModes, btnSave_Click(object, EventArgs): called");
                IItemDisplayEngine<Contact> contacts = (IItemDisplayEngine<Contact>)engine;
                Contact changed = new Contact(item);
                changed.FirstName = txtFirstName.Text.Trim();
                changed.LastName = txtLastName.Text.Trim();
                changed.DisplayName = (changed.FirstName + " " + changed.LastName).Trim();
                // The copy shares its phones with the contact, so the first one is replaced, not changed.
                string number = NumberUtils.cleanNumber(txtNumber.Text);
                if (number.Length > 0)
                {
                    ContactItemPhone old = changed.Phones.FirstOrDefault() ?? new ContactItemPhone(changed.Id, "", 0, EnumPhoneType.Mobile, "", true, false, 0.05);
                    List<ContactItemPhone> others = changed.Phones.Skip(1).ToList();
                    changed.Phones.Clear();
                    changed.Phones.itemAddEnd(new ContactItemPhone(old.ContactID, number, old.Rank, old.PhoneType, number, old.CanSMS, old.CanVideo, old.Pricing));
                    others.ForEach(changed.Phones.itemAddEnd);
                }
                contacts.itemAddOrUpdate(changed);
                IVippieIIWebApi webApi = contacts.AppGA as IVippieIIWebApi;
                if (webApi != null)
                    webApi.updateContactWebApi(changed);
                contacts.actionCancel();
            }
        }

        /// <summary>
        /// The contact picker: the picker's list is placed in its top panel; under it, Call, OK and Cancel buttons.
        /// </summary>
        public class SelectContactSubControl : XtraUserControl
        {
            private readonly PanelControl pnlTop = new PanelControl();

            public event EventHandler MakeCallClick;

            public event EventHandler ContactSelected;

            public event EventHandler CancelClick;

            public SelectContactSubControl()
            {
                Button btnCall = new Button { Text = "Call", Dock = DockStyle.Left };
                Button btnOK = new Button { Text = "OK", Dock = DockStyle.Right };
                Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right };
                btnCall.Click += (s, e) => { if (MakeCallClick != null) MakeCallClick(this, e); };
                btnOK.Click += (s, e) => { if (ContactSelected != null) ContactSelected(this, e); };
                btnCancel.Click += (s, e) => { if (CancelClick != null) CancelClick(this, e); };
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnOK, btnCancel, btnCall });
                pnlTop.Dock = DockStyle.Fill;
                Controls.AddRange(new Control[] { pnlTop, buttons });
            }

            /// <summary>
            /// The panel that holds the picker's list.
            /// </summary>
            public Control TopPanelControl()
            {
                return pnlTop;
            }
        }

        /// <summary>
        /// The add-contact page: a search of the service's users, whose picked result fills the page, and a first
        /// name, a last name and a number, sent to the web service as a new contact, which then comes back into the
        /// contact lists.
        /// </summary>
        public class AddContactSubControl : XtraUserControl
        {
            private readonly TextEdit txtSearch = new TextEdit();
            private readonly ListBox lstFound = new ListBox();
            private readonly TextEdit txtFirstName = new TextEdit();
            private readonly TextEdit txtLastName = new TextEdit();
            private readonly TextEdit txtNumber = new TextEdit();
            private readonly Label lblError = new Label();
            private List<CTcontact> found = new List<CTcontact>();
            private IGlobalAccess globalAccess;
            private IPlaceholder placeholder;

            /// <summary>A found user was picked: the window puts the name (Label) on the page.</summary>
            public event EventHandler<LabelEditEventArgs> AddContactNameRequested;

            public AddContactSubControl()
            {
                Button btnSave = new Button { Text = "Save", Dock = DockStyle.Left };
                Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Left };
                Button btnSearch = new Button { Text = "Search", Dock = DockStyle.Right };
                btnSave.Click += btnSave_Click;
                btnCancel.Click += (s, e) => closePage();
                btnSearch.Click += btnSearch_Click;
                lstFound.SelectedIndexChanged += lstFound_SelectedIndexChanged;
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });
                Panel search = new Panel { Dock = DockStyle.Top, Height = 24 };
                txtSearch.Dock = DockStyle.Fill;
                search.Controls.AddRange(new Control[] { txtSearch, btnSearch });
                lblError.Dock = lstFound.Dock = txtFirstName.Dock = txtLastName.Dock = txtNumber.Dock = DockStyle.Top;
                lstFound.Height = 80;
                lblError.ForeColor = Color.Red;
                Controls.AddRange(new Control[] { lblError, buttons, txtNumber, txtLastName, txtFirstName, lstFound, search });
            }

            public void SetGlobalAccess(IGlobalAccess newGlobalAccess)
            {
                globalAccess = newGlobalAccess;
            }

            public void SetPlaceholder(IPlaceholder newPlaceholder)
            {
                placeholder = newPlaceholder;
            }

            /// <summary>
            /// Fills the page from the contact (an unknown caller, say), or empties it when there is none.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void initialize(Contact contact)
            {
                CommonLogger.Debug("GroupsSubControl.AddContactSubControl, initialize(Contact): called");
                cleanup();
                if (contact != null)
                {
                    txtFirstName.Text = contact.Unknown ? "" : contact.FirstName;
                    txtLastName.Text = contact.Unknown ? "" : contact.LastName;
                    ContactItemPhone phone = contact.Phones.FirstOrDefault();
                    txtNumber.Text = phone != null ? phone.Number : "";
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void cleanup()
            {
                txtSearch.Text = txtFirstName.Text = txtLastName.Text = txtNumber.Text = lblError.Text = "";
                found = new List<CTcontact>();
                lstFound.Items.Clear();
            }

            /// <summary>Looks the typed name, number or e-mail up among the service's users; an empty one is refused.</summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void btnSearch_Click(object sender, EventArgs e)
            {
                CommonLogger.Debug("GroupsSubControl.AddContactSubControl, btnSearch_Click(object, EventArgs): called");
                IVippieIIWebApi webApi = globalAccess as IVippieIIWebApi;
                if (webApi == null || txtSearch.Text.Trim().Length == 0)
                {
                    lblError.Text = "Enter a name, number or e-mail to search for.";
                    return;
                }
                lblError.Text = "";
                webApi.searchContacts(txtSearch.Text.Trim(), searchContacts_Result, this);
            }

            /// <summary>Lists the users the search found, each with its name and number.</summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void searchContacts_Result(WebApiDataSearch request)
            {
                CommonLogger.Debug("GroupsSubControl.AddContactSubControl, searchContacts_Result(WebApiDataSearch): called, ResCode: " + request.ResCode);
                lstFound.Items.Clear();
                found = request.ResCode == 200 && request.getContacts() != null ? request.getContacts() : new List<CTcontact>();
                foreach (CTcontact contact in found)
                    lstFound.Items.Add((contact.firstName + " " + contact.lastName).Trim() + "  " + (contact.items.Count > 0 ? contact.items[0].value : ""));
                lblError.Text = found.Count == 0 ? "No one was found." : "";
            }

            /// <summary>A picked user fills the page: the window puts the name on it, then the number is set.</summary>
            private void lstFound_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (lstFound.SelectedIndex < 0)
                    return;
                CTcontact picked = found[lstFound.SelectedIndex];
                if (AddContactNameRequested != null)
                    AddContactNameRequested(this, new LabelEditEventArgs(lstFound.SelectedIndex, (picked.firstName + " " + picked.lastName).Trim()));
                txtNumber.Text = picked.items.Count > 0 ? picked.items[0].value : "";
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void btnSave_Click(object sender, EventArgs e)
            {
                CommonLogger.Debug("GroupsSubControl.AddContactSubControl, btnSave_Click(object, EventArgs): called");
                CTcontactAdd contact = new CTcontactAdd { firstName = txtFirstName.Text.Trim(), lastName = txtLastName.Text.Trim() };
                string number = NumberUtils.cleanNumber(txtNumber.Text);
                if (number.Length > 0)
                    contact.items.Add(new CTitemShort { label = EnumPhoneType.Mobile.ToString(), value = number });
                IVippieIIWebApi webApi = globalAccess as IVippieIIWebApi;
                // The web service takes a contact only with a first name.
                if (webApi == null || !webApi.addContactWebApi(contact))
                {
                    lblError.Text = "Enter a first name.";
                    return;
                }
                closePage();
            }

            /// <summary>
            /// Gives the right panel back to the window, which takes the page away.
            /// </summary>
            private void closePage()
            {
                Control page = Parent;
                if (placeholder != null && page != null)
                {
                    placeholder.emptyPlaceholder(page);
                    placeholder.restorePlaceholder(page);
                }
            }
        }

        private static void CallContact(IItemEngine<Contact> engine, Contact contact)
        {
            IVippieIIGlobalAccess window = ((IItemDisplayEngine<Contact>)engine).AppGA as IVippieIIGlobalAccess;
            if (window != null && contact != null)
                window.vgaCallContactAudio(contact, false);
        }
    }
}

using System;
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
        /// A row of the contacts list: the name, the first number and a star for a favourite. A click shows the
        /// contact, a double click calls it; the row can be dragged to the bin, its star (a favourite's) too, and
        /// the favourites star dropped on it makes the contact a favourite.
        /// </summary>
        public class TopButtons : ContactItemDisplayBase
        {
            private readonly Label lblName = new Label();
            private readonly Label lblInfo = new Label();
            private readonly Label lblStar = new Label();

            public TopButtons()
            {
                Size = new Size(260, 40);
                lblStar.Dock = DockStyle.Right;
                lblStar.Width = 24;
                lblName.Dock = DockStyle.Top;
                lblName.Font = new Font(Font, FontStyle.Bold);
                lblInfo.Dock = DockStyle.Fill;
                Controls.AddRange(new Control[] { lblInfo, lblName, lblStar });
                foreach (Control part in new Control[] { this, lblName, lblInfo, lblStar })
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
                lblName.Text = WithStatus(NameOf(item), item.Id);
                lblInfo.Text = AddressOf(item);
                lblStar.Text = item.Rank > 0 ? "\u2605" : "";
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
        /// The contact's view pane: its name and addresses in the grey details area, with buttons that call the
        /// contact and open its edit pane.
        /// </summary>
        public class ViewModes : ContactItemDisplayBase
        {
            private readonly ContactViewDetails details = new ContactViewDetails();
            private readonly Label lblName = TitleLabel();
            private readonly Label lblAddresses = new Label();

            public ViewModes()
            {
                lblAddresses.Dock = DockStyle.Fill;
                details.Dock = DockStyle.Top;
                details.Controls.AddRange(new Control[] { lblAddresses, lblName });
                Button btnCall = new Button { Text = "Call", Dock = DockStyle.Left };
                Button btnEdit = new Button { Text = "Edit", Dock = DockStyle.Left };
                btnCall.Click += (s, e) => CallContact(engine, item);
                btnEdit.Click += btnEdit_Click;
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnEdit, btnCall });
                Controls.AddRange(new Control[] { buttons, details });
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                lblName.Text = WithStatus(NameOf(item), item.Id);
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
        /// The contact's edit pane: its first and last name; saving puts a changed copy in the lists and sends it
        /// to the web service.
        /// </summary>
        public class EditModes : ContactItemDisplayBase
        {
            private readonly TextEdit txtFirstName = new TextEdit();
            private readonly TextEdit txtLastName = new TextEdit();

            public EditModes()
            {
                Button btnSave = new Button { Text = "Save", Dock = DockStyle.Left };
                Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Left };
                btnSave.Click += btnSave_Click;
                btnCancel.Click += (s, e) => ((IItemDisplayEngine<Contact>)engine).actionCancel();
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });
                txtFirstName.Dock = txtLastName.Dock = DockStyle.Top;
                Controls.AddRange(new Control[] { buttons, txtLastName, txtFirstName });
            }

            public override void updateThisView()
            {
                if (item == null)
                    return;
                txtFirstName.Text = item.FirstName;
                txtLastName.Text = item.LastName;
            }

            private void btnSave_Click(object sender, EventArgs e)
            {
                CommonLogger.Debug("GroupsSubControl.EditModes, btnSave_Click(object, EventArgs): called");
                IItemDisplayEngine<Contact> contacts = (IItemDisplayEngine<Contact>)engine;
                Contact changed = new Contact(item);
                changed.FirstName = txtFirstName.Text.Trim();
                changed.LastName = txtLastName.Text.Trim();
                changed.DisplayName = (changed.FirstName + " " + changed.LastName).Trim();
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
        /// The add-contact page: a first name, a last name and a number, sent to the web service as a new contact,
        /// which then comes back into the contact lists.
        /// </summary>
        public class AddContactSubControl : XtraUserControl
        {
            private readonly TextEdit txtFirstName = new TextEdit();
            private readonly TextEdit txtLastName = new TextEdit();
            private readonly TextEdit txtNumber = new TextEdit();
            private readonly Label lblError = new Label();
            private IGlobalAccess globalAccess;
            private IPlaceholder placeholder;

            public AddContactSubControl()
            {
                Button btnSave = new Button { Text = "Save", Dock = DockStyle.Left };
                Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Left };
                btnSave.Click += btnSave_Click;
                btnCancel.Click += (s, e) => closePage();
                Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30 };
                buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });
                lblError.Dock = txtFirstName.Dock = txtLastName.Dock = txtNumber.Dock = DockStyle.Top;
                lblError.ForeColor = Color.Red;
                Controls.AddRange(new Control[] { lblError, buttons, txtNumber, txtLastName, txtFirstName });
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
                txtFirstName.Text = txtLastName.Text = txtNumber.Text = lblError.Text = "";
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

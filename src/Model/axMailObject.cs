/*
 * Wraps an Outlook mail item and writes it to a file in the user's application data folder,
 * recording that file in AttachmentPath for a storing worker to move. The two static helpers turn
 * a sender or the recipients into SMTP address text. The control shows that text and uses it as
 * the folder lookup key.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Outlook;

namespace OutlookAddOn.Model
{
    public class axMailObject
    {
        public DateTime Date;
        public string To;
        public string From;
        public string Subject;
        public string Body;
        public string Cc;
        public string AttachmentPath;

        private MailItem _oMailItem;

        public axMailObject(MailItem oItem)
        {
            // 1. Copy of relevant properties
            _oMailItem = oItem;

            // 2. Save of attachment
            var strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (_oMailItem.Attachments.Count > 0)
            {
                // Outlook collections start at index 1, so only the first attachment is written,
                // using its own file name as the target name.
                var strAttachName = Path.GetFileName(_oMailItem.Attachments[1].FileName);
                // A name that is blank or only dots and spaces, e.g. "..", trims to nothing and
                // cannot serve as a file name, so the whole message is saved as an MSG file
                // instead.
                if (!string.IsNullOrWhiteSpace(strAttachName) && strAttachName.Trim().TrimEnd('.', ' ').Length > 0)
                {
                    AttachmentPath = Path.Combine(strFolder, strAttachName);
                    _oMailItem.Attachments[1].SaveAsFile(AttachmentPath);
                }
                else
                {
                    // Path.Combine adds the folder separator and the extension is appended
                    // afterwards, giving <AppData>\OutlookAddOn.MSG.
                    AttachmentPath = Path.Combine(strFolder, "OutlookAddOn") + ".MSG";
                    oItem.SaveAs(AttachmentPath, OlSaveAsType.olMSG);
                }
            }
            else
            {
                // Without attachments the whole message is saved as well.
                AttachmentPath = Path.Combine(strFolder, "OutlookAddOn") + ".MSG";
                oItem.SaveAs(AttachmentPath, OlSaveAsType.olMSG);
            }
        }

        /// <summary>
        /// Returns the SMTP e-mail address of the sender. For users of the Microsoft Exchange Server,
        /// this method returns the e-mail address of the current sender.
        /// </summary>
        /// <param name="mail">MailItem to process.</param>
        /// <returns>String value with e-mail address.</returns>
        public static string GetSenderSMTPAddress(MailItem mail)
        {
            const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
            if (mail == null)
                return string.Empty;

            string senderEmailAddress;
            // For Exchange senders (type "EX") the sender address is an Exchange address, so the
            // SMTP address is looked up. Any other type already gives the address directly.
            switch (mail.SenderEmailType)
            {
                case "EX":
                    // Stays null when the item has no Sender entry.
                    senderEmailAddress = null;
                    var oAddEntry = mail.Sender;
                    if (oAddEntry != null)
                    {
                        try
                        {
                            // Exchange users give their primary SMTP address directly. Other entry
                            // types are asked for the SMTP address property by its MAPI schema
                            // name.
                            if (oAddEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ||
                                oAddEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry)
                            {
                                var exchUser = oAddEntry.GetExchangeUser();
                                senderEmailAddress = exchUser != null ? exchUser.PrimarySmtpAddress : null;
                            }
                            else
                            {
                                senderEmailAddress = oAddEntry.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
                            }
                        }
                        catch
                        {
                            // A failing Exchange lookup returns null, unlike a null mail, which
                            // returns an empty string.
                            return null;
                        }
                    }
                    break;
                default:
                    senderEmailAddress = mail.SenderEmailAddress;
                    break;
            }
            return senderEmailAddress;
        }

        public static string GetSMTPAddressForRecipients(MailItem mail)
        {
            var strBuilder = new StringBuilder();
            const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
            if (mail == null)
                return string.Empty;

            var recipients = mail.Recipients;
            string emailAddress;

            try
            {
                // Each recipient's SMTP address is followed by ';', so two recipients give "p;q;".
                // An exception on any recipient ends the loop, keeping the addresses collected so
                // far.
                foreach (Recipient recipient in recipients)
                {
                    var pa = recipient.PropertyAccessor;
                    string smtpAddress = pa.GetProperty(PR_SMTP_ADDRESS).ToString();
                    if (!string.IsNullOrEmpty(smtpAddress))
                    {
                        strBuilder.Append(smtpAddress).Append(";");
                    }
                }
            }
            catch
            {
            }

            emailAddress = strBuilder.ToString();

            // With no SMTP addresses collected, the item's To display text is used instead.
            if (string.IsNullOrEmpty(emailAddress))
            {
                emailAddress = mail.To;
            }
            if (string.IsNullOrEmpty(emailAddress))
            {
                return string.Empty;
            }
            try
            {
                // Remove last ';'
                // Cuts the trailing ';', e.g. "a@x;b@y;" becomes "a@x;b@y".
                emailAddress = strBuilder.ToString().Substring(0, emailAddress.Length - 1);
            }
            catch
            {
            }

            return emailAddress;
        }
    }
}

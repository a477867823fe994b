/*
 * Represents one address in a mailing list and validates it against its siblings. The email is
 * valid if it parses as a mail address or is all digits. It must also appear exactly once,
 * ignoring case, among the parent list's entries. For this to work, the parent's Emails must be a
 * CollectionView whose source holds EMailViewModel items.
 */
using ReactiveUI;
using System.Linq;
using System;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class EMailViewModel : ReactiveValidatedObject
    {
        private string? _email;
        private readonly MailingListViewModel _parentList;

        public EMailViewModel(MailingListViewModel parentList)
        {
            _parentList = parentList;
        }
        public EMailViewModel(MailingListViewModel parentList, string email) : this(parentList)
        {
            Email = email;
        }

        [ValidatesViaLocalizedMethod(ErrorMessageResourceName = "IsEmailValid_ErrorMessage", ErrorMessageResourceType = typeof(LocalizationResource))]
        public string? Email
        {
            get => _email;
            set => this.RaiseAndSetIfChanged(ref _email, value);
        }
        public bool IsEmailValid(string? value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;

            bool bEmailValid = true;
            try
            {
                _ = new System.Net.Mail.MailAddress(value);
            }
            catch (FormatException)
            {
                bEmailValid = false;
            }

            // Text made only of digits passes even though MailAddress rejects it.
            bool bNumeric = value.All(char.IsDigit);
            if (!bEmailValid && !bNumeric) return false;

            var count = ((System.Windows.Data.CollectionView)_parentList.Emails).SourceCollection
                .OfType<EMailViewModel>()
                .Count(t => t.Email?.ToUpper() == value.ToUpper());
            return count == 1;
        }
    }
}

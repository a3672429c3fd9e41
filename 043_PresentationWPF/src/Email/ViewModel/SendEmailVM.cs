/*
 * Backs a WPF email form by exposing the fields of an EmailMessage for binding, checking recipient
 * addresses and sending through a MailKit-based helper. The private constructor reads SMTP
 * settings from the user configuration singleton, then builds the localized texts, the helper, a
 * message prefilled with the sender, and the send command; the public constructor adds the window
 * title and close command. The To and CC setters store the list, then record per-property errors
 * that bindings read through INotifyDataErrorInfo. When sending throws, the helper's log stream is
 * appended to a timestamped file under mail_logs and that folder is shown to the user.
 */
using Kernel.dotnet;
using Kernel.dotnet.Email.Interface;
using Kernel.dotnet.Email.Model;
using Kernel.dotnet.Email.ViewModel.Base;
using Kernel.dotnet.Email.ViewModel.Helper;
using Presentation.WPF.Email.ViewModel.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Presentation.WPF.Email.ViewModel
{
    public class SendEmailVM : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Built from the process's current directory when the view model is created, not from the
        /// executable's folder; the same path appears in the failure message box.
        /// </summary>
        private readonly string _logPath = string.Format("{0}\\mail_logs", System.Environment.CurrentDirectory);
        private EmailMessage _emailMsg;
        private readonly ISendEmail _emailHelper;
        private Window _window;
        /// <summary>
        /// Passed to the helper as TimeOutLimit in ReadSmtpConfig.
        /// </summary>
        private const int _smtpConnectionTimeOutMs = 3000;
        private EmailAddressAttribute _emailAtrValidation;
        /// <summary>
        /// A key is only ever created together with its first message and removed when cleared, so
        /// every stored list holds at least one entry.
        /// </summary>
        private readonly Dictionary<string, List<string>> _errorsByPropertyName = new Dictionary<string, List<string>>();

        public List<string> ToAddresses
        {
            get
            {
                // The cast succeeds only when the message holds a List<string> or null.
                return (List<string>)EmailMessage.ToAddresses;
            }
            set
            {
                EmailMessage.ToAddresses = value;
                // The list is stored first because validation reads it back through the getter;
                // CallerMemberName supplies "ToAddresses" as the error key.
                validateEmailAddrProperty(generateWrongEmailErrorMsg);
                NotifyPropertyChanged("ToAddresses");
            }
        }

        public List<string> CCAddresses
        {
            get { return (List<string>)EmailMessage.CcAddresses; }
            set
            {
                EmailMessage.CcAddresses = value;
                // Errors for this list are kept under the key "CCAddresses", separate from the To
                // errors.
                validateEmailAddrProperty(generateWrongEmailErrorMsg);
                NotifyPropertyChanged("CCAddresses");
            }
        }

        public List<string> AttachmentsPaths
        {
            get { return (List<string>)EmailMessage.AttachmentsPaths; }
            set
            {
                EmailMessage.AttachmentsPaths = value;
                NotifyPropertyChanged("AttachmentsPaths");
            }
        }

        public string Sender
        {
            get { return EmailMessage.Sender; }
            set
            {
                EmailMessage.Sender = value;
                NotifyPropertyChanged("Sender");
            }
        }

        public string Title 
        {
            get { return EmailMessage.Title; }
            set
            {
                EmailMessage.Title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string Body
        {
            get { return EmailMessage.Body; }
            set
            {
                EmailMessage.Body = value;
                NotifyPropertyChanged("Body");
            }
        }

        public EmailMessage EmailMessage
        {
            get { return _emailMsg; }
            set
            {
                // Only the EmailMessage notification is raised, so bindings to Sender, Title, Body
                // and the lists are not told that their values changed.
                _emailMsg = value;
                NotifyPropertyChanged("EmailMessage");
            }
        }

        public Translations Translation { get; set; }

        public SendEmailCommand SendEmailCommand { get; set; }

        public CloseWindowCommand CloseWindowCommand { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private SendEmailVM()
        {
            // Read first because both the helper and the prefilled sender depend on it.
            var smtpConfig = ReadSmtpConfig();
            Translation = new Translations();
            _emailHelper = new MailKitHelper(smtpConfig);
            _emailMsg = new EmailMessage() { Sender = smtpConfig.Sender };
            SendEmailCommand = new SendEmailCommand(this);
            _emailAtrValidation = new EmailAddressAttribute();
        }

        /// <summary>
        /// Chaining to the private constructor ensures Translation exists before the window title
        /// is taken from it.
        /// </summary>
        public SendEmailVM(Window window) : this()
        {
            _window = window;
            _window.Title = Translation?.WindowTitle;
            CloseWindowCommand = new CloseWindowCommand(window);
        }

        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The localized text and the address are joined with no separator, so the address follows
        /// the message text directly.
        /// </summary>
        private String generateWrongEmailErrorMsg(string emailAddr)
        {
            return Translation.ErrorNotCorrectEmailAddress + emailAddr;
        }

        /// <summary>
        /// Uses local time to the second, so two failures within one second get the same name and
        /// the second log is appended to the first file.
        /// </summary>
        public string GetGetNewLogName()
        {
            return string.Format("mail_error_{0:yyyyMMdd_HHmmss}.log", DateTime.Now);
        }

        private SmtpConfiguration ReadSmtpConfig()
        {
            // EmailUser supplies both the login name and the sender address.
            var config = HN_UserConfiguration.GetInstance().GetSmtpConfiguration();
            return new SmtpConfiguration
            {
                EncryptionMethode = config.SslEncryption,
                Host = config.Host,
                Password = config.UserPassword,
                Port = config.Port,
                Sender = config.EmailUser,
                UserName = config.EmailUser,
                TimeOutLimit = _smtpConnectionTimeOutMs
            };
        }

        /// <summary>
        /// Any exception counts as failure; the success box appears only when the helper returns
        /// without throwing.
        /// </summary>
        public void SendEmail(EmailMessage emailMsg)
        {
            try
            {
                _emailHelper.SendEmail(emailMsg);
                MessageBox.Show(Translation.MsgSendEmailSuccess,Translation.MsgInfoTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception)
            {
                // Writes out whatever the helper logged in memory during the failed attempt.
                SaveLogFile(_emailHelper.LogMemoryStream);
                MessageBox.Show(string.Format("{0} {1} {2} {3}", 
                                    Translation.MsgSendEmailFailure, 
                                    Environment.NewLine, 
                                    Environment.NewLine, 
                                    _logPath), Translation.MsgErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SaveLogFile(MemoryStream mStream)
        {
            SaveLogFile(mStream, _logPath, GetGetNewLogName());
        }

        private void SaveLogFile(MemoryStream mStream, string filePath, string fileName)
        {
            // File.Exists returns false for a directory, so CreateDirectory runs on every save; it
            // does nothing when the folder already exists.
            if (!File.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            var fullFilePath = string.Format("{0}\\{1}", filePath, fileName);
            // Append creates the file if it is missing and otherwise adds to its end.
            using (FileStream fs = new FileStream(fullFilePath, FileMode.Append))
            {
                // WriteTo copies the stream's entire buffer regardless of its current Position.
                mStream.WriteTo(fs);
            }
        }

        #region DataErrorValidation
        /// <summary>
        /// Raised when the errors have changed for a specified property or for the entire object.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Gets all error messages for a specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>A collection of error messages.</returns>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // A property with no recorded errors yields null instead of an empty list.
            if (!_errorsByPropertyName.ContainsKey(propertyName))
            {
                return null;
            }
            return _errorsByPropertyName[propertyName];
        }

        private void OnErrorsChanged(string propertyName)
        {
            if (this.ErrorsChanged != null)
            {
                this.ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object or a specific property has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // Because every stored list is non-empty, the existence of any key means at least
                // one property has an error.
                return _errorsByPropertyName.Any();
            }
        }

        private void AddError(string propertyName, string error)
        {
            if (!_errorsByPropertyName.ContainsKey(propertyName))
            {
                _errorsByPropertyName[propertyName] = new List<string>();
            }

            // An invalid address listed twice produces the same message, so it is stored once and
            // raises a single event.
            if (!_errorsByPropertyName[propertyName].Contains(error))
            {
                _errorsByPropertyName[propertyName].Add(error);
                OnErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// The event is raised only when errors actually existed for that property.
        /// </summary>
        private void ClearErrors(string propertyName)
        {
            if (_errorsByPropertyName.ContainsKey(propertyName))
            {
                _errorsByPropertyName.Remove(propertyName);
                OnErrorsChanged(propertyName);
            }
        }

        #endregion DataErrorValidation

        #region EmailValidtion

        private void validateEmailAddrProperty(Func<string, String> generateErrorMessage, [CallerMemberName] string propertyName = "")
        {
            // Clearing first drops messages for addresses that were corrected since the last
            // check.
            ClearErrors(propertyName);

            // From the CCAddresses setter with a non-null list this checks CC; every other caller,
            // and a null CC list, checks ToAddresses.
            var addresses = propertyName == "CCAddresses" && CCAddresses != null ? CCAddresses : ToAddresses;

            addresses.Where(p => !_emailAtrValidation.IsValid(p.Trim()) && !String.IsNullOrEmpty(p))
                                         .ToList().ForEach(p =>
                                         {
                                             AddError(propertyName, generateErrorMessage(p));
                                         });
        }
        #endregion

        /// <summary>
        /// Holds every text shown by the form and its message boxes, filled once per instance in
        /// the constructor.
        /// </summary>
        public class Translations	
        {	
            public string BtnSend { get; set; }

            public string BtnCancel { get; set; }

            public string MsgErrorTitle { get; set; }

            public string MsgInfoTitle { get; set; }

            public string MsgSendEmailFailure { get; set; }

            public string MsgSendEmailSuccess { get; set; }

            public string WindowTitle { get; set; }
               
            public string LblTo { get; set; }

            public string LblCc { get; set; }

            public string LblSender { get; set; }

            public string LblTitle { get; set; }

            public string LblBody { get; set; }

            public string LblAttachment { get; set; }

            public string ErrorNotCorrectEmailAddress { get; set; }

            public Translations()
            {
                // Each text is requested from the "EMAIL_FORM" section by numeric id, with the
                // second argument as the default text.
                var translator = new HN_Localization("EMAIL_FORM");
                WindowTitle = translator.Translate(1, "__Sending email formular");
                LblTo = translator.Translate(2, "__TO:");
                LblCc = translator.Translate(3, "__CC:");
                LblSender = translator.Translate(4, "__Sender:");
                LblTitle = translator.Translate(5, "__Subject:");
                LblBody = translator.Translate(6, "__Body:");
                LblAttachment = translator.Translate(7, "__Attachments:");                
                BtnSend = translator.Translate(8, "__Send");
                BtnCancel = translator.Translate(9, "__Cancel");
                ErrorNotCorrectEmailAddress = translator.Translate(10, "__A given email is not valid!");
                MsgSendEmailSuccess = translator.Translate(11, "__Email was sent.");
                MsgSendEmailFailure = translator.Translate(12, "__Email could not be send! Sending details could be found in:");
                MsgErrorTitle = translator.Translate(13, "__Error");
                MsgInfoTitle = translator.Translate(14, "__Information");
            }
        }
    }
}

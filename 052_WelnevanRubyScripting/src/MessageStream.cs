/*
 * Collects text written as bytes into one growing string and tells listeners whenever that string
 * changes. Each Write decodes its bytes as UTF-8, appends them to a builder and refreshes the
 * cached Message. It then raises PropertyChanged for "Message". Clear empties both the builder and
 * the cache and raises the same notification.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace Welnevan.RubyScripting {
    public class MessageStream : Stream, IMessageProvider, INotifyPropertyChanged {
        public static readonly Encoding Encoding = new UTF8Encoding();

        private string _message = "";
        private StringBuilder _messageBuilder = new StringBuilder();

        public string Message { get { return _message; } }
        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override void Flush() { }
        public override long Length { get { throw new NotImplementedException("MessageStream"); } }
        public override long Position {
            get { throw new NotImplementedException("MessageStream"); }
            set { throw new NotImplementedException("MessageStream"); }
        }
        public override int Read(byte[] buffer, int offset, int count) {
            throw new NotImplementedException ("MessageStream");
        }
        public override long Seek(long offset, SeekOrigin origin) {
            throw new NotImplementedException ("MessageStream");
        }
        public override void SetLength(long value) {
            throw new NotImplementedException ("MessageStream");
        }
        /// <summary>
        /// Message is rebuilt from the builder after each append, so it always holds all text since
        /// the last Clear; writing "ab" then "c" gives "abc".
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count) {
            var message = Encoding.GetString(buffer, offset, count);
            _messageBuilder.Append(message);
            _message = _messageBuilder.ToString();
            NotifyChanged();
        }

        public void Clear() {
            _messageBuilder.Clear();
            _message = "";
            NotifyChanged();
        }

        private void NotifyChanged() {
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs ("Message"));
        }

        /// <summary>
        /// The empty default handler keeps the event from being null, so NotifyChanged can call
        /// Invoke with no null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (a, b) => { };
    }
}

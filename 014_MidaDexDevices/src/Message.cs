/*
 * A data holder for a message's subject, its content text and an optional array of parameter
 * strings. It applies no formatting or checks, and the getter returns the stored array itself, so
 * changes to that array show through.
 */
namespace MidaDex.Devices {
    public class Message {
        string _content;
        string _subject;
        private string[] _parameters;

        public string Content {
            get { return _content; }
            set { _content = value; }
        }

        public string Subject {
            get { return _subject; }
            set { _subject = value; }
        }

        public string[] Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }
    }
}

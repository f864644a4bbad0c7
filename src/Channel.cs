/*
 * Wraps a ChannelForm holding a channel type and a non-negative number, and validates both on the
 * way in. The navigator constructor takes Type from the node's Type attribute and Number from the
 * node's own text. It funnels any failure into PackageDataIncorrectException. The Form getter
 * returns the same ChannelForm that backs the properties.
 */
namespace Agilent.B1500.Transport
{
    using System;
    using System.Xml;

    public class Channel
    {
        private ChannelForm chnForm;

        public Channel(string type, int number)
        {
            this.initForm();
            this.Type = type;
            this.Number = number;
        }

        public Channel(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }
            this.initForm();
            try
            {
                // Type is set before Number. A missing Type attribute yields null, setType throws,
                // and the catch below wraps the exception.
                this.Type = this.getTypeFromXml(navigator);
                this.Number = this.getNumberFromXml(navigator);
            }
            catch (SystemException exception)
            {
                throw new ServiceInterface.PackageDataIncorrectException(exception);
            }
        }

        /// <summary>
        /// Reads the whole node text as an integer, so text "3" gives 3. Non-numeric text throws
        /// FormatException and out-of-range text throws OverflowException, both wrapped by the
        /// constructor. Negative text parses, but setNumber then rejects it.
        /// </summary>
        private int getNumberFromXml(PackageNavigator navigator)
        {
            return XmlConvert.ToInt32(navigator.Value);
        }

        private string getTextFromXml(PackageNavigator navigator, string location)
        {
            string text = null;
            PackageNavigator child = navigator.Select(location);
            if (child != null)
            {
                text = child.Value;
            }
            return text;
        }

        private string getTypeFromXml(PackageNavigator navigator)
        {
            return this.getTextFromXml(navigator, ChannelForm.TypePath);
        }

        /// <summary>
        /// The form starts with an empty Type and Number 0 until the constructor sets them.
        /// </summary>
        private void initForm()
        {
            ChannelForm form = new ChannelForm();
            form.Type = string.Empty;
            form.Number = 0;
            this.chnForm = form;
        }

        /// <summary>
        /// Zero is allowed; a negative number throws ArgumentOutOfRangeException.
        /// </summary>
        private void setNumber(int number)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            this.chnForm.Number = number;
        }

        /// <summary>
        /// Both null and empty throw ArgumentNullException.
        /// </summary>
        private void setType(string type)
        {
            if ((type == null) || (type.Length <= 0))
            {
                throw new ArgumentNullException();
            }
            this.chnForm.Type = type;
        }

        public ChannelForm Form
        {
            get
            {
                return this.chnForm;
            }
        }

        public int Number
        {
            get
            {
                return this.chnForm.Number;
            }
            set
            {
                this.setNumber(value);
            }
        }

        public string Type
        {
            get
            {
                return this.chnForm.Type;
            }
            set
            {
                this.setType(value);
            }
        }
    }
}

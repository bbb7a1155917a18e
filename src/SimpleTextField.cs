/*
 * A string holder that raises PropertyChanged for "Text" on every set, even when the value doesn't
 * change. Text starts as null.
 */
using System.ComponentModel;

namespace BaseLib
{
    /// <summary>
    /// Простой текстовый объект с событием оповещения об измении свойства Text
    /// </summary>
    public class SimpleTextField : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        private string _Text;

        public string Text
        {
            get { return _Text; }
            set
            {
                _Text = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }
    }
}

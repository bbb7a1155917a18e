/*
 * An integer holder that raises PropertyChanged for "Value" on every set, even when the value
 * doesn't change. The constructor writes the field directly, so no event fires for the starting
 * value.
 */
using System.ComponentModel;

namespace BaseLib
{
    /// <summary>
    /// Простой целочисленный объект с событием оповещения об измении свойства Value
    /// </summary>
    public class SimpleIntField : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        private int _value;

        public int Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Value"));
            }
        }

        public SimpleIntField(int value)
        {
            _value = value;
        }
    }
}

using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace BaseLib.Services
{
    /// <summary>
    /// Base for observable models. Subclasses raise change notifications either by name or through
    /// a property expression.
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged 
    {
        /// <summary>
        /// Event fired when property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fire PropertyChanged event
        /// </summary>
        /// <param name="e"></param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raise property changed notification by expression
        /// </summary>
        /// <param name="raiser"></param>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> raiser)
        {
            // The lambda body must be a plain member access such as () => Year; any other
            // expression makes this cast throw InvalidCastException.
            string propName = ((MemberExpression)raiser.Body).Member.Name;
            OnPropertyChanged(new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Refresh all properties
        /// </summary>
        public void RefreshProperties()
        {
            // An empty property name tells WPF bindings that every property of the object has
            // changed.
            OnPropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

    }
}

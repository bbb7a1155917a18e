/*
 * Holds a named value for display and flattens an array into one comma-separated string when it is
 * given to the constructor. ToString renders the pair as "name: value" and prints NULL when there
 * is no value.
 */
using System;
using System.Linq;

namespace BaseLib.OS {
    /// <summary>
    /// Параметр
    /// </summary>
    public class Parameter {
        private string _Property;
        /// <summary>
        /// Наименование параметра
        /// </summary>
        public string Property {
            get { return _Property; }
            set { _Property = value; }
        }

        private object _Value;
        /// <summary>
        /// Значение параметра
        /// </summary>
        public object Value {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public Parameter() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parameter">Наименование параметра</param>
        /// <param name="value">Значение параметра</param>
        public Parameter(string parameter, object value) {
            this.Property = parameter;
            // A null value leaves Value null, so ToString prints NULL.
            if (value == null)
                return;
            if (value is Array) {
                var array = ((Array)value).Cast<object>().ToArray();
                // An empty array also leaves Value null. Otherwise the elements are joined with ",
                // ", so an int array {1, 2, 3} becomes the string "1, 2, 3", and a null element
                // formats as empty text.
                if(array.Count() == 0) 
                    return;
                var arrayString = string.Format("{0}", array[0]);
                foreach (var element in array.Skip(1)){
                    arrayString = string.Format("{0}, {1}", arrayString, element);
                }
                this.Value = arrayString;
            }
            else this.Value = value;
        }

        public override string ToString() {
            return string.Format("{0}: {1}", Property, Value != null ? Value.ToString() : "NULL");
        }
    }
}

/*
 * Stores the condition for a parameter's usability: another parameter's name, a value as text, and
 * a flag.
 */
using System;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay {
    /// <summary>
    /// Позволяет указать зависимость параметра
    /// </summary>
    [Serializable]
    public class ParameterDescriptionDependency {
        private string _parameterByName;
        private string _usableWhenValueIs;
        private bool _shouldNotBeEqual;  


        /// <summary>
        /// Имя параметра, который будет проверяться в условии
        /// </summary>
        public string ParameterByName {
            get { return _parameterByName; }
            set { _parameterByName = value; }
        }
        
        public string UsableWhenValueIs {
            get { return _usableWhenValueIs; }
            set { _usableWhenValueIs = value; }
        }

        /// <summary>
        /// ShouldBeEqual reads and writes the field named _shouldNotBeEqual and stores exactly what
        /// was set; XmlSerializer uses the property name.
        /// </summary>
        public bool ShouldBeEqual {
            get { return _shouldNotBeEqual; }
            set { _shouldNotBeEqual = value; }
        }

    }
}

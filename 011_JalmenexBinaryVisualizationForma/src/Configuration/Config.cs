/*
 * XML-serializable configuration model, read and written with XmlSerializer. A Config root holds
 * Target entries, each target holds named elements with a byte TypeId, and each element holds
 * named properties with their own byte TypeId. Arrays marked with XmlElement map to repeated
 * sibling elements with no wrapper element, and an absent child leaves its array null rather than
 * empty.
 */
namespace Jalmenex.BinaryVisualizationFormat.Configuration {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Config {
        
        private ConfigTarget[] targetField;
        
        /// <summary>
        /// Each &lt;Target&gt; child of the root becomes one entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Target")]
        public ConfigTarget[] Target {
            get {
                return this.targetField;
            }
            set {
                this.targetField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ConfigTarget {
        
        private ConfigTargetElement[] elementField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Element")]
        public ConfigTargetElement[] Element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        /// <summary>
        /// Read from the Name attribute of &lt;Target&gt;; with no such attribute it stays null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ConfigTargetElement {
        
        private ConfigTargetElementProperty[] propertyField;
        
        private string nameField;
        
        private byte typeIdField;
        
        /// <summary>
        /// Each &lt;Property&gt; child of an &lt;Element&gt; becomes one entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public ConfigTargetElementProperty[] Property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// TypeId is a byte, so a non-numeric value or one outside 0 to 255 fails deserialization;
        /// a missing attribute leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte TypeId {
            get {
                return this.typeIdField;
            }
            set {
                this.typeIdField = value;
            }
        }
    }

    /// <summary>
    /// Leaf of the model: a property has only the Name and TypeId attributes and no child elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ConfigTargetElementProperty {
        
        private string nameField;
        
        private byte typeIdField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte TypeId {
            get {
                return this.typeIdField;
            }
            set {
                this.typeIdField = value;
            }
        }
    }


}

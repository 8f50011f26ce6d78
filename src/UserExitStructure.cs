/*
 * Classes that XmlSerializer maps to and from a domain description of user exits. A Domain with a
 * Name holds repeated UserExit entries. Each entry names an Interface, carries Visibility and
 * Abstract text, and holds repeated Methods and AvailableFor entries; AvailableFor in turn lists
 * repeated Operations by name. Arrays map to repeated child elements with no wrapping element, and
 * scalar properties map to attributes named like the property. Domain has no XmlRoot, so as a
 * document root it is matched by the default element name Domain.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class Domain {
        
        /// <summary>
        /// One entry per &lt;UserExit&gt; element directly under the domain element; it is null
        /// until assigned because no default is set.
        /// </summary>
        private DomainUserExit[] userExitField;
        
        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UserExit")]
        public DomainUserExit[] UserExit {
            get {
                return this.userExitField;
            }
            set {
                this.userExitField = value;
            }
        }
        
        /// <remarks/>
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

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class DomainUserExit {
        
        /// <summary>
        /// Each &lt;Methods&gt; element is one method. The plural name belongs to each item
        /// element, not to a wrapper around them.
        /// </summary>
        private DomainUserExitMethods[] methodsField;
        
        /// <summary>
        /// One entry per &lt;AvailableFor&gt; element inside the user exit.
        /// </summary>
        private DomainUserExitAvailableFor[] availableForField;
        
        private string nameField;
        
        private string interfaceField;
        
        /// <summary>
        /// Visibility and Abstract hold the attribute text as is, and no value is parsed or
        /// checked.
        /// </summary>
        private string visibilityField;
        
        private string abstractField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Methods")]
        public DomainUserExitMethods[] Methods {
            get {
                return this.methodsField;
            }
            set {
                this.methodsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AvailableFor")]
        public DomainUserExitAvailableFor[] AvailableFor {
            get {
                return this.availableForField;
            }
            set {
                this.availableForField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Interface {
            get {
                return this.interfaceField;
            }
            set {
                this.interfaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Abstract {
            get {
                return this.abstractField;
            }
            set {
                this.abstractField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class DomainUserExitMethods {
        
        private string nameField;
        
        /// <summary>
        /// Abstract text for a single method, kept apart from the Abstract attribute of the user
        /// exit that contains it.
        /// </summary>
        private string abstractField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Abstract {
            get {
                return this.abstractField;
            }
            set {
                this.abstractField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class DomainUserExitAvailableFor {
        
        private string nameField;
        
        private string abstractField;
        
        /// <summary>
        /// Filled from repeated &lt;Operations&gt; elements. Each holds one name, so the property
        /// is plural while each item is a single operation.
        /// </summary>
        private DomainUserExitAvailableForOperation[] operationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Abstract {
            get {
                return this.abstractField;
            }
            set {
                this.abstractField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Operations")]
        public DomainUserExitAvailableForOperation[] Operations {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class DomainUserExitAvailableForOperation {
        
        /// <summary>
        /// Operation name, taken from the Name attribute of one &lt;Operations&gt; element.
        /// </summary>
        private string nameField;

        /// <remarks/>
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
}

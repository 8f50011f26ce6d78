/*
 * Classes that XmlSerializer maps to and from a package description. Two root types, mdPackage and
 * EePackage, are both bound to a <Package> element, and the type handed to the serializer decides
 * which shape is read. The first holds only Class children with a Name. The second adds a
 * DataStream child and Class entries that carry a Type and repeated Event entries. Array
 * properties map to repeated child elements with no wrapping element, and scalar properties map to
 * attributes named like the property. Values such as Persistent or Veto stay as the text read.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System.Xml.Serialization;

    // 
    // Ce code source et visible a été généré par xsd, Version=2.0.50727.1432.
    // 


    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Package")]
    public partial class mdPackage {
        
        /// <summary>
        /// One entry per &lt;Class&gt; element found directly under &lt;Package&gt;; it is null
        /// until assigned because no default is set.
        /// </summary>
        private mdPackageClass[] classField;
        
        private string nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Class")]
        public mdPackageClass[] Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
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
    [System.Xml.Serialization.XmlRootAttribute("Package")]
    public partial class EePackage {
        
        /// <summary>
        /// Read from a single &lt;DataStream&gt; child element, named after the property because no
        /// attribute renames it.
        /// </summary>
        private PackageDataStream dataStreamField;
        
        /// <summary>
        /// Each &lt;Class&gt; child becomes one PackageClass. This element shape differs from
        /// mdPackage's, although both types read the same &lt;Package&gt; and &lt;Class&gt; element
        /// names.
        /// </summary>
        private PackageClass[] classField;
        
        private string nameField;

        /// <remarks/>
        public PackageDataStream DataStream {
            get {
                return this.dataStreamField;
            }
            set {
                this.dataStreamField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Class")]
        public PackageClass[] Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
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
    public partial class mdPackageClass {
        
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

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class PackageDataStream {
        
        /// <summary>
        /// Name attribute of the &lt;DataStream&gt; element.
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

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class PackageClass {
        
        /// <summary>
        /// One entry per &lt;Event&gt; element directly inside a &lt;Class&gt;, with no wrapping
        /// element around them.
        /// </summary>
        private PackageClassEvent[] eventField;
        
        private string nameField;
        
        /// <summary>
        /// Raw text of the Type attribute; it is not checked against any known set of values.
        /// </summary>
        private string typeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Event")]
        public PackageClassEvent[] Event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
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
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class PackageClassEvent {
        
        /// <summary>
        /// Single &lt;StreamRef&gt; child element of an &lt;Event&gt;, not an attribute.
        /// </summary>
        private PackageClassEventStreamRef streamRefField;
        
        private string nameField;
        
        private string eventInterfaceField;
        
        /// <summary>
        /// Persistent, Before, After and Veto keep the attribute text exactly as read, so a value
        /// such as "true" is not converted to bool here and must be parsed by whoever reads it.
        /// </summary>
        private string persistentField;
        
        private string beforeField;
        
        private string afterField;

        private string vetoField;

        /// <remarks/>
        public PackageClassEventStreamRef StreamRef {
            get {
                return this.streamRefField;
            }
            set {
                this.streamRefField = value;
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
        public string EventInterface {
            get {
                return this.eventInterfaceField;
            }
            set {
                this.eventInterfaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Persistent {
            get {
                return this.persistentField;
            }
            set {
                this.persistentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Before {
            get {
                return this.beforeField;
            }
            set {
                this.beforeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string After {
            get {
                return this.afterField;
            }
            set {
                this.afterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Veto
        {
            get
            {
                return this.vetoField;
            }
            set
            {
                this.vetoField = value;
            }
        }

        /// <remarks/>
        public string DisplayName
        {
            get
            {
                // Built on every read. For example, Name "OnSave" and EventInterface "IEvt" give
                // "OnSave - IEvt", and a null part formats as empty, giving " - IEvt". Having only
                // a getter, it is skipped by XmlSerializer and never written to XML.
                return string.Format("{0} - {1}", Name, EventInterface);
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    public partial class PackageClassEventStreamRef {
        
        /// <summary>
        /// Name attribute of &lt;StreamRef&gt;, naming the stream the event refers to.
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

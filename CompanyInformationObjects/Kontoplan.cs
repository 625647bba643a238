namespace CompanyInformationObjects {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Kontoplan {
        private List<Konto> kontoField;
        private short kptypField;

        public Kontoplan()
        {
            this.kontoField = new List<Konto>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Konto", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public List<Konto> Konto {
            get {
                return this.kontoField;
            }
            set {
                this.kontoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short Kptyp {
            get {
                return this.kptypField;
            }
            set {
                this.kptypField = value;
            }
        }
    }
}

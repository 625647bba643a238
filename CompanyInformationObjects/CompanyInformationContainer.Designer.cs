namespace CompanyInformationObjects {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class CompanyInformationContainer {
        
        private Kontoplan kontoplanField;
        
        private Momskonto momskontoField;
        
        private Interimskonto interimskontoField;

        public CompanyInformationContainer()
        {
            this.interimskontoField = new Interimskonto();
            this.momskontoField = new Momskonto();
            this.kontoplanField = new Kontoplan();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Kontoplan Kontoplan {
            get {
                return this.kontoplanField;
            }
            set {
                this.kontoplanField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Momskonto Momskonto {
            get {
                return this.momskontoField;
            }
            set {
                this.momskontoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Interimskonto Interimskonto {
            get {
                return this.interimskontoField;
            }
            set {
                this.interimskontoField = value;
            }
        }
    }
}

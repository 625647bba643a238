namespace CompanyInformationObjects {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Interimskonto {
        
        private string fbet_IntField;
        
        private string uppl_IntField;
        
        private string fbet_kostField;
        
        private string uppl_kostField;
        
        /// <remarks/>
        public string Fbet_Int {
            get {
                return this.fbet_IntField;
            }
            set {
                this.fbet_IntField = value;
            }
        }
        
        /// <remarks/>
        public string Uppl_Int {
            get {
                return this.uppl_IntField;
            }
            set {
                this.uppl_IntField = value;
            }
        }
        
        /// <remarks/>
        public string Fbet_kost {
            get {
                return this.fbet_kostField;
            }
            set {
                this.fbet_kostField = value;
            }
        }
        
        /// <remarks/>
        public string Uppl_kost {
            get {
                return this.uppl_kostField;
            }
            set {
                this.uppl_kostField = value;
            }
        }
    }
}

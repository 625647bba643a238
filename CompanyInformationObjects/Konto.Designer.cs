namespace CompanyInformationObjects {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Konto {
        
        private string kontonrField;
        
        private string namnField;
        
        private short typField;
        
        private short nkField;
        
        private short momsradField;
        
        private short rekollField;
        
        private string motkontoField;
        
        private string ikonto1Field;

        private string ikonto2Field;

        private System.Nullable<short> momskollField;

        private System.Nullable<bool> nKkontField;

        private System.Nullable<short> normsaldoField;
        
        /// <remarks/>
        public string Kontonr {
            get {
                return this.kontonrField;
            }
            set {
                this.kontonrField = value;
            }
        }
        
        /// <remarks/>
        public string Namn {
            get {
                return this.namnField;
            }
            set {
                this.namnField = value;
            }
        }
        
        /// <remarks/>
        public short Typ {
            get {
                return this.typField;
            }
            set {
                this.typField = value;
            }
        }
        
        /// <remarks/>
        public short NK {
            get {
                return this.nkField;
            }
            set {
                this.nkField = value;
            }
        }
        
        /// <remarks/>
        public short Momsrad {
            get {
                return this.momsradField;
            }
            set {
                this.momsradField = value;
            }
        }
        
        /// <remarks/>
        public short Rekoll {
            get {
                return this.rekollField;
            }
            set {
                this.rekollField = value;
            }
        }
        
        /// <remarks/>
        public string Motkonto {
            get {
                return this.motkontoField;
            }
            set {
                this.motkontoField = value;
            }
        }
        
        /// <remarks/>
        public string Ikonto1 {
            get {
                return this.ikonto1Field;
            }
            set {
                this.ikonto1Field = value;
            }
        }

        /// <remarks/>
        public string Ikonto2 {
            get {
                return this.ikonto2Field;
            }
            set {
                this.ikonto2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<short> Momskoll {
            get {
                return this.momskollField;
            }
            set {
                this.momskollField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> NKkont {
            get {
                return this.nKkontField;
            }
            set {
                this.nKkontField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<short> Normsaldo {
            get {
                return this.normsaldoField;
            }
            set {
                this.normsaldoField = value;
            }
        }
    }
}

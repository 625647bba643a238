namespace CompanyInformationObjects {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public partial class Momskonto {
        
        private string skuldField;
        
        private string fordranField;
        
        private string oresutjField;
        
        private string ingMomsField;
        
        private string utgMoms1Field;
        
        private string utgMoms2Field;
        
        private string utgMoms3Field;
        
        /// <remarks/>
        public string Skuld {
            get {
                return this.skuldField;
            }
            set {
                this.skuldField = value;
            }
        }
        
        /// <remarks/>
        public string Fordran {
            get {
                return this.fordranField;
            }
            set {
                this.fordranField = value;
            }
        }
        
        /// <remarks/>
        public string Oresutj {
            get {
                return this.oresutjField;
            }
            set {
                this.oresutjField = value;
            }
        }
        
        /// <remarks/>
        public string IngMoms {
            get {
                return this.ingMomsField;
            }
            set {
                this.ingMomsField = value;
            }
        }
        
        /// <remarks/>
        public string UtgMoms1 {
            get {
                return this.utgMoms1Field;
            }
            set {
                this.utgMoms1Field = value;
            }
        }
        
        /// <remarks/>
        public string UtgMoms2 {
            get {
                return this.utgMoms2Field;
            }
            set {
                this.utgMoms2Field = value;
            }
        }
        
        /// <remarks/>
        public string UtgMoms3 {
            get {
                return this.utgMoms3Field;
            }
            set {
                this.utgMoms3Field = value;
            }
        }
    }
}

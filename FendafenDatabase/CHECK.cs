namespace FendafenDatabase
{
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Sammanställning av mandatory, prohibited och none
    /// </summary>
    [DataContract]
    public enum CHECK
    {
        /// <summary>
        /// none
        /// </summary>
        [EnumMember(Value="none")]
        [Display(Name="Kan anges")]
        none=1,
        /// <summary>
        /// mandatory
        /// </summary>
        [EnumMember(Value="mandatory")]
        [Display(Name="Måste anges")]
        mandatory=2,
        /// <summary>
        /// prohibited
        /// </summary>
        [EnumMember(Value="prohibited")]
        [Display(Name="För ej anges")]
        prohibited=3,
        /// <summary>
        /// autovalue
        /// </summary>
        [EnumMember(Value="autovalue")]
        [Display(Name="Sätts till")]
        autovalue=4
    }
}

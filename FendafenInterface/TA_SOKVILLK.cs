namespace FendafenInterface
{
    /// <summary>
    /// Values are implicit, from 0 to 6. The first three share the same summary and differ only by
    /// name, so their order carries the distinction.
    /// </summary>
    public enum TA_SOKVILLK : ushort
    {
        /// <summary>
        /// Post med attribut = värdet i ta[]
        /// </summary>
        FORSTA_LIKA,

        /// <summary>
        /// Post med attribut = värdet i ta[]
        /// </summary>
        SISTA_LIKA,

        /// <summary>
        /// Post med attribut = värdet i ta[]
        /// </summary>
        LIKA,

        /// <summary>
        /// Post med sista värdet som uppfyller &lt; värdet i ta[]
        /// </summary>
        SISTA_MINDRE,

        /// <summary>
        /// Post med sista värdet som uppfyller &lt;= värdet i ta[]
        /// </summary>
        SISTA_MINDRE_LIKA,

        /// <summary>
        /// Post med första värdet som uppfyller &gt; värdet i ta[]
        /// </summary>
        FORSTA_STORRE,

        /// <summary>
        /// Post med första värdet som uppfyller &gt;= värdet i ta[]
        /// </summary>
        FORSTA_STORRE_LIKA
    }
}

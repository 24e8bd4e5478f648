/*
 * Defines a two-valued choice between inheriting and overwriting.
 */
namespace TopDownPlugin.Models
{
    public enum InheritOrOverwrite
    {
        /// <summary>
        /// Being first, Inherit is 0 and thus the enum's default value.
        /// </summary>
        Inherit,
        Overwrite
    }
}

/*
 * Declares an enum with two property management modes.
 */
namespace EntityPerformancePlugin.Enums
{
    public enum PropertyManagementMode
    {
        /// <summary>
        /// Being first, this member has value zero and is the type's default.
        /// </summary>
        FullyManaged,
        SelectManagedProperties
    }
}

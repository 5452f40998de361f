/*
 * Holds one Mac string in a static property, shared process-wide.
 */
namespace ClassLibrary
{
    public class DiskClass
    {
        public static string Mac { get; set; }
    }
}

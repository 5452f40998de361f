/*
 * Data holder pairing KeyWord and Platform strings with an integer Number.
 */
namespace ClassLibrary
{
    public class Handlers
    {
        public string KeyWord { get; set; }
        public string Platform { get; set; }
        public int Number { get; set; }

    }
}

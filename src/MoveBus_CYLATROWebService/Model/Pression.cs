/*
 * Wraps one string value, which stays null if never set.
 */
namespace MoveBus.Model
{
    public class Pression
    {
        public string value { get; set; }
    }
}

/*
 * Holds one labelled integer count as a name and value pair.
 */
namespace profile.profile.ajax_profile_reporting
{
    public class __item
    {
        public string name;
        public int value;
    }
}

/*
 * Declares Template, a class with only an empty public constructor.
 */
namespace WelriTra
{
    public class Template
    {
        public Template()
        {
        }
    }
}

/*
 * Holds the service's configured name, description and account values, and can be built only
 * inside this assembly.
 */
namespace VBECS.Services.Common
{
    public class ServiceProperties
    {
        private string _name;
        private string _accountPValue;

        internal ServiceProperties()
        {
        }

        public string Name
        {
            get => _name;
            // Every "@Env@ " token is removed, e.g. "@Env@ Foo" becomes "Foo"; a null value
            // throws.
            internal set => _name = value.Replace("@Env@ ", "");
        }

        public string Description { get;internal set; }

        public string AccountName { get; internal set; }

        public string AccountPValue
        {
            get => _accountPValue;
            internal set => _accountPValue = value;
        }
    }
}

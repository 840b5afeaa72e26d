namespace Ident.Sample.Resources
{
    /// <summary>
    /// The service that the sample plugin offers
    /// </summary>
    public interface ISampleService
    {
        string Greet(string name);
    }

    public class SampleService : ISampleService
    {
        public string Greet(string name)
        {
            return "Hello, " + name + ", from the sample plugin";
        }
    }
}

// Inert stand-ins for MSTest v1's ASP.NET host attributes, which MSTest v2 lacks and no registry serves:
// the tests that carry them run in-process.
namespace Microsoft.VisualStudio.TestTools.UnitTesting.Web
{
    using System;

    public class HostTypeAttribute : Attribute
    {
        public HostTypeAttribute(string hostType) { }
    }

    public class AspNetDevelopmentServerHostAttribute : Attribute
    {
        public AspNetDevelopmentServerHostAttribute(string pathToWebApp, string webAppRoot) { }
    }

    public class UrlToTestAttribute : Attribute
    {
        public UrlToTestAttribute(string urlToTest) { }
    }
}
